namespace Kingdee.BOS.IK3Cloud.ServiceFacade.Contract
{
    /// <summary>
    /// 资源服务代理接口
    /// </summary>
    public interface IResourceServiceProxy
    {
        /// <summary>
        /// 下载资源
        /// </summary>
        /// <param name="resKey">资源唯一Key</param>
        /// <param name="localFileName">本地文件路径</param>
        void DownloadFile(string resKey, string localFileName);

        /// <summary>
        /// 获取资源URI
        /// </summary>
        /// <param name="resKey">文件REskey</param>
        /// <returns></returns>
        string GetResUri(string resKey);
    }
}
