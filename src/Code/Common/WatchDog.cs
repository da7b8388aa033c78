/*
 * Times intervals from construction or Reset using the millisecond system tick count.
 */
using System;

namespace GNET.Common
{
    public class WatchDog
    {
        private long start;

        public WatchDog()
        {
            Reset();
        }

        public static long GetTime()
        {
            return Environment.TickCount64;
        }

        public void Reset()
        {
            start = GetTime();
        }

        public long Elapse()
        {
            // Integer division truncates to whole seconds: 2999 ms gives 2.
            return (GetTime() - start) / 1000;
        }
    }
}
