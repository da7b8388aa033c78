namespace ObveTec.Crypto
{
    //进行MD5哈希计算的加密服务提供程序
    public class MD5CryptoServiceProvider : MD5
    {
    }
}
