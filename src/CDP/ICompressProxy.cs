namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient.CDP
{
    /// <summary>
    /// 压缩代理接口
    /// </summary>
    public interface ICompressProxy
    {
        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        string Compress(string content);
        /// <summary>
        /// 解压缩
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        string Decompress(string content);
    }
}
