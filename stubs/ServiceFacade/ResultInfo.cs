// Stand-in for the service framework's ResultInfo<T>, the result of a service call.
namespace Kingdee.BOS.ServiceFacade.KDServiceEntity
{
    /// <summary>
    /// 服务调用结果
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ResultInfo<T>
    {
        /// <summary>
        /// 结果数据
        /// </summary>
        public T Data { get; set; }
    }
}
