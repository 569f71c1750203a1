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

        public static IMongoDatabase GetMongoDB(string mongodbPath="", string mongodbName="")
        {
            if (_dbName == null)
            {
                var connection=new MongoClient(string.IsNullOrEmpty(mongodbPath)? ConfigurationManager.AppSettings["MongodbPath"]:mongodbPath);
                if (connection != null)

                    _dbName = connection.GetDatabase(string.IsNullOrEmpty(mongodbName)? ConfigurationManager.AppSettings["MongoDBName"]:mongodbName);
            }

            return _dbName;
        }
    }
}
