using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests
{
    /// <summary>
    /// The stand-in hosts, started once in this process; App.config points mor at the Mongo one.
    /// </summary>
    static class Hosts
    {
        /// <summary>
        /// On Mono, System.Web's first use (HttpUtility) swaps the process's configuration for the web one,
        /// which outside a web host has no sections; the swap is made here once and the app config put back.
        /// </summary>
        static Hosts()
        {
            var field = typeof(System.Configuration.ConfigurationManager).GetField("configSystem",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            var appConfig = field == null ? null : field.GetValue(null);
            System.Web.HttpUtility.UrlEncode(" ");
            if (appConfig != null) field.SetValue(null, appConfig);
        }

        static readonly Lazy<MongoStandIn.Server> mongo = new Lazy<MongoStandIn.Server>(() =>
        {
            var server = new MongoStandIn.Server(27217, TempDir("mongo"));
            server.Start();
            return server;
        });
        static readonly Lazy<int> es = new Lazy<int>(() =>
        {
            var port = FreePort();
            new EsStandIn.Server(port).Start();
            return port;
        });

        public static void Mongo() { var started = mongo.Value; }

        public static string EsUrl(string index) { return "http://127.0.0.1:" + es.Value + "/" + index + "/resume/"; }

        public static string TempDir(string name)
        {
            var dir = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Polls until the condition holds, or fails after the timeout.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int seconds = 60)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(200);
            }
        }

        public static string Get(string url)
        {
            using (var client = new WebClient { Encoding = System.Text.Encoding.UTF8 }) return client.DownloadString(url);
        }
    }
}
