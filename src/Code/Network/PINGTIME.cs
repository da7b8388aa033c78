/// <summary>
/// Per-link ping record holding the link id, times and status as unsigned 32-bit values.
/// </summary>
public struct PINGTIME
{
    public uint idLink;
    public uint dwTime;
    public uint dwStatus;
    public uint dwLastPingTime;
}
