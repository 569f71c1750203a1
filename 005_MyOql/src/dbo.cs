using System.Configuration;

namespace MyOql
{
    public static partial class dbo
    {
        /// <summary>
        /// 连接串配置节 connectionStrings 中名为 Name 的连接串
        /// </summary>
        public static string GetDbConnString(string Name)
        {
            var conn = ConfigurationManager.ConnectionStrings[Name];
            return conn == null ? null : conn.ConnectionString;
        }
    }
}
