/*
 * Sends one JSON POST with the account id and token in the kdid and token headers, and returns the
 * raw response text. The request strings are wrapped in a JSON array rather than sent as they are.
 */
using Newtonsoft.Json;
using System.IO;
using System.Net;
using System.Text;

namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient.CDP
{
    /// <summary>
    /// CDP接口的HTTP客户端
    /// </summary>
    public class CdpHttpClient
    {
        private string url;
        private long kdId;
        private string token;
        private string[] jsonStr;

        /// <summary>
        /// CDP接口的HTTP客户端
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="kdId">账户标识</param>
        /// <param name="token">访问token</param>
        /// <param name="jsonStr">请求内容</param>
        public CdpHttpClient(string url, long kdId, string token, params string[] jsonStr)
        {
            this.url = url;
            this.kdId = kdId;
            this.token = token;
            this.jsonStr = jsonStr;
        }

        /// <summary>
        /// 发送POST请求，返回应答内容；应答不成功时抛出异常
        /// </summary>
        /// <returns></returns>
        public string DoPost()
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json; charset=utf-8";
            request.Headers["kdid"] = kdId.ToString();
            request.Headers["token"] = token;
            // The whole params array is serialized, so ("{}") goes out as ["{}"], which the stub
            // server reads back as a string array.
            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(jsonStr));
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            // On an error status such as 401 or 404, GetResponse throws WebException, so callers
            // get an exception, not an error body.
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
