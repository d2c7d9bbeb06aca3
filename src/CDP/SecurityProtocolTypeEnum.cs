using System;

namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient.CDP
{
    /// <summary>
    /// 安全协议类型枚举
    /// </summary>
    [Flags]
    public enum SecurityProtocolTypeEnum
    {
        /// <summary>
        /// SSL3
        /// </summary>
        Ssl3 = 48,
        /// <summary>
        /// TLS
        /// </summary>
        Tls = 192,
        /// <summary>
        /// TLS11
        /// </summary>
        Tls11 = 768,
        /// <summary>
        /// TLS12
        /// </summary>
        Tls12 = 3072
    }
}
