namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient.CDP
{
    /// <summary>
    /// 字符串字节转换器
    /// </summary>
    public interface IStringEncoder
    {
        /// <summary>
        /// 堆栈字节转换到字符串
        /// </summary>
        /// <param name="inArray"></param>
        /// <returns></returns>
        string Encoding(byte[] inArray);
        /// <summary>
        /// 字符串转换为字节堆栈
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        byte[] Decoding(string s);
    }
}
