// Stand-in for the service framework's RouterServiceProxy, the base class of the service proxies.
// It holds only what they use, and ExecuteService posts the call to the service host for real.
using Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient.CDP;
using System.Linq;
using System.Text;

namespace Kingdee.BOS.ServiceFacade.KDServiceClientFx
{
    /// <summary>
    /// 路由服务代理基类
    /// </summary>
    public abstract class RouterServiceProxy
    {
        /// <summary>
        /// 服务名称
        /// </summary>
        protected string serviceName;

        /// <summary>
        /// 构造时设置服务名称
        /// </summary>
        protected RouterServiceProxy()
        {
            OnSetServiceName();
        }

        /// <summary>
        /// 服务主机地址
        /// </summary>
        public string HostURL { get; set; }

        /// <summary>
        /// 会话模式
        /// </summary>
        public SessionModel SessionModel { get; set; }

        /// <summary>
        /// 消息格式
        /// </summary>
        public MessageFormats Format { get; set; }

        /// <summary>
        /// 设置服务名称
        /// </summary>
        protected abstract void OnSetServiceName();

        /// <summary>
        /// 调用服务操作：参数逐个序列化后POST到 HostURL/服务名称.操作名称，应答反序列化为 T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="operationName"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        protected T ExecuteService<T>(string operationName, params object[] args)
        {
            SerializerProxy serializer = new SerializerProxy(Format, Encoding.UTF8);
            string url = HostURL.TrimEnd('/') + "/" + serviceName + "." + operationName;
            string reply = new CdpHttpClient(url, 0, "", args.Select(serializer.Serialize).ToArray()).DoPost();
            return (T)serializer.Deserialize(reply, typeof(T));
        }
    }
}
