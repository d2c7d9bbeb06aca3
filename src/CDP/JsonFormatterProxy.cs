/*
 * Converts objects to text and back with Newtonsoft JSON. It can optionally GZip the encoded bytes
 * and carry them as Base64, and can then optionally URL-encode the result. Serialize applies JSON,
 * then compression, then URL encoding, and Deserialize undoes them in reverse order. Both sides
 * must therefore use the same flags and the same encoding. The class is its own string encoder, so
 * Compress and Decompress go through its Encoding and Decoding methods.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;

namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient.CDP
{
    /// <summary>
    /// Json格式的序列化代理，可压缩和URL编码
    /// </summary>
    public class JsonFormatterProxy : ISerializerProxy, ICompressProxy, IStringEncoder
    {
        private Encoding encoding;
        private bool compressed;
        private bool urlform_encode;

        /// <summary>
        /// Json格式的序列化代理
        /// </summary>
        /// <param name="encoding"></param>
        /// <param name="compressed"></param>
        /// <param name="urlform_encode"></param>
        public JsonFormatterProxy(Encoding encoding, bool compressed, bool urlform_encode)
        {
            this.encoding = encoding;
            this.compressed = compressed;
            this.urlform_encode = urlform_encode;
        }

        /// <summary>
        /// 压缩时需要编码
        /// </summary>
        public bool RequireEncoding
        {
            // True exactly when compressing, because GZip output is binary and can only travel as
            // text after Base64.
            get { return compressed; }
        }

        /// <summary>
        /// 字符串编解码器：Base64
        /// </summary>
        public IStringEncoder Encoder
        {
            get { return this; }
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Serialize(object obj)
        {
            string content = JsonConvert.SerializeObject(obj);
            if (compressed) content = Compress(content);
            // URL encoding runs last so that the Base64 characters '+', '/' and '=' become %2B,
            // %2F and %3D, instead of a '+' being read back as a space.
            if (urlform_encode) content = WebUtility.UrlEncode(content);
            return content;
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="content"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public object Deserialize(string content, Type type)
        {
            if (urlform_encode) content = WebUtility.UrlDecode(content);
            // Only text made by Compress can be decompressed: anything that is not Base64 makes
            // FromBase64String throw FormatException.
            if (compressed) content = Decompress(content);
            return JsonConvert.DeserializeObject(content, type);
        }

        /// <summary>
        /// GZip压缩
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public string Compress(string content)
        {
            // Uses the configured encoding rather than a fixed one, and Decompress decodes with
            // the same encoding, so both ends must agree on it.
            byte[] bytes = encoding.GetBytes(content);
            using (MemoryStream output = new MemoryStream())
            {
                // The GZip stream must be disposed before output.ToArray(), because disposing
                // writes the final block and footer. MemoryStream.ToArray still works after the
                // GZip stream closes it.
                using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    gzip.Write(bytes, 0, bytes.Length);
                }
                return Encoding(output.ToArray());
            }
        }

        /// <summary>
        /// GZip解压缩
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public string Decompress(string content)
        {
            using (GZipStream gzip = new GZipStream(new MemoryStream(Decoding(content)), CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                gzip.CopyTo(output);
                return encoding.GetString(output.ToArray());
            }
        }

        /// <summary>
        /// 字节转换为Base64字符串
        /// </summary>
        /// <param name="inArray"></param>
        /// <returns></returns>
        public string Encoding(byte[] inArray)
        {
            // For example, the bytes {1, 2, 3} give "AQID".
            return Convert.ToBase64String(inArray);
        }

        /// <summary>
        /// Base64字符串转换为字节
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public byte[] Decoding(string s)
        {
            return Convert.FromBase64String(s);
        }
    }
}
