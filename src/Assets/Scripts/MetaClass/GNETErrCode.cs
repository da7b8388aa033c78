/**
@brief GNET网络错误提示
@details ERR_TOBECONTINUE 表示暂时不是错误，需等待认证

ERR_KICKOUT 为异地登录
@brief 下面的错误码都是对应 服务器的相应登陆返回值
*/
public enum GNETErrCode
{
    /// <summary>
    /// Values are hex and must match the server's login results. For example, ERR_KICKOUT 0x20 is
    /// 32 and ERR_LINKISFULL 0x27 is 39.
    /// </summary>
    ERR_SUCCESS              = 0x00000,     //认证成功
    ERR_TOBECONTINUE         = 0x00001,     //暂时不是错误，需等待认证
    ERR_INVALID_ACCOUNT      = 0x00002,     //非法的帐号

    ERR_TIMEOUT = 0x00004,			// 超时
    ERR_INVALID_ARGUMENT = 0x00005,// 非法的请求
    ERR_FRIEND_SYNCHRONIZE = 0x00006,	//登录时，后台好友信息正在同步
    ERR_SERVERNOTSUPPLY = 0x00007,
    ERR_COMMUNICATION = 0x00008,		//	通信异常异常
    ERR_ACCOUNTLOCKED = 0x00009,		//	账号封停
    ERR_INVALID_NONCE = 0x0000b,			//The nonce has expired
    ERR_DELIVER_SEND = 0x00015, //message sent exceptially
    ERR_DELIVER_TIMEOUT = 0x00016, //message timeouted
    ERR_LOGINFAIL = 0x0001f,			// 登录失败(leaseman Fail)
    ERR_KICKOUT = 0x00020,			// 帐号异地登录，被当前连接踢出
    ERR_CREATEROLE = 0x00021, //角色创建错误
    ERR_DELETEROLE = 0x00022,
    ERR_ROLELIST = 0x00023,
    ERR_UNDODELROLE = 0x00024, //取消角色删除出错
    ERR_LINKISFULL = 0x00027,				// WA网关所在LinkServer繁忙（相当于排队了）
}
