/*
 * Database kinds; the upper-case names alias the same two values.
 */
namespace MyOql
{
    /// <summary>
    /// 数据库类型
    /// </summary>
    public enum DatabaseEnum
    {
        SqlServer = 1,
        MySql = 2,
        MSSQLSERVER = SqlServer,
        MYSQL = MySql,
    }
}
