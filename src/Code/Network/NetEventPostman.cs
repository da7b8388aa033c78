/*
 * Declares a sound event delegate, a delegate over Octets and an int, and result codes for
 * protocol processing, where zero means failure and one means success.
 */
using GNET;
using GNET.Common;
using GNET.IO;

public delegate void SoundEventHandler(SoundOne sender, bool isDestroy);

public delegate string PONRECEIVEHELPSTATES(Octets data, int myInt);

public enum NETPRTC_PROC_RET
{
    NETPROCRET_FAIL = 0,
    NETPROCRET_SUCC = 1,
    NETPROCRET_POSTPONE_LOGIC = 2,
    NETPROCRET_FINISH_NOTREMOVE = 3,
    NETPROCRET_DELAY_SYNCSERVER = 4,
}
