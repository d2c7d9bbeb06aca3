/*
 * Points the static service URLs of all the clients at one base address (the first command-line
 * argument, else a local port) and sets the account id and token. It then calls each client once
 * and prints its reply: a JSON serializer round trip, a raw CDP post, event tracking, message
 * centre calls, a package upload and a resource download. These settings are static, so they are
 * set before any call.
 */
using Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient;
using Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient.CDP;
using System;
using System.IO;
using System.Text;

string url = args.Length > 0 ? args[0] : "http://127.0.0.1:8090";
CDPPostClient.MicroServiceUrlIDA = url;
CDPPostClient.MicroServiceUrlMSG = url;
IK3CloudClientProxyFactory.IK3CloudServiceUrl = url;
CDPPostClient.InitParam(1001, "example-token");

var serializer = new SerializerProxy(MessageFormats.Json, Encoding.UTF8, true);
string text = serializer.Serialize(new[] { 1, 2, 3 });
Console.WriteLine("Serialized: " + text + ", back: " + string.Join(",", (int[])serializer.Deserialize(text, typeof(int[]))));
Console.WriteLine("Event tracking open: " + CDPPostClient.CDPPostRequest<string>(url + "/ida/etinfo/GetOpenETState", "{}").Data);
var client = new CDPServiceClient(1001, "example-token") { Url = url + "/ida/etinfo/sendinfo" };
Console.WriteLine("Events sent: " + client.HttpPostCDP<string>("{\"Event\":\"start\"}").Data);
Console.WriteLine("Events sent: " + ETPostClient.SendETInfo("{\"Event\":\"open\"}").Data + ", open: " + ETPostClient.GetETControlParam().Data?.IsOpen);
Console.WriteLine("Message saved: " + MsgPostClient.SendMsgInfo("{\"Title\":\"hello\"}").Data + ", history: " + MsgPostClient.GetPerHisMsgInfo("{}").Data);
Console.WriteLine("Package posted: " + new ExtPackageServiceProxy().PostExtPackage("isv", "example.zip", Encoding.UTF8.GetBytes("package")).Data);
string file = Path.GetTempFileName();
// Against the stub server this reads back "package", because PostExtPackage above stored those
// bytes under the file name "example.zip".
new ResourceServiceProxy().DownloadFile("example.zip", file);
Console.WriteLine("Downloaded: " + File.ReadAllText(file));
