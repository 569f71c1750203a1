using System;
using System.Collections.Generic;
using System.Linq;
using DbEnt;
using MyCmn;
using MyOql;
using MySqlConnector;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// MyOql on MariaDB: the table rules of 002 as a caller uses them.
    /// </summary>
    public class DbTests
    {
        public DbTests() { Hosts.FreePort(); }

        internal static void Sql(string sql, params object[] args)
        {
            using (var conn = new MySqlConnection(dbo.GetDbConnString("dbo")))
            using (var cmd = conn.CreateCommand())
            {
                conn.Open();
                cmd.CommandText = sql;
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@a" + i, args[i]);
                cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void UserFindById()
        {
            Sql("DELETE FROM P_User");
            Sql("INSERT INTO P_User (Id, LoginName, Name, Logo, Sex, ValidateStatus, WorkType, MaritalStatus, CorpID, IsCorpAdmin, Mobile) VALUES (5, 'zs', '张三', 0, 1, 1, 0, 0, 2, 0, '13800000000')");
            var user = dbr.User.FindById(5);
            Assert.Equal("张三", user.Name);
            Assert.Null(dbr.User.FindById(6));
            Assert.Equal(1, dbr.User.DeleteById(5));
        }
    }
}
