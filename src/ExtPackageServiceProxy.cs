/*
 * Client proxy for the remote extension package service. The constructor points it at the shared
 * service URL with no session and Json messages, and PostExtPackage sends a package file through
 * the router base class.
 */
using Kingdee.BOS.ServiceFacade.KDServiceClientFx;
using Kingdee.BOS.ServiceFacade.KDServiceEntity;

namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient
{
    /// <summary>
    /// 扩展包服务代理类
    /// </summary>
    public class ExtPackageServiceProxy : RouterServiceProxy
    {
        public ExtPackageServiceProxy()
        {
            this.HostURL = IK3CloudClientProxyFactory.IK3CloudServiceUrl;

            // No session is kept, so each call stands alone.
            this.SessionModel = CDP.SessionModel.NoSession;
            this.Format = CDP.MessageFormats.Json;
        }
        /// <summary>
        /// 需要完成对服务名称的定义。注意：它依赖于对后续的网关路由的配置
        /// </summary>
        protected override void OnSetServiceName()
        {
            this.serviceName = "Kingdee.BOS.IK3Cloud.ServiceFacade.ExtPackageService";
        }
        /// <summary>
        /// 用于推荐云服务市场发布的扩展包
        /// </summary>
        /// <param name="isv">正式标识</param>
        /// <param name="fileName">文件名</param>
        /// <param name="buffers">文件压缩包对象</param>
        /// <returns></returns>
        public ResultInfo<bool> PostExtPackage(string isv, string fileName, byte[] buffers)
        {
            // Arguments are sent in the order the remote method expects them.
            return this.ExecuteService<ResultInfo<bool>>("PostExtPackage", isv, fileName, buffers);
        }
    }
}
