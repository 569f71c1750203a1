/*
 * Keeps one IMongoDatabase in static fields and returns it while the requested connection string
 * and database name match the last call. Otherwise it builds a new MongoClient. Empty arguments
 * fall back to the MongodbPath and MongoDBName app settings.
 */
namespace CVJianLi.Utils
{
    using MongoDB.Driver;
    using System.Configuration;

    public class MongoDBHelper
    {
        /// <summary>
        /// 数据库连接初始化
        /// </summary>
        private static IMongoDatabase _database;
        private static string _dbPath;

        public static IMongoDatabase GetMongoDB(string mongodbPath="", string mongodbName="")
        {
            mongodbPath = string.IsNullOrEmpty(mongodbPath) ? ConfigurationManager.AppSettings["MongodbPath"] : mongodbPath;
            mongodbName = string.IsNullOrEmpty(mongodbName) ? ConfigurationManager.AppSettings["MongoDBName"] : mongodbName;
            // A change of either the path or the database name forces a rebuild.
            if (_database == null || _dbPath != mongodbPath || _database.DatabaseNamespace.DatabaseName != mongodbName)
            {
                var client=new MongoClient(mongodbPath);
                if (client != null)

                    _database = client.GetDatabase(mongodbName);
                _dbPath = mongodbPath;
            }

            return _database;
        }
    }
}
