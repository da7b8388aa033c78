/*
 * Network constants: protocol type codes (main and sub numbers mixed in one enum), session event
 * ids and window-message ids.
 */
using GNET.IO;

namespace GNET
{
    public enum NetProtocolType
    {
        PROTOCOL_GAMEDATASEND = 0x22,      // 主协议号
        PROTOCOL_MARSHALDATA = 0x38,		    // 主协议号
        PROTOCOL_KEEPALIVE = 0x5A,			// 主协议号
        PROTOCOL_CHALLENGE = 0x1,			// 子协议号
        PROTOCOL_KEYEXCHANGE = 0x2,			// 子协议号
        PROTOCOL_ZMS_KEEPALIVE = 0x4E22,    // 主协议号，中间服务器部分
        PROTOCOL_ZMS_MESSAGE = 0x4E23,      // 主协议号，中间服务器部分
    }

    public enum EVENT
    {
        EVENT_ADDSESSION = 1,
        EVENT_DELSESSION = 2,
        EVENT_ABORTSESSION = 3,
        EVENT_PINGRETURN = 4,
        EVENT_DISCONNECT = 5,
        EVENT_DECODEERR = 6,
        /// <summary>
        /// This value stands apart from the consecutive 1 to 6 sequence above it.
        /// </summary>
        EVENT_DISCONNECT_ACTIVE = 100,
    }

    /// <summary>
    /// The message ids are offsets from WM_USER: 1124 is WM_USER+100 and 1125 is WM_USER+101.
    /// </summary>
    public enum WM
    {
        WM_USER = 1024,
        WM_IOEVENT = 1124,
        WM_IOPROTOCOL = 1125,
    }
}
