/*
 * Calls message-center endpoints under MicroServiceUrlMSG + "/message/" through CDPPostClient, so
 * they share its static id and token. Unlike the event-tracking client, GetHttpResponse forwards a
 * variable list of strings, so some methods send extra values after the JSON body.
 */
namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient
{
    public static class MsgPostClient
    {
        static string getMsgInfoUrl = "messagecenter/getmessagebylasttime";
        static string sendMsgInfoUrl = "messagecenter/savemessage";
        static string getPerHisMsgInfoUrl = "messagecenter/getperhismessage";
        static string updatePerMsgInfoUrl = "messagecenter/updatemessageById";
        static string getMsgPushParaUrl = "MessagePara/getmsgpushpara";
        static string updateMsgPushParaUrl = "MessagePara/updatemsgpushpara";

        static string MessageCenter
        {
            get { return CDPPostClient.MicroServiceUrlMSG + "/message/"; }
        }

        public static CdpHttpResponse<T> GetHttpResponse<T>(string methodName, params string[] Jsonstr)
        {
            // Method paths are appended exactly as written. Their mixed case, for example
            // "MessagePara/..." and "updatemessageById", is not changed.
            string Url = MessageCenter + methodName;

            return CDPPostClient.CDPPostRequest<T>(Url, Jsonstr);
        }

        public static CdpHttpResponse<string> GetMsgInfo(string JsonStr, string lastTime)
        {
            // Sends two strings in this order: the JSON body first, then lastTime as the second
            // element of the params array.
            return GetHttpResponse<string>(getMsgInfoUrl, JsonStr, lastTime);
        }

        public static CdpHttpResponse<string> SendMsgInfo(string JsonStr)
        {
            return GetHttpResponse<string>(sendMsgInfoUrl, JsonStr);
        }

        public static CdpHttpResponse<string> GetPerHisMsgInfo(string JsonStr)
        {
            return GetHttpResponse<string>(getPerHisMsgInfoUrl, JsonStr);
        }

        public static CdpHttpResponse<string> UpdatePerMsgInfo(string JsonStr, int state)
        {
            // The numeric state is sent as its decimal text in the second string. For example,
            // state 1 becomes "1".
            return GetHttpResponse<string>(updatePerMsgInfoUrl, JsonStr, state.ToString());
        }

        public static CdpHttpResponse<string> GetMsgPushPara(string JsonStr)
        {
            return GetHttpResponse<string>(getMsgPushParaUrl, JsonStr);
        }

        public static CdpHttpResponse<string> UpdateMsgPushPara(string JsonStr)
        {
            return GetHttpResponse<string>(updateMsgPushParaUrl, JsonStr);
        }
    }
}
