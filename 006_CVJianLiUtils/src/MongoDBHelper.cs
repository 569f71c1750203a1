namespace CVJianLi.Utils
{
    using MongoDB.Driver;
    using System.Configuration;

    public class MongoDBHelper
    {
        /// <summary>
        /// 数据库连接初始化
        /// </summary>
        private static IMongoDatabase _dbName;
        private static string _dbPath;

        public static IMongoDatabase GetMongoDB(string mongodbPath="", string mongodbName="")
        {
            mongodbPath = string.IsNullOrEmpty(mongodbPath) ? ConfigurationManager.AppSettings["MongodbPath"] : mongodbPath;
            mongodbName = string.IsNullOrEmpty(mongodbName) ? ConfigurationManager.AppSettings["MongoDBName"] : mongodbName;
            if (_dbName == null || _dbPath != mongodbPath || _dbName.DatabaseNamespace.DatabaseName != mongodbName)
            {
                var connection=new MongoClient(mongodbPath);
                if (connection != null)

                    _dbName = connection.GetDatabase(mongodbName);
                _dbPath = mongodbPath;
            }

            return _dbName;
        }
    }
}
