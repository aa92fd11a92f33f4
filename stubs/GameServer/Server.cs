// Stand-in for the game's server: an HTTP listener answering the game's requests from JSON state kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Web;

namespace GameServer
{
    public class ServerError : Exception
    {
        public ServerError(string message) : base(message)
        {
        }
    }

    public class Request
    {
        public NameValueCollection fields;

        public string this[string name]
        {
            get { return fields[name] ?? throw new ServerError("missing field: " + name); }
        }

        public int Int(string name)
        {
            int value;
            if (!int.TryParse(this[name], out value))
            {
                throw new ServerError("not a number: " + name);
            }
            return value;
        }
    }

    public partial class Server
    {
        public JsonObject state;
        private HttpListener _listener = new HttpListener();
        private Dictionary<string, Func<Request, JsonNode>> _routes = new Dictionary<string, Func<Request, JsonNode>>();
        private static JsonSerializerOptions _json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static Server Start(string dataPath, string prefix)
        {
            Server server = new Server();
            server.state = JsonNode.Parse(File.ReadAllText(dataPath)).AsObject();
            foreach (MethodInfo m in typeof(Server).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (m.Name.EndsWith("Routes"))
                {
                    m.Invoke(server, null);
                }
            }
            server._listener.Prefixes.Add(prefix);
            server._listener.Start();
            System.Threading.Tasks.Task.Run(() => server.Listen());
            return server;
        }

        public void Stop()
        {
            _listener.Close();
        }

        public void Route(string path, Func<Request, JsonNode> handler)
        {
            _routes[path] = handler;
        }

        private async void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                System.Threading.ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest req = context.Request;
            string path = req.Url.AbsolutePath;
            int status = 200;
            string body;
            string type = "application/json";
            if (path.StartsWith("/site/"))
            {
                body = "site page " + path;
                type = "text/plain";
            }
            else
            {
                try
                {
                    Request request = new Request { fields = HttpUtility.ParseQueryString(req.Url.Query) };
                    if (req.HasEntityBody)
                    {
                        request.fields.Add(HttpUtility.ParseQueryString(new StreamReader(req.InputStream).ReadToEnd()));
                    }
                    Func<Request, JsonNode> handler;
                    if (!_routes.TryGetValue(path, out handler))
                    {
                        throw new ServerError("unknown request: " + path);
                    }
                    lock (state)
                    {
                        body = handler(request).ToJsonString(_json);
                    }
                }
                catch (Exception e)
                {
                    status = e is ServerError ? 400 : 500;
                    body = new JsonObject { ["error"] = e.Message }.ToJsonString(_json);
                }
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = type + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
