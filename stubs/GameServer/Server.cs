// Stand-in for the game's three servers (version/resources :7000, server list :7001, game API :8011):
// answers GET and POST on 127.0.0.1 with the file <DataRoot>/<port>/<url path> and records each request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace GameServer
{
    public class Request
    {
        public int Port;
        public string Path, Method;
        public Dictionary<string, string> Form = new Dictionary<string, string>();
    }

    public class Server
    {
        public static readonly int[] Ports = { 7000, 7001, 8011 };
        public string DataRoot;
        readonly List<Request> requests = new List<Request>();
        HttpListener listener;

        public List<Request> Requests { get { lock (requests) return new List<Request>(requests); } }

        public void ClearRequests() { lock (requests) requests.Clear(); }

        public void Start(string dataRoot)
        {
            DataRoot = dataRoot;
            listener = new HttpListener();
            foreach (int port in Ports) listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task.Run(() => Listen(listener));
        }

        public void Stop()
        {
            listener.Close();
        }

        async Task Listen(HttpListener l)
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await l.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerRequest http = context.Request;
            Request request = new Request { Port = http.Url.Port, Path = Uri.UnescapeDataString(http.Url.AbsolutePath), Method = http.HttpMethod };
            if (http.HttpMethod == "POST" && (http.ContentType ?? "").StartsWith("application/x-www-form-urlencoded"))
            {
                string body = new StreamReader(http.InputStream).ReadToEnd();
                foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] kv = pair.Split('=', 2);
                    request.Form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
                }
            }
            lock (requests) requests.Add(request);

            string file = System.IO.Path.Combine(DataRoot, request.Port.ToString(), request.Path.TrimStart('/'));
            bool found = File.Exists(file);
            byte[] data = found ? File.ReadAllBytes(file) : new byte[0];
            context.Response.StatusCode = found ? 200 : 404;
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }
    }
}
