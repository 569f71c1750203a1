/*
 * Builds one Mongo database handle per configured connection string whose provider name passes the
 * Is("mongo") check, caches them by connection name, and uses the "Mongo" config section to map
 * each collection key to one of those databases. Get picks the key from an explicit name or from
 * the last dot-separated part of the type's full name, looks up its database name, and takes the
 * collection from the cached handle. The DbEnt helpers block on driver tasks to insert, count and
 * list, and a JSON converter writes ObjectId values as strings.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using MyCmn;
using MyOql;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MimeVio.Model;
using MimeVio.Model.MongoModel;
using System.Linq;

/// <summary>
/// Mongo
/// </summary>
public static class mor
{

    private static DbEnt.MongoConfigSect Sect;
    private static Dictionary<string, IMongoDatabase> dbs = new Dictionary<string, IMongoDatabase>();

    /// <summary>
    /// Runs once, before any member of mor is used. Dictionary.Add throws on a duplicate connection
    /// name, and that surfaces as a type initialization failure on every later access.
    /// </summary>
    static mor()
    {
        dbs = new Dictionary<string, IMongoDatabase>();
        var en = ConfigurationManager.ConnectionStrings.GetEnumerator();
        while (en.MoveNext())
        {
            var cur = en.Current as ConnectionStringSettings;
            if (!cur.ProviderName.Is("mongo")) continue;
            dbs.Add(cur.Name, GetMongoDb(cur.ConnectionString));
        }
        Sect = (DbEnt.MongoConfigSect)ConfigurationManager.GetSection("Mongo");
    }
    private static string GetDbName(string ConnectionString)
    {
        var s = ConnectionString.Slice("mongodb://".Length);
        var mc = Regex.Match(s, @"\/\b\w*\b", RegexOptions.Compiled);
        if (mc.Success)
        {
            return mc.Value.Slice(1);
        }
        return null;
    }
    public static IMongoDatabase GetMongoDb(string ConnectionString)
    {
        var mongoUrl = new MongoUrl(ConnectionString);
        var settings = MongoClientSettings.FromUrl(mongoUrl);
        // Unacknowledged writes are upgraded so that the blocking Insert helpers see server-side
        // errors.
        if (!settings.WriteConcern.IsAcknowledged)
        {
            settings.WriteConcern = WriteConcern.Acknowledged;
        }
        // These fixed limits override any values given in the URL: 5 seconds to select a server,
        // up to 10000 pooled connections, and a lifetime of 3 days per connection.
        settings.ServerSelectionTimeout = TimeSpan.FromMilliseconds(5000);
        settings.MaxConnectionPoolSize = 10000;
        settings.MaxConnectionLifeTime = TimeSpan.FromDays(3);
        // Each connection string gets its own client and pool.
        var mongoClient = new MongoClient(settings);
        return mongoClient.GetDatabase(GetDbName(ConnectionString));
    }

    public class NetDiskEntity : RowData
    {

    }
    public class ResumeDictModel : RowData
    {

    }

    /// <summary>
    /// For TestModel the key is "TestModel". For DbEnt.MongoModel.WebFileInfo it is "WebFileInfo".
    /// The key is both the config entry and the collection name.
    /// </summary>
    private static IMongoCollection<T> GetCollection<T>(string Name = null)
    {
        var key = !string.IsNullOrEmpty(Name) ? Name : typeof(T).FullName.MySplit('.').Last();
        var dbName = Sect.Entitys.GetConfig(key).db;
        // The dbs indexer throws KeyNotFoundException when the configured db is not the name of a
        // loaded mongo connection string.
        return dbs[dbName].GetCollection<T>(key);
    }
    /// <summary>
    /// An empty name behaves like null, so the key falls back to the type name.
    /// </summary>
    public static IMongoCollection<T> Get<T>(string name = null)
    {
        if (!String.IsNullOrEmpty(name))
        {
            return GetCollection<T>(name);
        }
        else
        {
            return GetCollection<T>();
        }
    }

    /// <summary>
    /// 数据表-网盘
    /// </summary>
    public static IMongoCollection<NetDiskEntity> NetDisk { get { return Get<NetDiskEntity>("NetDisk"); } }

    /// <summary>
    /// 数据表-raise-hr邮箱
    /// </summary>
    public static IMongoCollection<DbEnt.MongoModel.HrEmail> HrEmail { get { return Get<DbEnt.MongoModel.HrEmail>("HrEmail"); } }

    /// <summary>
    /// The key comes from the type name, so this resolves to the "TestModel" entry.
    /// </summary>
    public static IMongoCollection<TestModel> testModels { get { return Get<TestModel>(); } }

    public static IMongoCollection<DbEnt.MongoModel.WebRootDirectory> WebRootDirectory { get { return Get<DbEnt.MongoModel.WebRootDirectory>(); } }
    public static IMongoCollection<DbEnt.MongoModel.WebFileInfo> WebFileInfo { get { return Get<DbEnt.MongoModel.WebFileInfo>(); } }

    /// <summary>
    /// 数据表
    /// </summary>
    public static IMongoCollection<UploadFileCheckCodeRelation> UploadFileCheckCodeRelation { get { return Get<UploadFileCheckCodeRelation>("UpLoadFileAndJianLiCodeCollection"); } }
    /// <summary>
    /// 数据表
    /// </summary>
    public static IMongoCollection<ResumeDictModel> ResumeDict { get { return Get<ResumeDictModel>("resume"); } }
    /// <summary>
    /// 数据表
    /// </summary>
    public static IMongoCollection<DbEnt.ResumeModel> Resume { get { return Get<DbEnt.ResumeModel>("resume"); } }
    /// <summary>
    /// 数据表
    /// </summary>
    public static IMongoCollection<DbEnt.MongoModel.CVModel.JobSeekerInfoExtend> JobSeekerInfoExtend { get { return Get<DbEnt.MongoModel.CVModel.JobSeekerInfoExtend>("jianli"); } }
    /// <summary>
    /// 数据表
    /// </summary>
    public static IMongoCollection<object> People { get { return Get<object>("people"); } }
    /// <summary>
    /// 简历信息
    /// </summary>
    public static IMongoCollection<HRAndJianLi> HRAndJianLis { get { return Get<HRAndJianLi>("HRAndJianLiCollection"); } }

}


/// <summary>
/// Stored through mor.testModels under the collection key "TestModel".
/// </summary>
public class TestModel
{
    public int id;
    public List<string> names;
}

namespace DbEnt
{

    public static class mor_Helper
    {
        /// <summary>
        /// A null document is silently skipped. Otherwise the call blocks until the insert
        /// completes.
        /// </summary>
        public static void Insert<T>(this MongoDB.Driver.IMongoCollection<T> collection, T t)
        {
            if (t != null)
            {
                collection.InsertOneAsync(t).SyncTaskResult();
            }
        }
        /// <summary>
        /// A null or empty sequence is skipped, so no insert is sent.
        /// </summary>
        public static void InsertMany<T>(this MongoDB.Driver.IMongoCollection<T> collection, IEnumerable<T> ts)
        {
            if (ts != null && ts.Any())
            {
                collection.InsertManyAsync(ts).SyncTaskResult();
            }
        }

        /// <summary>
        /// GetAwaiter().GetResult() rethrows the task's own exception instead of wrapping it in an
        /// AggregateException.
        /// </summary>
        public static T GetSyncTaskResult<T>(this System.Threading.Tasks.Task<T> task)
        {
            return task.GetAwaiter().GetResult();
        }
        public static void SyncTaskResult(this System.Threading.Tasks.Task t)
        {
            t.GetAwaiter().GetResult();
        }

        /// <summary>
        /// An empty BsonDocument filter matches every document, so the count covers the whole
        /// collection.
        /// </summary>
        public static async Task<long> CountAsync<T>(this IMongoCollection<T> collection)
        {
            return await collection.CountAsync(new BsonDocument());

        }
        public static async Task<long> CountAsync<T>(this IMongoCollection<T> collection, FilterDefinition<T> filter, CountOptions options = null)
        {
            return await collection.CountAsync(filter, options);
        }

        /// <summary>
        /// 获取列表,未执行的CURD的操作将结果返回。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static List<T> ToListInline<T>(this IAsyncCursorSource<T> source)
        {
            // Reads the cursor to the end and blocks until every document is in memory.
            return source.ToListAsync().GetSyncTaskResult();
        }
    }
    /// <summary>
    /// Lets Json.NET output Mongo ids as plain strings.
    /// </summary>
    public class ObjectIdConverter : Newtonsoft.Json.JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // The match is made on the full type name string and not on the type itself.
            if (objectType.FullName == "MongoDB.Bson.ObjectId")
                return true;
            else
                return false;
        }
        public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
        {
            return default(MongoDB.Bson.ObjectId);
        }
        /// <summary>
        /// Because CanRead is false, the serializer does not route reads here.
        /// </summary>
        public override bool CanRead { get => false; }

        public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
        {
            var objectId = (MongoDB.Bson.ObjectId)value;
            // An empty ObjectId is written as "" rather than as its all-zero hex form. Any other
            // id is written as its 24-character hex string.
            if (objectId == default(MongoDB.Bson.ObjectId))
            {
                writer.WriteValue("");
            }
            else
            {
                writer.WriteValue(objectId.ToString());
            }
        }
    }
}
