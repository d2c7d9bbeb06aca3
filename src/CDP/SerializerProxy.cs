using System;
using System.Text;
namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient.CDP
{
    /// <summary>
    /// 序列化、反序列化的代理类
    /// </summary>
    public class SerializerProxy
    {
        private ISerializerProxy proxy;
        private Encoding encoding;

        /// <summary>
        /// 序列化、反序列化的代理类
        /// </summary>
        /// <param name="format"></param>
        /// <param name="encoding"></param>
        /// <param name="compressed"></param>
        /// <param name="userAgent"></param>
        public SerializerProxy(MessageFormats format, Encoding encoding, bool compressed, string userAgent) : this(format, encoding, compressed, userAgent, false)
        {

        }
        private string _userAgent = "";
        /// <summary>
        ///  序列化、反序列化的代理类
        /// </summary>
        /// <param name="format"></param>
        /// <param name="encoding"></param>
        /// <param name="compressed"></param>
        /// <param name="userAgent"></param>
        /// <param name="urlform_encode"></param>
        public SerializerProxy(MessageFormats format, Encoding encoding, bool compressed, string userAgent, bool urlform_encode = false)
        {
            _userAgent = userAgent;
            this.Format = format;
            this.encoding = encoding;
            // The inner proxy is created once per instance, and construction throws for any format
            // other than Json.
            this.proxy = SerializerManager.Create(format, encoding, compressed, userAgent, urlform_encode);
        }
        /// <summary>
        /// 序列化、反序列化的代理类
        /// </summary>
        /// <param name="format"></param>
        /// <param name="encoding"></param>
        public SerializerProxy(MessageFormats format, Encoding encoding) : this(format, encoding, false, "")
        {

        }
        /// <summary>
        /// 序列化、反序列化的代理类
        /// </summary>
        /// <param name="format"></param>
        /// <param name="encoding"></param>
        /// <param name="compressed"></param>
        public SerializerProxy(MessageFormats format, Encoding encoding, bool compressed) : this(format, encoding, compressed, "")
        {

        }

        #region Public Properties
        /// <summary>
        /// 消息的格式： Json||Binary
        /// </summary>
        public MessageFormats Format
        {
            get;
            private set;
        }
        #endregion

        #region public method
        /// <summary>
        /// 序列化对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Serialize(object obj)
        {
            // A null object maps to a null string, not to a JSON "null" literal.
            if (obj == null) return null;
            // With exactly this user agent (ordinal, case-sensitive match), every value, strings
            // and primitives included, goes to the JSON proxy.
            if (_userAgent == "KD.HTML5.GZIP")
            {
                return proxy.Serialize(obj);
            }
            var ptype = obj.GetType();
            // Enums, primitives and decimal are sent as ToString text in the current culture. For
            // example, 1.5m becomes "1,5" under a comma-decimal culture. Deserialize parses them
            // back with the same culture-dependent Parse calls. DateTime goes as round-trip text.
            if (ptype.IsEnum) return obj.ToString();
            if (ptype.IsPrimitive) return obj.ToString();
            if (ptype == typeof(decimal)) return obj.ToString();
            if (ptype == typeof(DateTime)) return ((DateTime)obj).ToString("o");

            if (obj is string)
            {
                // When the proxy requires encoding, the string is turned into bytes with this
                // instance's encoding and then encoded. Deserialize reverses both steps.
                if (proxy.RequireEncoding)
                {
                    return proxy.Encoder.Encoding(encoding.GetBytes(obj.ToString()));
                }
                return obj.ToString();
            }
            return proxy.Serialize(obj);
        }

        /// <summary>
        /// 反序列化对象
        /// </summary>
        /// <param name="content"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public object Deserialize(string content, Type type)
        {
            // For null or empty content, value types get their default (0, false,
            // DateTime.MinValue), string gets the content unchanged, and other types get null.
            if (string.IsNullOrEmpty(content))
            {
                if (type.IsValueType) return Activator.CreateInstance(type);
                if (type.Equals(typeof(string))) return content;
                return null;
            }
            if (type == typeof(string))
            {
                if (proxy.RequireEncoding)
                {
                    byte[] bytes = proxy.Encoder.Decoding(content);
                    return encoding.GetString(bytes, 0, bytes.Length);
                }

                return content;
            }

            if (type.IsEnum)
            {
                // Matching ignores case, and numeric strings are accepted as well as names.
                return Enum.Parse(type, content, true);
            }

            // Only these value types are parsed directly. Others, such as short, Guid or nullable
            // types, go to the JSON proxy. Parse throws on malformed or out-of-range text.
            if (type == typeof(int)) return int.Parse(content);
            if (type == typeof(Byte)) return Byte.Parse(content);
            if (type == typeof(float)) return float.Parse(content);
            if (type == typeof(double)) return double.Parse(content);
            if (type == typeof(long)) return long.Parse(content);
            if (type == typeof(char)) return char.Parse(content);

            if (type == typeof(DateTime)) return DateTime.Parse(content, null, System.Globalization.DateTimeStyles.RoundtripKind);
            if (type == typeof(decimal)) return decimal.Parse(content);
            if (type == typeof(bool)) return bool.Parse(content);
            return proxy.Deserialize(content, type);
        }
        #endregion
    }
}
