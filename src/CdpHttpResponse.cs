namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient
{
    /// <summary>
    /// CDP接口返回结果
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CdpHttpResponse<T>
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool Result { get; set; }

        /// <summary>
        /// 返回信息
        /// </summary>
        public string Msg { get; set; }

        /// <summary>
        /// 返回数据
        /// </summary>
        public T Data { get; set; }
    }
}
