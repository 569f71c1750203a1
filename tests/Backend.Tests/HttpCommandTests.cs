/*
 * Runs the Copy2Es, JsonToEs and HlsSave command handlers end to end against the local HTTP
 * servers and Mongo collection that Hosts starts, then reads back what reached those servers. Each
 * handler is built from a CmdArgs of slash-prefixed switches and run with Do, whose returned
 * string is the handler's message. Elasticsearch results are checked with a GET on the index URL,
 * which answers with an object keyed by document id.
 */
using System;
using System.IO;
using System.Linq;
using DbEnt;
using ExecApp;
using MongoDB.Bson;
using MongoDB.Driver;
using MyCmn;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Copy2Es, JsonToEs and HlsSave through their handlers and the Elasticsearch and device stand-ins.
    /// </summary>
    public class HttpCommandTests
    {
        static CmdArgs Args(params string[] args) { return new CmdArgs(args, '/'); }

        /// <summary>
        /// Starts Mongo if it isn't already running, then replaces the contents of resume_test with
        /// three resumes a, b and c, whose person names are aname, bname and cname and whose
        /// CreateAt is a fixed UTC time.
        /// </summary>
        static void PutResumes()
        {
            Hosts.Mongo();
            var test = mor.Get<ResumeModel>("resume_test");
            test.DeleteMany(Builders<ResumeModel>.Filter.Empty);
            test.InsertMany(new[] { "a", "b", "c" }.Select(o => new ResumeModel
            {
                ResumeName = o,
                CreateAt = new DateTime(2019, 10, 12, 8, 30, 0, DateTimeKind.Utc),
                PersonInfo = new ResumeBaseModel.PersonInfoModel { Name = o + "name" },
            }));
        }

        [Fact]
        public void Copy2EsPutsEachResumeAtItsId()
        {
            PutResumes();
            var url = Hosts.EsUrl("copy2es");
            // An empty string means success. Each resume is then found under its Mongo id.
            Assert.Equal("", new Copy2EsHandler(Args("/EsUrl", url)).Do());

            var docs = JObject.Parse(Hosts.Get(url.TrimEnd('/')));
            var ids = mor.Get<ResumeModel>("resume_test").Find(Builders<ResumeModel>.Filter.Empty).ToList().Select(o => o.Id.ToString());
            Assert.Equal(ids.OrderBy(o => o), docs.Properties().Select(o => o.Name).OrderBy(o => o));
            var doc = (JObject)docs.Properties().First().Value;
            Assert.Equal(docs.Properties().First().Name, (string)doc["Id"]);
            // The UTC time comes back with a Z suffix, SourceID is absent, and the nested
            // PersonInfo keeps its Name.
            Assert.Equal("2019-10-12T08:30:00Z", doc["CreateAt"].ToString(Newtonsoft.Json.Formatting.None).Trim('"'));
            Assert.Null(doc["SourceID"]);
            Assert.Equal(((string)doc["ResumeName"]) + "name", (string)doc["PersonInfo"]["Name"]);
        }

        [Fact]
        public void Copy2EsLogsTheIdOfARefusedPut()
        {
            PutResumes();
            if (File.Exists("Log/Data.log")) File.Delete("Log/Data.log");
            // The extra x/ segment gets the puts refused. The log was deleted first, so its lines
            // all come from this run, and each ends with a tab and a refused resume's id.
            new Copy2EsHandler(Args("/EsUrl", Hosts.EsUrl("refused") + "x/")).Do();

            var ids = mor.Get<ResumeModel>("resume_test").Find(Builders<ResumeModel>.Filter.Empty).ToList().Select(o => o.Id.ToString());
            var logged = File.ReadAllLines("Log/Data.log").Select(o => o.Split('\t').Last());
            Assert.Equal(ids.OrderBy(o => o), logged.OrderBy(o => o));
        }

        [Fact]
        public void JsonToEsPutsEachLineWithoutUnderscoreKeys()
        {
            var file = "lines-" + Guid.NewGuid().ToString("N") + ".json";
            File.WriteAllLines(file, Enumerable.Range(0, 10).Select(i => i == 5
                ? "{\"_id\":\"bad\",\"x\":"
                : "{\"_id\":\"r" + i + "\",\"_class\":\"Resume\",\"at\":{\"$date\":\"2019-10-12T08:30:00Z\"},\"info\":{\"_tag\":\"t\",\"list\":[{\"_k\":1}]}}"));
            var old = Console.In;
            // Console input becomes "S" and a newline for the handler to read, and finally
            // restores it so later tests get the real input.
            Console.SetIn(new StringReader("S\n"));
            var url = Hosts.EsUrl("jsontoes");
            try
            {
                Assert.Equal("完成", new JsonToEsHandler(Args("/JsonFile", file, "/Skip", "2", "/EsUrl", url)).Do());
            }
            finally { Console.SetIn(old); }

            var docs = JObject.Parse(Hosts.Get(url.TrimEnd('/')));
            Assert.Equal(new[] { "r2", "r3", "r4", "r6", "r7", "r8", "r9" }, docs.Properties().Select(o => o.Name).OrderBy(o => o));
            Assert.Empty(docs.Descendants().OfType<JProperty>().Where(o => o.Name.StartsWith("_")));
            var r2 = docs["r2"];
            Assert.Equal("r2", (string)r2["Id"]);
            Assert.Equal("Resume", (string)r2["class"]);
            Assert.Equal("2019-10-12 08:30:00", (string)r2["at"]);
            Assert.Equal("t", (string)r2["info"]["tag"]);
            Assert.Equal(1, (int)r2["info"]["list"][0]["k"]);
        }

        [Fact]
        public void HlsSaveLogsInAndAddsTheStream()
        {
            var port = Hosts.FreePort();
            var device = new HlsDevice.Device(port, "admin", "YOUR_PASSWORD");
            device.Start();
            try
            {
                var host = "http://127.0.0.1:" + port;
                // Success returns an empty string. The device then lists the stream as name, URL
                // and 0 separated by tabs, with the query string kept intact.
                Assert.Equal("", new HlsSaveHandler(Args("/Host", host, "/Name", "cam1", "/Url", "http://127.0.0.1/live/1.m3u8?a=1&b=2")).Do());
                Assert.Equal("cam1\thttp://127.0.0.1/live/1.m3u8?a=1&b=2\t0", Hosts.Get(host + "/api/getHLSList"));
            }
            finally { device.Stop(); }

            port = Hosts.FreePort();
            device = new HlsDevice.Device(port, "admin", "another");
            device.Start();
            try
            {
                // Against a device expecting other credentials, the handler returns the login
                // failure message and adds no entry.
                Assert.Equal("登录失败", new HlsSaveHandler(Args("/Host", "http://127.0.0.1:" + port, "/Name", "cam1", "/Url", "u")).Do());
                Assert.Empty(device.Entries);
            }
            finally { device.Stop(); }
        }
    }
}
