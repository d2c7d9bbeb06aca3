namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient
{
    /// <summary>
    /// 客户端代理工厂
    /// </summary>
    public static class IK3CloudClientProxyFactory
    {
        /// <summary>
        /// 服务地址，由调用方设置
        /// </summary>
        public static string IK3CloudServiceUrl { get; set; }
    }
}
