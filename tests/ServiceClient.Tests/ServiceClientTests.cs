/*
 * Runs the clients against an in-process StubServer on a free loopback port. The constructor
 * starts the server and points the static URLs, account id and token at it, and Dispose stops it.
 * xUnit builds a new instance for every test, so each test gets a fresh server with empty
 * counters, messages and resources. That is why the counts start at "1".
 */
using Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient;
using StubServer;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using Xunit;

namespace ServiceClient.Tests
{
    /// <summary>
    /// The clients keep static settings, so these tests stay in one class and never run in parallel.
    /// </summary>
    public class ServiceClientTests : IDisposable
    {
        private readonly Server server;
        private readonly string baseUrl;

        public ServiceClientTests()
        {
            int port = FreePort();
            server = new Server(port, true);
            baseUrl = "http://127.0.0.1:" + port;
            CDPPostClient.MicroServiceUrlIDA = baseUrl;
            CDPPostClient.MicroServiceUrlMSG = baseUrl;
            IK3CloudClientProxyFactory.IK3CloudServiceUrl = baseUrl;
            CDPPostClient.InitParam(1001, "token");
        }

        public void Dispose()
        {
            server.Stop();
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void PostRequestCarriesAccountIdAndToken()
        {
            var reply = CDPPostClient.CDPPostRequest<string>(baseUrl + "/ida/etinfo/sendinfo", "{}");
            Assert.True(reply.Result);
            // The stub counts posts per kdid header, so after switching to account 2002 the count
            // starts again at "1". This shows that the account id really travels with the request.
            Assert.Equal("1", reply.Data);
            CDPPostClient.InitParam(2002, "token");
            Assert.Equal("1", CDPPostClient.CDPPostRequest<string>(baseUrl + "/ida/etinfo/sendinfo", "{}").Data);

            // With an empty token the stub answers 401. The test expects Result false and a
            // message rather than a thrown exception.
            CDPPostClient.InitParam(0, "");
            reply = CDPPostClient.CDPPostRequest<string>(baseUrl + "/ida/etinfo/sendinfo", "{}");
            Assert.False(reply.Result);
            Assert.NotEmpty(reply.Msg);

            CDPPostClient.InitParam(1001, "token");
            reply = CDPPostClient.CDPPostRequest<string>("http://127.0.0.1:" + FreePort() + "/ida/etinfo/sendinfo", "{}");
            Assert.False(reply.Result);
            // With no listener the request fails before any reply, and the message names
            // WebException.
            Assert.Contains(nameof(WebException), reply.Msg);
        }

        [Fact]
        public void ServiceClientPostsToItsUrl()
        {
            var client = new CDPServiceClient(1001, "token") { Url = baseUrl + "/ida/etinfo/GetOpenETState" };
            var reply = client.HttpPostCDP<string>("{}");
            Assert.True(reply.Result);
            Assert.Equal("true", reply.Data);

            var unsent = new CDPServiceClient(1001, "") { Url = client.Url }.HttpPostCDP<string>("{}");
            Assert.False(unsent.Result);
            // Unlike CDPPostRequest, the failed CDPServiceClient call leaves Msg null.
            Assert.Null(unsent.Msg);
        }

        [Fact]
        public void EventTrackingIsSentAndReadBack()
        {
            Assert.Equal("1", ETPostClient.SendETInfo("{\"Event\":\"open\"}").Data);
            Assert.Equal("2", ETPostClient.SendETInfo("{\"Event\":\"close\"}").Data);
            // The login post shares the per-account counter with sendinfo, so the third post for
            // 1001 gives "3".
            Assert.Equal("3", ETPostClient.SendLoginInfo("{\"User\":\"demo\"}").Data);
            Assert.Equal("true", ETPostClient.CheckETOpenState("{}").Data);
            Assert.True(ETPostClient.GetETControlParam().Data.IsOpen);
        }

        [Fact]
        public void MessagesAreSavedReadAndUpdated()
        {
            Assert.Equal("1", MsgPostClient.SendMsgInfo("{\"Title\":\"first\"}").Data);
            Assert.Equal("2", MsgPostClient.SendMsgInfo("{\"Title\":\"second\"}").Data);
            var history = JsonNode.Parse(MsgPostClient.GetPerHisMsgInfo("{}").Data).AsArray();
            Assert.Equal(2, history.Count);
            // The stub returns only the messages whose time is strictly after the given time.
            // Passing the first message's time therefore leaves only Id 2.
            var later = JsonNode.Parse(MsgPostClient.GetMsgInfo("{}", (string)history[0]["Time"]).Data).AsArray();
            Assert.Equal(2, (int)Assert.Single(later)["Id"]);

            Assert.True(MsgPostClient.UpdatePerMsgInfo("{\"Id\":1}", 2).Result);
            Assert.Equal(2, (int)JsonNode.Parse(MsgPostClient.GetPerHisMsgInfo("{}").Data)[0]["State"]);
            // No message has Id 9, so the stub replies with Result false.
            Assert.False(MsgPostClient.UpdatePerMsgInfo("{\"Id\":9}", 2).Result);

            Assert.True(MsgPostClient.UpdateMsgPushPara("{\"Push\":true}").Result);
            // The push parameter is stored per account and returned as the same string.
            Assert.Equal("{\"Push\":true}", MsgPostClient.GetMsgPushPara("{}").Data);
        }

        [Fact]
        public void ExtPackageIsPosted()
        {
            // The stub answers {"Data":true} to every PostExtPackage call.
            Assert.True(new ExtPackageServiceProxy().PostExtPackage("isv", "package.zip", new byte[] { 1, 2, 3 }).Data);
        }

        [Fact]
        public void ResourceIsDownloadedByKey()
        {
            byte[] bytes = { 80, 75, 3, 4, 0, 255 };
            new ExtPackageServiceProxy().PostExtPackage("isv", "package.zip", bytes);
            var resources = new ResourceServiceProxy();
            string file = Path.GetTempFileName();
            // The stub stored the posted bytes under the file name and serves them at
            // /res/package.zip, so the downloaded file must match them byte for byte.
            resources.DownloadFile("package.zip", file);
            Assert.Equal(bytes, File.ReadAllBytes(file));
            File.Delete(file);
            // The stub answers 404 for a key it does not hold, which surfaces as WebException.
            Assert.Throws<WebException>(() => resources.GetResUri("missing.zip"));
        }
    }
}
