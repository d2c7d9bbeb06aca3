using System;
using System.Text;

namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient.CDP
{
    /// <summary>
    /// 序列化管理器
    /// </summary>
    public class SerializerManager
    {
        /// <summary>
        /// 默认消息格式
        /// </summary>
        private static MessageFormats _KDSVCDefaultFormat;
        /// <summary>
        /// 默认的 <seealso cref="MessageFormats"/> 值，在 <seealso cref="EnabledBinary"/>=False时有效。
        /// </summary>
        public static MessageFormats KDSVCDefaultFormat
        {
            get { return _KDSVCDefaultFormat; }
            set { _KDSVCDefaultFormat = value; }
        }

        /// <summary>
        /// 是否启用二进制序列化
        /// </summary>
        public static bool EnabledBinary
        {
            set;
            get;
        }

        /// <summary>
        /// 是否启用数据校验
        /// </summary>
        public static bool EnabledDataCheckSum { set; get; }

        /// <summary>
        /// 数据校验方法
        /// </summary>
        public static string CheckSumHashAlgoType { set; get; }

        /// <summary>
        /// 是否启用HTTP压缩
        /// </summary>
        public static bool EnabledHttpCompressed { set; get; }
        /// <summary>
        /// 数据校验方法长度
        /// </summary>
        public static string CheckSumLengthValue { set; get; }
        /// <summary>
        /// 创建实例
        /// </summary>
        /// <param name="format"></param>
        /// <param name="encoding"></param>
        /// <param name="compressed"></param>
        /// <param name="userAgent"></param>
        /// <param name="urlform_encode"></param>
        /// <returns></returns>
        public static ISerializerProxy Create(MessageFormats format, Encoding encoding, bool compressed, string userAgent, bool urlform_encode)
        {
            // Json is the only member of MessageFormats, so any other value can only arrive
            // through a cast and ends in ThrowUnsupported.
            switch (format)
            {
                case MessageFormats.Json:
                    return GetEnabledBinarySerializerProxy(encoding, compressed, userAgent, urlform_encode);
            }
            // ThrowUnsupported always throws. Its return type only lets the call stand as a return
            // statement.
            return ThrowUnsupported(format);
        }
        /// <summary>
        /// 创建实例
        /// </summary>
        /// <param name="format"></param>
        /// <param name="encoding"></param>
        /// <param name="compressed"></param>
        /// <param name="userAgent"></param>
        /// <returns></returns>
        public static ISerializerProxy Create(MessageFormats format, Encoding encoding, bool compressed, string userAgent)
        {
            switch (format)
            {
                case MessageFormats.Json:
                    return GetEnabledBinarySerializerProxy(encoding, compressed, userAgent);
            }
            return ThrowUnsupported(format);
        }
        /// <summary>
        /// 创建实例
        /// </summary>
        /// <param name="format"></param>
        /// <param name="encoding"></param>
        /// <param name="compressed"></param>
        /// <returns></returns>
        public static ISerializerProxy Create(MessageFormats format, Encoding encoding, bool compressed)
        {
            switch (format)
            {
                case MessageFormats.Json:
                    // This overload passes an empty user agent and leaves URL-form encoding off.
                    return GetEnabledBinarySerializerProxy(encoding, compressed, "");
            }
            return ThrowUnsupported(format);
        }

        /// <summary>
        /// 创建 <seealso cref="ISerializerProxy"/> 实例。
        /// </summary>
        /// <returns></returns>
        private static ISerializerProxy GetEnabledBinarySerializerProxy(Encoding encoding, bool compressed,string userAgent= "", bool urlform_encode=false)
        {
            // Every supported format yields a new JsonFormatterProxy, and compressed and
            // urlform_encode are forwarded to it. No instance is cached or shared.
            return new JsonFormatterProxy(encoding, compressed, urlform_encode);
        }
        /// <summary>
        /// 创建和抛出异常。
        /// </summary>
        /// <param name="format"></param>
        /// <exception cref="System.Exception"></exception>
        /// <returns></returns>
        public static ISerializerProxy ThrowUnsupported(MessageFormats format)
        {
            // The message records the static EnabledBinary and KDSVCDefaultFormat values as they
            // are when the failure happens.
            throw new Exception(string.Format("持久化系统中找不到指定的数据格式{0}. EnabledKDSVCBinary={1}, KDSVCDefaultFormat={2}.", format, EnabledBinary, KDSVCDefaultFormat));
        }
    }
}
