/*
 * Posts event-tracking requests to the IDA service through CDPPostClient, so InitParam and
 * MicroServiceUrlIDA need to be set first. Each public method pairs a fixed relative path with its
 * JSON body. GetHttpResponse joins that path to the IDA base plus "/ida/", giving for example base
 * + "/ida/etinfo/sendinfo".
 */
using Kingdee.BOS.IK3Cloud.ServiceFacade.Contract;

namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient
{
    public static class ETPostClient
    {
        static string sendETInfoUrl = "etinfo/sendinfo";
        static string checkETOpenStateUrl = "etinfo/GetOpenETState";
        static string controlParamUrl = "etinfo/GetParam";
        static string loginInfoUrl = "etinfo/SendLoginInfo";

        static string EventTracking
        {
            get { return CDPPostClient.MicroServiceUrlIDA + "/ida/"; }
        }

        public static CdpHttpResponse<T> GetHttpResponse<T>(string methodName, string Jsonstr = null)
        {
            string Url = EventTracking + methodName;

            // The single body is wrapped in a one-element array. A null Jsonstr, as
            // GetETControlParam passes, is still sent as one null element.
            return CDPPostClient.CDPPostRequest<T>(Url, new string[] { Jsonstr });
        }

        public static CdpHttpResponse<string> SendETInfo(string JsonStr)
        {
            return GetHttpResponse<string>(sendETInfoUrl, JsonStr);
        }

        public static CdpHttpResponse<string> CheckETOpenState(string JsonStr)
        {
            return GetHttpResponse<string>(checkETOpenStateUrl, JsonStr);
        }

        public static CdpHttpResponse<ETControlParam> GetETControlParam()
        {
            return GetHttpResponse<ETControlParam>(controlParamUrl, null);
        }

        public static CdpHttpResponse<string> SendLoginInfo(string loginInfoStr)
        {
            return GetHttpResponse<string>(loginInfoUrl, loginInfoStr);
        }
    }
}
