/*
 * Plain stand-in for the HLS streaming device that HlsSave talks to (a device is not rebuilt here).
 * Bodies are read as form fields when their content type is application/x-www-form-urlencoded.
 * POST /login.html with name and password answers 302 and a Set-Cookie session when they are right,
 * and the login page again, with no session, when they are not; POST /api/addHLSList with that
 * session stores the form fields n1 (name), n2 (URL) and n3; GET /api/getHLSList lists the entries,
 * one "name<TAB>url<TAB>n3" line each.
 * Start: mono HlsDevice.exe [--port 8090] [--name admin] [--password YOUR_PASSWORD]
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace HlsDevice
{
    public class Device
    {
        readonly object sync = new object();
        readonly HttpListener listener = new HttpListener();
        readonly HashSet<string> sessions = new HashSet<string>();
        readonly string name, password;

        public List<string[]> Entries = new List<string[]>();

        public Device(int port, string name, string password)
        {
            this.name = name;
            this.password = password;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); }
                    catch (Exception) { return; }
                    Handle(ctx);
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() { listener.Stop(); }

        public static void Main(string[] args)
        {
            int port = 8090;
            string name = "admin", password = "YOUR_PASSWORD";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--name") name = args[i + 1];
                if (args[i] == "--password") password = args[i + 1];
            }
            new Device(port, name, password).Start();
            Console.WriteLine("HlsDevice listening on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        void Handle(HttpListenerContext ctx)
        {
            string body;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            // Like a web server, it reads the body as form fields only when it is sent as a form.
            NameValueCollection form = (ctx.Request.ContentType ?? "").StartsWith("application/x-www-form-urlencoded")
                ? HttpUtility.ParseQueryString(body) : new NameValueCollection();
            var answer = "";
            lock (sync)
            {
                var cookie = ctx.Request.Headers["Cookie"] ?? "";
                var loggedIn = cookie.Split(';').Select(o => o.Trim()).Any(sessions.Contains);
                switch (ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath)
                {
                    case "POST /login.html":
                        if (form["name"] == name && form["password"] == password)
                        {
                            var session = "SSID=" + Guid.NewGuid().ToString("N");
                            sessions.Add(session);
                            ctx.Response.StatusCode = 302;
                            ctx.Response.RedirectLocation = "/index.html";
                            ctx.Response.AddHeader("Set-Cookie", session + "; path=/");
                        }
                        else answer = "<html><body><form method=\"post\" action=\"/login.html\">login</form></body></html>";
                        break;
                    case "POST /api/addHLSList":
                        if (!loggedIn)
                        {
                            ctx.Response.StatusCode = 401;
                            break;
                        }
                        Entries.Add(new[] { form["n1"], form["n2"], form["n3"] });
                        answer = "{\"result\":\"ok\"}";
                        break;
                    case "GET /api/getHLSList":
                        answer = string.Join("\n", Entries.Select(o => string.Join("\t", o)));
                        break;
                    default:
                        ctx.Response.StatusCode = 404;
                        break;
                }
            }
            var bytes = Encoding.UTF8.GetBytes(answer);
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
