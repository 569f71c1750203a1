/*
 * Copies every document in the "resume_test" collection into an Elasticsearch index with one HTTP
 * PUT per document, sent to EsUrl plus the document Id. Three loops run at once. The main loop
 * reads documents in ascending Id order into ReadData. A background loop dequeues each one and
 * hands it to the thread pool, which converts, serializes and PUTs it. A third loop shows the
 * counters in the console title every second. GetCount is both the read count and the Skip offset,
 * so a failed read resumes just past it. Do returns once GetCount reaches the count taken at the
 * start and every document read has been through its PUT.
 */
using System;
using System.Linq;

using MyCmn;
using System.Threading;
using DbEnt;
using MongoDB.Driver;
using MongoDB.Bson;

using MongoDB.Bson.Serialization.Attributes;
using System.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ExecApp
{
    public class Copy2EsHandler : ICommandHandler
    {
        /// <summary>
        /// The Id is appended directly to EsUrl, so the URL must end with '/'. The constructor sets
        /// a default before ToModel runs, so an argument can replace it.
        /// </summary>
        public string EsUrl { get; set; }
        /// <summary>
        /// 记录以取得的文档的数量
        /// </summary>
        public int GetCount { get; set; }

        #region Mongo定义

        public class mor_old
        {
            public static IMongoCollection<ResumeModel> resume_test
            {
                get
                {
                    return mor.Get<ResumeModel>("resume_test");
                }
            }

            public static CopyMongoHandler Handler { get; set; }
        }
        #endregion Mongo定义


        public Copy2EsHandler(CmdArgs arg)
        {
            EsUrl = "http://203.0.113.156:9200/ptr/resume/";
            // Produces compact JSON and leaves out members whose value is null.
            jSetting.Formatting = Formatting.None;
            jSetting.NullValueHandling = NullValueHandling.Ignore;
            jSetting.Converters.Add(new IsoDateTimeConverter() { DateTimeFormat = "yyyy-MM-ddTHH:mm:ssZ" });
            jSetting.Converters.Add(new ObjectIdConverter());
            // Serializes only public instance members, including compiler-generated ones.
            jSetting.ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver
            {
                DefaultMembersSearchFlags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance,
                SerializeCompilerGeneratedMembers = true
            };
            arg.ToModel(this);
        }

        private JsonSerializerSettings jSetting = new JsonSerializerSettings();

        /// <summary>
        /// insertedCount counts finished PUT attempts, whether or not they succeeded, because it is
        /// incremented in finally; readCount counts the documents put on ReadData. errCount counts
        /// exceptions and null documents.
        /// </summary>
        private int insertedCount = 0;
        private int readCount = 0;
        private int errCount = 0;
        public string Do()
        {
            Log.To("Info", "开始！");
            #region 初始化Mongo
            // Each document becomes its own work item that makes a blocking HTTP call, so the pool
            // limits are raised before any work is queued.
            ThreadPool.SetMaxThreads(256, 32);
            ThreadPool.SetMinThreads(64, 16);

            // The total is fixed here, so documents added during the run are not part of it.
            var count = mor_old.resume_test.CountAsync().GetAwaiter().GetResult();
            Log.To("Info", "总共：" + count);
            var prevInsertCount = 0;
            ///显示计数
            new Action(() =>
            {
                while (true)
                {
                    // The speed shown is the change in insertedCount since the last update, which
                    // is roughly per second because the loop sleeps for one second.
                    Console.Title = "读取：" + GetCount + ",入库：" + insertedCount + ",ReadData:" + ReadData.Count+",入库速:"+(insertedCount-prevInsertCount)+",Runing:"+Process.GetCurrentProcess().Threads.Count;
                    prevInsertCount = insertedCount;
                    Thread.Sleep(1 * 1000);
                }
            }).BeginInvoke(null, null);

            // An empty filter matches every document.
            FilterDefinition<ResumeModel> queryLinq = Builders<ResumeModel>.Filter.Empty;

            #endregion 初始化Mongo

            #region 线程，从ReadData中取出数据入库
            new Action(() =>
            {
                while (true)
                {
                    var info = default(ResumeModel);
                    // A null item is treated like an empty queue, so the loop waits 50 ms and
                    // tries again.
                    if (!ReadData.TryDequeue(out info) || info == null)
                    {
                        Thread.Sleep(50);
                        continue;
                    }
                    // The document is passed in as the work item's state and cast back to
                    // ResumeModel inside.
                    ThreadPool.QueueUserWorkItem(o =>
                    {
                        
                        var copyInfo = new EsResumeModel((ResumeModel)o);
                        try
                        {
                            var str = MyCmn.JsonHelper.ToJson(copyInfo, jSetting);

                            var url = EsUrl + copyInfo.Id;
                            MyNet.HttpPut(url, request =>
                            {
                                return str;
                            }, response =>
                            {
                                // A status of 400 or more logs the response body under Error and
                                // the bare Id under Data, so failed Ids can be gathered from the
                                // Data log. Transport failures end up in the catch below.
                                if (response.StatusCode.AsInt(0) >= 400)
                                {
                                    Log.To("Error", copyInfo.Id + ":" + response.GetStringFromHttpResponse());
                                    Log.To("Data", copyInfo.Id.ToString());
                                }
                            });

                        }
                        catch (Exception e)
                        {

                            #region 保存出错的数据
                            // The inner try keeps a failure in logging from leaving the work item,
                            // because an unhandled exception on a thread-pool thread ends the
                            // process.
                            try
                            {
                                errCount++;
                                Log.To("Data", copyInfo.Id.AsString(""));
                                Log.To("Error", copyInfo.Id.AsString("") + "," + e.Message + "\n" + e.StackTrace);
                            }
                            catch (Exception e1)
                            {
                                MyConsole.WriteLine(e.Message, ConsoleColor.Red);
                                MyConsole.Debugger(e1.Message);
                            }
                            #endregion
                        }
                        finally
                        {
                            Interlocked.Increment(ref insertedCount);
                        }
                    }, info);
                }
            }).BeginInvoke(null, null);
            #endregion 线程，从ReadData中取出数据入库
            while (true)
            {
                if (GetCount >= count)
                {
                    break;
                }
                ///分批读取
                try
                {
                    // Each pass restarts the sorted query and skips the GetCount documents already
                    // read. For example, if reading fails after 1000 documents, the catch raises
                    // GetCount to 1001, so the next pass skips document 1001 and that document is
                    // never copied.
                    var readTask = mor_old.resume_test.Find(queryLinq).Skip(GetCount).Sort(Builders<ResumeModel>.Sort.Ascending(o => o.Id)).ForEachAsync(info =>
                                        {
                                            if (info == null)
                                            {
                                                MyConsole.WriteLine("查到空实体", ConsoleColor.Yellow);
                                                GetCount++;
                                                errCount++;
                                            }
                                            else
                                            {
                                                ReadData.Enqueue(info);
                                                readCount++;
                                                GetCount++;
                                            }
                                        });
                    // Blocks until the cursor is exhausted, so without errors a single pass reads
                    // everything.
                    readTask.Wait();
                }
                catch
                {
                    // Logs the position that is being skipped, then waits a second before the
                    // query is retried.
                    Log.To("Error", "读取时跳过了一条数据：" + GetCount);
                    GetCount++;
                    Thread.Sleep(1 * 1000);
                }
            }
            // The uploads run on the thread pool, so they are waited for before the process may end.
            while (insertedCount < readCount) Thread.Sleep(100);
            var msgs = "完成，共" + GetCount + "条记录！";
            Log.To("Info", msgs);

            return "";
        }

        /// <summary>
        /// The reader and the upload loop share this queue, and nothing limits how large it can
        /// grow.
        /// </summary>
        private volatile System.Collections.Concurrent.ConcurrentQueue<ResumeModel> ReadData = new System.Collections.Concurrent.ConcurrentQueue<ResumeModel>();
    }
}
