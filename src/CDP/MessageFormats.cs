namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient.CDP
{
    /// <summary>
    /// 消息格式枚举类
    /// </summary>
    public enum MessageFormats
    {
        /// <summary>
        /// 消息格式：json
        /// </summary>
        Json = 0
    }
}
