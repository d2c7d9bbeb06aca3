// Stand-in for the remote back-end services: the CDP event tracking and message centre services,
// and the service host of the extension package and resource services. It keeps everything in
// memory, on HttpListener at http://127.0.0.1:PORT/.
// Usage: StubServer [PORT (default 8090)] [--et-off]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace StubServer
{
    /// <summary>
    /// The stand-in server.
    /// </summary>
    public class Server
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string baseUrl;
        private readonly bool etOpen;
        private readonly Dictionary<string, int> etInfoCounts = new Dictionary<string, int>();
        private readonly List<Message> messages = new List<Message>();
        private readonly Dictionary<string, string> pushParas = new Dictionary<string, string>();
        private readonly Dictionary<string, byte[]> resources = new Dictionary<string, byte[]>();

        /// <summary>
        /// Starts listening on the port; event tracking reads as open unless etOpen is false.
        /// </summary>
        public Server(int port, bool etOpen)
        {
            baseUrl = "http://127.0.0.1:" + port + "/";
            this.etOpen = etOpen;
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Stops listening.
        /// </summary>
        public void Stop()
        {
            listener.Close();
        }

        /// <summary>
        /// Runs the server until the process ends: [PORT (default 8090)] [--et-off].
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 && int.TryParse(args[0], out int given) ? given : 8090;
            new Server(port, !args.Contains("--et-off"));
            Console.WriteLine("Listening on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                int status;
                byte[] body;
                try
                {
                    body = Handle(context.Request, out status);
                }
                catch (Exception)
                {
                    status = 500;
                    body = Array.Empty<byte>();
                }
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(body);
                context.Response.Close();
            }
        }

        private byte[] Handle(HttpListenerRequest request, out int status)
        {
            string path = request.Url.AbsolutePath;
            status = 200;
            if (request.HttpMethod == "GET")
            {
                if (resources.TryGetValue(path.Substring("/res/".Length), out byte[] bytes))
                {
                    return bytes;
                }
                status = 404;
                return Array.Empty<byte>();
            }
            string[] args = JsonSerializer.Deserialize<string[]>(new StreamReader(request.InputStream).ReadToEnd());
            if (path.StartsWith("/ida/") || path.StartsWith("/message/"))
            {
                if (string.IsNullOrEmpty(request.Headers["token"]))
                {
                    status = 401;
                    return Array.Empty<byte>();
                }
                return JsonSerializer.SerializeToUtf8Bytes(Cdp(path, request.Headers["kdid"], args));
            }
            string operation = path.Substring(path.LastIndexOf('.') + 1);
            if (operation == "PostExtPackage")
            {
                resources[args[1]] = JsonSerializer.Deserialize<byte[]>(args[2]);
                return Encoding.UTF8.GetBytes("{\"Data\":true}");
            }
            if (operation == "GetResUri" && resources.ContainsKey(args[0]))
            {
                return Encoding.UTF8.GetBytes(baseUrl + "res/" + args[0]);
            }
            status = 404;
            return Array.Empty<byte>();
        }

        private Reply Cdp(string path, string kdid, string[] args)
        {
            switch (path)
            {
                case "/ida/etinfo/sendinfo":
                case "/ida/etinfo/SendLoginInfo":
                    etInfoCounts[kdid] = etInfoCounts.GetValueOrDefault(kdid) + 1;
                    return new Reply(etInfoCounts[kdid].ToString());
                case "/ida/etinfo/GetOpenETState":
                    return new Reply(etOpen ? "true" : "false");
                case "/ida/etinfo/GetParam":
                    return new Reply(new { IsOpen = etOpen });
                case "/message/messagecenter/savemessage":
                    messages.Add(new Message { Id = messages.Count + 1, Time = DateTime.UtcNow.ToString("o"), Content = args[0] });
                    return new Reply(messages.Count.ToString());
                case "/message/messagecenter/getmessagebylasttime":
                    DateTime lastTime = ParseTime(args[1]);
                    return new Reply(JsonSerializer.Serialize(messages.Where(m => ParseTime(m.Time) > lastTime)));
                case "/message/messagecenter/getperhismessage":
                    return new Reply(JsonSerializer.Serialize(messages));
                case "/message/messagecenter/updatemessageById":
                    int id = JsonDocument.Parse(args[0]).RootElement.GetProperty("Id").GetInt32();
                    Message message = messages.FirstOrDefault(m => m.Id == id);
                    if (message == null)
                    {
                        return new Reply(null) { Result = false, Msg = "No message has the Id " + id };
                    }
                    message.State = int.Parse(args[1]);
                    return new Reply("1");
                case "/message/MessagePara/updatemsgpushpara":
                    pushParas[kdid] = args[0];
                    return new Reply("1");
                case "/message/MessagePara/getmsgpushpara":
                    return new Reply(pushParas.GetValueOrDefault(kdid));
            }
            return new Reply(null) { Result = false, Msg = "Unknown path " + path };
        }

        private static DateTime ParseTime(string time)
        {
            return DateTime.Parse(time, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        private class Reply
        {
            public Reply(object data)
            {
                Data = data;
            }

            public bool Result { get; set; } = true;
            public string Msg { get; set; } = "";
            public object Data { get; set; }
        }

        private class Message
        {
            public int Id { get; set; }
            public string Time { get; set; }
            public int State { get; set; }
            public string Content { get; set; }
        }
    }
}
