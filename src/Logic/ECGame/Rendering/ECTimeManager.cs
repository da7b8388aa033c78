/*
 * Keeps cooldowns keyed by an int index, each with a start delay that counts down first and then
 * the cooldown itself; Tick advances them by dt, stopping at zero.
 */
using System;
using System.Collections.Generic;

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
    private Dictionary<int, CoolDownItem> m_coolDowns = new Dictionary<int, CoolDownItem>();

    public static double GetMillisecondsFromEpoch()
    {
        return (DateTime.UtcNow - Epoch).TotalMilliseconds;
    }

    public CoolDownItem GetCoolDownData(int index)
    {
        CoolDownItem item;
        // An unknown index leaves item null.
        m_coolDowns.TryGetValue(index, out item);
        return item;
    }

    public void SetCoolDown(int index, float startTime, float coolDownTime)
    {
        CoolDownItem item = new CoolDownItem();
        item.startTimeLeft = item.MaxStartTime = startTime;
        item.CurTime = item.MaxTime = coolDownTime;
        // A new item replaces any existing one, restarting both timers.
        m_coolDowns[index] = item;
    }

    public void Tick(float dt)
    {
        foreach (CoolDownItem item in m_coolDowns.Values)
        {
            // dt left over when the delay ends is not carried into the cooldown: delay 0.1 and dt
            // 0.3 leave CurTime unchanged this tick.
            if (item.startTimeLeft > 0)
                item.startTimeLeft = Math.Max(item.startTimeLeft - dt, 0);
            else if (item.CurTime > 0)
                item.CurTime = Math.Max(item.CurTime - dt, 0);
        }
    }
}
