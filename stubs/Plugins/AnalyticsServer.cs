// Stand-in for the analytics server behind the remote-config key MA_URL (not a vendor API): a local HTTP server on 127.0.0.1 that keeps the event packs it accepts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Tasks;

namespace EngineStandIn
{
    public class AnalyticsServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<string> packs = new List<string>();
        private readonly HashSet<string> packIds = new HashSet<string>();
        private int requests;

        // Answers 200 to a GET (a network check) and to a new pack (PUT, Content-Type application/json), 409 to a pack id already kept, 400 to a body that is not a pack.
        public AnalyticsServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            Task.Run(Serve);
        }

        // Any path under it is accepted, e.g. BaseUrl + "events".
        public string BaseUrl { get; private set; }

        // When set (e.g. 500), every request is answered with it and nothing is kept.
        public int FailWith { get; set; }

        // Bodies of the packs kept, in arrival order.
        public List<string> Packs
        {
            get { lock (packs) { return new List<string>(packs); } }
        }

        public int Requests
        {
            get { lock (packs) { return requests; } }
        }

        public void Stop()
        {
            listener.Close();
        }

        public void Dispose()
        {
            Stop();
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream))
                {
                    body = reader.ReadToEnd();
                }
                context.Response.StatusCode = Answer(context.Request.HttpMethod, context.Request.ContentType, body);
                context.Response.Close();
            }
        }

        private int Answer(string method, string contentType, string body)
        {
            lock (packs)
            {
                requests++;
                if (FailWith != 0)
                {
                    return FailWith;
                }
                if (method == "GET")
                {
                    return 200;
                }
                if (method != "PUT")
                {
                    return 405;
                }
                string id;
                try
                {
                    using (JsonDocument doc = JsonDocument.Parse(body))
                    {
                        id = doc.RootElement.GetProperty("eventPackId").GetString();
                    }
                }
                catch (Exception)
                {
                    return 400;
                }
                if (contentType == null || !contentType.StartsWith("application/json", StringComparison.Ordinal) || id == null)
                {
                    return 400;
                }
                if (!packIds.Add(id))
                {
                    return 409;
                }
                packs.Add(body);
                return 200;
            }
        }
    }
}
