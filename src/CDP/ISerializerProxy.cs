using System;
using System.Text;
namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient.CDP
{
    /// <summary>
    /// 序列化代理接口
    /// </summary>
    public interface ISerializerProxy
    {
        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        string Serialize(object obj);

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="content"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        object Deserialize(string content, Type type);

        /// <summary>
        /// 是否只支持UTF8编码
        /// </summary>
        bool RequireEncoding { get; }

        /// <summary>
        /// 字符串编解码器，用来显式的控制字符串和流之间的相互转换
        /// </summary>
        IStringEncoder Encoder { get; }

    }
}
