using System;

public class CoolDownItem
{
    public float CurTime;
    public float MaxTime;
    public float startTimeLeft;
    public float MaxStartTime;
}

public class ECTimeManager
{
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static double GetMillisecondsFromEpoch()
    {
        return (DateTime.UtcNow - Epoch).TotalMilliseconds;
    }

    public CoolDownItem GetCoolDownData(int index)
    {
        return null;
    }
}
