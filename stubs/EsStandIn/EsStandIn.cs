/*
 * Stand-in for an Elasticsearch server, for Copy2Es and JsonToEs: PUT /index/type/id stores the JSON
 * body in memory and answers 201 (200 when it replaces a document), a body that is not JSON gets
 * 400; GET /index/type/id returns the stored document (404 when there is none), and GET /index/type
 * returns all documents under it as one JSON object keyed by id.
 * Start: mono EsStandIn.exe [--port 9200]
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EsStandIn
{
    public class Server
    {
        readonly object sync = new object();
        readonly Dictionary<string, JToken> documents = new Dictionary<string, JToken>();
        readonly HttpListener listener = new HttpListener();

        public Server(int port)
        {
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
                    ThreadPool.QueueUserWorkItem(o => Handle(ctx));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() { listener.Stop(); }

        public static void Main(string[] args)
        {
            var port = args.Length > 1 && args[0] == "--port" ? int.Parse(args[1]) : 9200;
            new Server(port).Start();
            Console.WriteLine("EsStandIn listening on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        void Handle(HttpListenerContext ctx)
        {
            var path = ctx.Request.Url.AbsolutePath.Trim('/');
            var parts = path.Split('/');
            string body;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            int status;
            string answer;
            lock (sync)
            {
                if (ctx.Request.HttpMethod == "PUT" && parts.Length == 3)
                {
                    JToken doc = null;
                    try { doc = JToken.Parse(body); } catch (JsonException) { }
                    if (doc == null || doc.Type != JTokenType.Object)
                    {
                        status = 400;
                        answer = new JObject { { "error", "failed to parse the document" }, { "status", 400 } }.ToString(Formatting.None);
                    }
                    else
                    {
                        var replaced = documents.ContainsKey(path);
                        documents[path] = doc;
                        status = replaced ? 200 : 201;
                        // The reply carries only _index, _type, _id and result, while the index
                        // response of Elasticsearch also holds _version, _shards, _seq_no and
                        // _primary_term.
                        answer = new JObject { { "_index", parts[0] }, { "_type", parts[1] }, { "_id", parts[2] }, { "result", replaced ? "updated" : "created" } }.ToString(Formatting.None);
                    }
                }
                else if (ctx.Request.HttpMethod == "GET" && documents.ContainsKey(path))
                {
                    status = 200;
                    // The stored document is sent bare, whereas the get API of Elasticsearch wraps
                    // it with _index, _id, _version and found, with the document itself under
                    // _source.
                    answer = documents[path].ToString(Formatting.None);
                }
                else if (ctx.Request.HttpMethod == "GET" && parts.Length == 2)
                {
                    var all = new JObject();
                    foreach (var item in documents.Where(o => o.Key.StartsWith(path + "/"))) all[item.Key.Substring(path.Length + 1)] = item.Value;
                    status = 200;
                    answer = all.ToString(Formatting.None);
                }
                else
                {
                    status = 404;
                    answer = new JObject { { "found", false } }.ToString(Formatting.None);
                }
            }
            var bytes = Encoding.UTF8.GetBytes(answer);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=UTF-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
