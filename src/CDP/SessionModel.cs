namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient.CDP
{
    /// <summary>
    /// 代理会话模式的枚举
    /// </summary>
    public enum SessionModel
    {
        /// <summary>
        /// 每个客户端MACHINE+USER 独占一个SESSION，这样保证多台机器下的多用户每个都共享一个SESSION,允许为异步的用户提供下载流服务。
        /// </summary>
        PerClient = 0,
        /// <summary>
        /// 无会话，登录过程与其他言方式与之保持一致.
        /// </summary>
        NoSession = 1,  
    }
}
