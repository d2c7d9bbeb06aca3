/*
 * Sends CDP requests over HTTP and turns the JSON reply into a typed CdpHttpResponse. The static
 * CDPPostClient holds shared base URLs, plus an account id and token set by InitParam, which other
 * static clients use through CDPPostRequest. CDPServiceClient instead carries its own id and token
 * per instance. Both hand URL, id, token and JSON strings to CdpHttpClient.DoPost and deserialize
 * the reply. On any exception they return a response with Result false and the exception text in
 * Msg.
 */
using Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient.CDP;
using Newtonsoft.Json;
using System;

namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient
{
    public static class CDPPostClient
    {
        /// <summary>
        /// CDP接口地址 
        /// </summary>
        public static string MicroServiceUrlIDA { set; get; }

        /// <summary>
        /// CDP消息中心接口地址 
        /// </summary>
        public static string MicroServiceUrlMSG { set; get; }

        /// <summary>
        /// 账户标识
        /// </summary>
        private static long KdId { set; get; }

        /// <summary>
        /// 访问token
        /// </summary>
        private static string Token { get; set; }

        /// <summary>
        /// 设置接口参数
        /// </summary>
        /// <param name="kdId"></param>
        /// <param name="token"></param>
        public static void InitParam(long kdId, string token)
        {
            // These are stored statically, so every later CDPPostRequest in the process uses them
            // until InitParam runs again. Calls made before InitParam send id 0 and a null token.
            KdId = kdId;
            Token = token;
        }

        /// <summary>
        /// CDP接口请求
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="Url">请求地址</param>
        /// <param name="JsonStr">请求内容</param>
        /// <returns></returns>
        public static CdpHttpResponse<T> CDPPostRequest<T>(string Url, params string[] JsonStr)
        {
            string errorMsg = "";
            // An error thrown while building the client, posting or deserializing is caught below,
            // so the caller gets a failure response instead of the exception.
            try
            {
                var cdpHttpClient = new CdpHttpClient(Url, KdId, Token, JsonStr);
                var result = cdpHttpClient.DoPost();

                return JsonConvert.DeserializeObject<CdpHttpResponse<T>>(result);
            }
            catch (Exception ex)
            {
                errorMsg = ex.ToString();
            }

            return new CdpHttpResponse<T>
            {
                Result = false,
                Msg = errorMsg
            };
        }
    }


    public class CDPServiceClient
    {
        public string Url { get; set; }

        long KDID { get; set; }

        string AccToken { get; set; }

        public CDPServiceClient(long kdid, string accToken)
        {
            this.KDID = kdid;
            this.AccToken = accToken;
        }

        public CdpHttpResponse<T> HttpPostCDP<T>(string json)
        {
            string errorMsg = "";
            try
            {
                // A missing token, a zero id or a blank Url skips the request and returns a
                // response with no fields set, not the Result false shape used below.
                if (string.IsNullOrWhiteSpace(AccToken) || KDID == 0 || string.IsNullOrWhiteSpace(Url))
                {
                    return new CdpHttpResponse<T>();
                }

                var cdpHttpClient = new CdpHttpClient(Url, KDID, AccToken, json);
                var result = cdpHttpClient.DoPost();

                return JsonConvert.DeserializeObject<CdpHttpResponse<T>>(result);
            }
            catch (Exception ex)
            {
                errorMsg = ex.ToString();
            }

            return new CdpHttpResponse<T>
            {
                Result = false,
                Msg = errorMsg
            };
        }
    }
}
