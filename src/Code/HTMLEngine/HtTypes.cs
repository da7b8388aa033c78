/*
 * Log severity levels, ordered from Debug 0 to Error 3 so that numeric comparison follows
 * severity, plus a delegate type for pool-object callbacks.
 */
namespace HTMLEngine
{
    public enum HtLogLevel
    {
        Debug = 0,
        Info = 1,
        Warning = 2,
        Error = 3,
    }

    internal delegate void ObjectPoolHandler(PoolableObject obj);
}
