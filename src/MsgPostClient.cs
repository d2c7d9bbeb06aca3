namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient
{
    /// <summary>
    /// Each call joins the message centre base URL, "/message/" and an action path, then posts the
    /// given strings through the shared client.
    /// </summary>
    public static class MsgPostClient
    {
        static string gService = "messagecenter/getmessagebylasttime";
        static string sService = "messagecenter/savemessage";
        static string gphService = "messagecenter/getperhismessage";
        static string uService = "messagecenter/updatemessageById";
        static string gMsgPushPara = "MessagePara/getmsgpushpara";
        static string uMsgPushPara = "MessagePara/updatemsgpushpara";

        static string EventTracking
        {
            // This is read on every call, so MicroServiceUrlMSG must be set before the first
            // request. If it is null, the URL starts with "/message/".
            get { return CDPPostClient.MicroServiceUrlMSG + "/message/"; }
        }

        public static CdpHttpResponse<T> GetHttpResponse<T>(string methodName, params string[] Jsonstr)
        {
            string Url = EventTracking + methodName;

            var result = CDPPostClient.CDPPostRequest<T>(Url, Jsonstr);

            return result;
        }

        public static CdpHttpResponse<string> GetMsgInfo(string JsonStr, string lastTime)
        {
            // The last time is sent as a second string after the JSON, in that order.
            return GetHttpResponse<string>(gService, JsonStr, lastTime);
        }

        public static CdpHttpResponse<string> SendMsgInfo(string JsonStr)
        {
            return GetHttpResponse<string>(sService, JsonStr);
        }

        public static CdpHttpResponse<string> GetPerHisMsgInfo(string JsonStr)
        {
            return GetHttpResponse<string>(gphService, JsonStr);
        }

        public static CdpHttpResponse<string> UpdatePerMsgInfo(string JsonStr, int state)
        {
            // The state is sent as decimal text after the JSON. For example, 2 becomes "2".
            return GetHttpResponse<string>(uService, JsonStr, state.ToString());
        }

        public static CdpHttpResponse<string> GetMsgPushPara(string JsonStr)
        {
            return GetHttpResponse<string>(gMsgPushPara, JsonStr);
        }

        public static CdpHttpResponse<string> UpdateMsgPushPara(string JsonStr)
        {
            return GetHttpResponse<string>(uMsgPushPara, JsonStr);
        }
    }
}
