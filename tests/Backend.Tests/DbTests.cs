/*
 * Exercises the database's table rules against a live MariaDB database, reaching rows both through
 * the rule methods under test and through raw SQL. Each test first empties the tables it touches
 * with Sql, seeds rows with Insert, and then checks the rule's lookups, foreign-key navigation,
 * caches or stored procedures against those seeded values. Insert reads column metadata from the
 * rule, so a seed row names only the columns a test cares about. Call lets one test loop over many
 * rules by invoking their methods through reflection. The tests share one database, so they rely
 * on the assembly-wide setting in Hosts that runs tests one at a time.
 */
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
        /// <summary>
        /// Touching Hosts runs its static constructor, which puts the application configuration
        /// back after System.Web has replaced it, so the connection string lookups below read the
        /// app config.
        /// </summary>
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

        /// <summary>
        /// Inserts one row into the rule's table: the given values, and a plain value for every other NOT NULL column.
        /// </summary>
        internal static void Insert(RuleBase rule, object values)
        {
            // Property names of the anonymous object become column names: for example, new { Id =
            // 1, Name = "n1" } gives Id→1 and Name→"n1".
            var given = values.GetType().GetProperties().ToDictionary(o => o.Name, o => o.GetValue(values));
            // The column list comes from the rule, so a given property with no matching column is
            // dropped, and a nullable column that isn't given is left to the database.
            var cols = rule.GetColumns().Where(o => given.ContainsKey(o.Name) || !o.Nullable).ToList();
            // Filler by type for the unnamed NOT NULL columns: numbers and booleans get 0,
            // date-times get a fixed date, and anything else gets an empty string.
            var args = cols.Select(o => given.ContainsKey(o.Name) ? given[o.Name]
                : o.DbType.DbTypeIsNumber() || o.DbType == System.Data.DbType.Boolean ? (object)0
                : o.DbType.DbTypeIsDateTime() ? (object)new DateTime(2019, 10, 12) : "").ToArray();
            // Placeholders are numbered by column position, which matches the @a names Sql binds
            // from args, because args was built from the same cols list in the same order.
            Sql("INSERT INTO `" + rule.GetDbName() + "` (" + string.Join(",", cols.Select(o => "`" + o.DbName + "`")) + ") VALUES ("
                + string.Join(",", cols.Select((o, n) => "@a" + n)) + ")", args);
        }

        /// <summary>
        /// GetMethod matches parameter types exactly against the runtime types of args, so the
        /// boxed int 1 selects an overload taking Int32, with no numeric widening. The result comes
        /// back boxed, or null for a void method.
        /// </summary>
        static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, args.Select(o => o.GetType()).ToArray()).Invoke(target, args);
        }

        /// <summary>
        /// Applies one contract across many rules: seed id 1, find it, miss ids 2 and 0, get 0 from
        /// deleting a miss, and get 1 from deleting the hit.
        /// </summary>
        [Fact]
        public void EveryTableRuleFindsAndDeletesById()
        {
            // Rules kept per corp (config Type "Corp") need a signed-in corp: SessionTests runs one.
            var rules = new dbr().GetMyOqlEntitys().Values.Where(o => o is ITableRule && o.GetType().GetMethod("FindById") != null && o.GetConfig().Type != "Corp").ToList();
            // The lower bound guards the filter: if the reflection or config checks stopped
            // matching, the loop would pass over few or no rules and still succeed.
            Assert.True(rules.Count >= 30, rules.Count.ToString());
            foreach (var rule in rules)
            {
                // Each rule's table is emptied first, so the inserted row is the only one and ids
                // 2 and 0 are sure misses.
                Sql("DELETE FROM `" + rule.GetDbName() + "`");
                // ReferenceEquals sidesteps any == operator the column type may define.
                var hasName = !ReferenceEquals(rule.GetColumn("Name"), null);
                if (hasName) Insert(rule, new { Id = 1, Name = "n1" });
                else Insert(rule, new { Id = 1 });
                var name = rule.GetType().Name;

                var entity = Call(rule, "FindById", 1);
                Assert.True(entity != null, name);
                Assert.Equal(1, entity.GetType().GetProperty("Id").GetValue(entity));
                // Writing to a throwaway stream checks only that DataContractJsonSerializer can
                // handle the entity type; the call throws if it can't.
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(entity.GetType()).WriteObject(new System.IO.MemoryStream(), entity);
                Assert.Null(Call(rule, "FindById", 2));
                Assert.Null(Call(rule, "FindById", 0));
                if (hasName && rule.GetType().GetMethod("FindNameById") != null)
                {
                    Assert.Equal("n1", Call(rule, "FindNameById", 1));
                    // A miss on the name lookup yields an empty string, unlike FindById, which
                    // yields null.
                    Assert.Equal("", Call(rule, "FindNameById", 2));
                }
                // DeleteById returns the number of rows removed: 0 for the absent ids, then 1 for
                // the seeded row, after which FindById no longer sees it.
                Assert.Equal(0, Call(rule, "DeleteById", 2));
                Assert.Equal(0, Call(rule, "DeleteById", 0));
                Assert.Equal(1, Call(rule, "DeleteById", 1));
                Assert.Null(Call(rule, "FindById", 1));
            }
        }

        /// <summary>
        /// Covers lookups by keys other than Id: login users by UserID and LoginName, users by
        /// LoginName, and images by a type plus a string user id.
        /// </summary>
        [Fact]
        public void KeyLookups()
        {
            Sql("DELETE FROM P_LoginUser");
            Insert(dbr.LoginUser, new { UserID = 3, LoginName = "admin" });
            Assert.Equal("admin", dbr.LoginUser.FindByUserID(3).LoginName);
            Assert.Equal("admin", dbr.LoginUser.FindLoginNameByUserID(3));
            Assert.Equal(3, dbr.LoginUser.FindByLoginName("admin").UserID);
            Assert.Null(dbr.LoginUser.FindByUserID(0));
            Assert.Equal(1, dbr.LoginUser.DeleteByLoginName("admin"));

            Sql("DELETE FROM P_User");
            Insert(dbr.User, new { Id = 5, LoginName = "zs", Name = "张三" });
            Assert.Equal(5, dbr.User.FindByLoginName("zs").Id);
            Assert.Equal("张三", dbr.User.FindNameByLoginName("zs"));
            Assert.Null(dbr.User.FindByLoginName("nobody"));

            Sql("DELETE FROM P_UserImg");
            // Type is stored as the enum's int value and UserID as the string "5", the same pair
            // that FindByUniqueKeys and DeleteByUniqueKeys take.
            Insert(dbr.UserImg, new { Id = 1, Type = (int)UserImgTypeEnum.Usual, UserID = "5" });
            Assert.Equal(1, dbr.UserImg.FindByUniqueKeys(UserImgTypeEnum.Usual, "5").Id);
            Assert.Null(dbr.UserImg.FindByUniqueKeys(UserImgTypeEnum.Usual, "6"));
            Assert.Equal(1, dbr.UserImg.DeleteByUniqueKeys(UserImgTypeEnum.Usual, "5"));

            // The table cleared here is P_AppLoginToken while the rule is dbr.SsoInfo; Insert
            // takes its table name from the rule.
            Sql("DELETE FROM P_AppLoginToken");
            Insert(dbr.SsoInfo, new { Id = 2, LoginName = "zs" });
            Assert.Equal("zs", dbr.SsoInfo.FindLoginNameById(2));
            Sql("DELETE FROM P_UserLoginTrack");
            Insert(dbr.UserLoginTrack, new { Id = 2, LoginName = "ls" });
            Assert.Equal("ls", dbr.UserLoginTrack.FindLoginNameById(2));
            Sql("DELETE FROM HR_EmailRecord");
            Insert(dbr.Hr.EmailRecord, new { Id = 2, FromName = "王五" });
            Assert.Equal("王五", dbr.Hr.EmailRecord.FindFromNameById(2));
        }

        /// <summary>
        /// Seeds parents and children, then walks foreign keys both ways: a parent lists its
        /// children, and a child fetches its parent or just the parent's name.
        /// </summary>
        [Fact]
        public void ForeignKeyNavigation()
        {
            // Both sides of each relation are cleared, so no rows left by an earlier test show up
            // among the children.
            foreach (var t in new[] { "P_User", "HR_NetDisk", "HR_ResumeRelation", "HR_Email", "HR_EmailRecord", "HR_NetAccount", "HR_NetAccountResume", "S_PowerAction", "S_PowerButton" })
                Sql("DELETE FROM `" + t + "`");
            Insert(dbr.User, new { Id = 5, Name = "张三" });
            Insert(dbr.User, new { Id = 6, Name = "李四" });
            Insert(dbr.Hr.NetDisk, new { Id = 1, Name = "a", CreateBy = 5 });
            Insert(dbr.Hr.NetDisk, new { Id = 2, Name = "b", CreateBy = 5 });
            Insert(dbr.Hr.NetDisk, new { Id = 3, Name = "c", CreateBy = 6 });
            Insert(dbr.Hr.ResumeRelation, new { Id = 1, Hrid = 6 });

            var zs = dbr.User.FindById(5);
            // User 5 created disks 1 and 2; the order of the children isn't relied on, hence the
            // OrderBy.
            Assert.Equal(new[] { "a", "b" }, zs.GetNetDisksByCreateBy().Select(o => o.Name).OrderBy(o => o));
            // The one resume relation points at user 6 through Hrid, so user 5 gets an empty list
            // and user 6 gets one item.
            Assert.Empty(zs.GetResumeRelationsByHrid());
            Assert.Single(dbr.User.FindById(6).GetResumeRelationsByHrid());
            Assert.Equal("李四", dbr.Hr.NetDisk.FindById(3).GetUserByCreateBy().Name);
            Assert.Equal("张三", dbr.Hr.NetDisk.FindById(1).GetUserNameByCreateBy());
            Assert.Equal("李四", dbr.Hr.ResumeRelation.FindById(1).GetUserNameByHrid());

            Insert(dbr.Hr.Email, new { Id = 1, Name = "inbox" });
            Insert(dbr.Hr.EmailRecord, new { Id = 7, EmailID = 1 });
            Insert(dbr.Hr.EmailRecord, new { Id = 8, EmailID = 1 });
            Assert.Equal(new[] { 7, 8 }, dbr.Hr.Email.FindById(1).GetEmailRecordsByEmailID().Select(o => o.Id).OrderBy(o => o));
            Assert.Equal("inbox", dbr.Hr.EmailRecord.FindById(7).GetEmailNameByEmailID());

            Insert(dbr.Hr.NetAccount, new { Id = 1, Name = "51job" });
            Insert(dbr.Hr.NetAccountResume, new { Id = 4, NetID = 1 });
            Assert.Equal(4, dbr.Hr.NetAccount.FindById(1).GetNetAccountResumesByNetID().Single().Id);
            Assert.Equal("51job", dbr.Hr.NetAccountResume.FindById(4).GetNetAccountNameByNetID());

            Insert(dbr.PowerAction, new { Id = 1 });
            Insert(dbr.PowerButton, new { Id = 1, ActionID = 1, Button = "Add" });
            // Button 2 refers to action 2, which has no row, so action 1's list holds button 1
            // only.
            Insert(dbr.PowerButton, new { Id = 2, ActionID = 2, Button = "Del" });
            Assert.Equal("Add", dbr.PowerAction.FindById(1).GetPowerButtonsByActionID().Single().Button);
        }

        /// <summary>
        /// Seeds a city tree: ids 1 and 3 are roots at level 1, Pid names the parent, and Wbs lists
        /// the ancestor ids wrapped in commas. For example, 8 sits under 5, 4 and 3, so its Wbs is
        /// ",3,4,5,".
        /// </summary>
        static void PutCities()
        {
            Sql("DELETE FROM S_City");
            Insert(dbr.City, new { Id = 1, Pid = 0, Wbs = "", Name = "北京", Level = 1 });
            Insert(dbr.City, new { Id = 3, Pid = 0, Wbs = "", Name = "河北", Level = 1 });
            Insert(dbr.City, new { Id = 4, Pid = 3, Wbs = ",3,", Name = "石家庄", Level = 2 });
            Insert(dbr.City, new { Id = 5, Pid = 4, Wbs = ",3,4,", Name = "长安区", Level = 3 });
            Insert(dbr.City, new { Id = 6, Pid = 3, Wbs = ",3,", Name = "保定", Level = 2 });
            Insert(dbr.City, new { Id = 7, Pid = 1, Wbs = ",1,", Name = "海淀", Level = 2 });
            Insert(dbr.City, new { Id = 8, Pid = 5, Wbs = ",3,4,5,", Name = "建北街道", Level = 4 });
            // Drops MemoryCache entries that carry the MyOql_ForceCache_ prefix once the rows have
            // changed, so city data cached by an earlier test isn't served instead of these rows.
            System.Runtime.Caching.MemoryCache.Default.Where(o => o.Key.StartsWith("MyOql_ForceCache_")).ToList()
                .ForEach(o => System.Runtime.Caching.MemoryCache.Default.Remove(o.Key));
        }

        [Fact]
        public void CityCache()
        {
            PutCities();
            // LoadAll runs after PutCities has cleared the cache entries, so it picks up the seven
            // seeded rows.
            MyCache.LoadAll();
            Assert.Equal(7, MyCache.GetCitys().Rows.Count);
            // The level filters count rows with Level at most 1, 2 and 3: ids 1 and 3 give 2,
            // adding 4, 6 and 7 gives 5, and adding 5 gives 6.
            Assert.Equal(new[] { 1, 3 }, MyCache.GetCitys(null, CityLevelEnum.Province).Rows.Select(o => o["Id"].AsInt()).OrderBy(o => o));
            Assert.Equal(5, MyCache.GetCitys(null, CityLevelEnum.City).Rows.Count);
            Assert.Equal(6, MyCache.GetCitys(null, CityLevelEnum.County).Rows.Count);
            // The unfiltered count is still 7 after the filtered calls, so filtering doesn't
            // shrink the cached set.
            Assert.Equal(7, MyCache.GetCitys().Rows.Count);

            var info = dbr.City.GetCityInfo(4);
            Assert.Equal("石家庄", info.Name);
            Assert.Equal(2, info.Level);
            // An unknown id yields an info object with Id 0 rather than null.
            Assert.Equal(0, dbr.City.GetCityInfo(99).Id);
            Assert.True(dbr.City.CityIsCapital(7));
            Assert.False(dbr.City.CityIsCapital(5));

            // Full info is resolved from the tree: for 5 (Wbs ",3,4,") the province is 3 and the
            // city is 4, for 8 all four levels fill in, and a root such as 1 is its own province.
            var full = dbr.City.GetCityFullInfo(4);
            Assert.Equal(3, full.ProvinceID);
            Assert.Equal("河北", full.ProvinceName);
            Assert.Equal("石家庄", full.CityName);
            var county = dbr.City.GetCityFullInfo(5);
            Assert.Equal(3, county.ProvinceID);
            Assert.Equal(4, county.CityID);
            Assert.Equal("长安区", county.CountyName);
            Assert.Equal("河北/石家庄", county.ProvinceName + "/" + county.CityName);
            var town = dbr.City.GetCityFullInfo(8);
            Assert.Equal("河北/石家庄/长安区/建北街道", town.ProvinceName + "/" + town.CityName + "/" + town.CountyName + "/" + town.TownName);
            Assert.Equal("北京", dbr.City.GetCityFullInfo(1).ProvinceName);

            // Cities 4 and 6 share parent 3 and count as the same area; 4 and 7 sit under
            // different roots.
            Assert.True(dbr.CityIsSameArea(4, 6));
            Assert.False(dbr.CityIsSameArea(4, 7));
            Assert.True(dbr.CityIsCapital(1));
            Assert.False(dbr.CityIsCapital(4));
        }

        [Fact]
        public void FindByMobile()
        {
            Sql("DELETE FROM P_User");
            // The result carries msg or value. Two status-0 rows on one number give the
            // multiple-match message, and one row gives that user. For 13900000003 the
            // MobileActive row is chosen over its status-0 duplicate.
            Insert(dbr.User, new { Id = 1, Name = "a", Mobile = "13900000001", ValidateStatus = 0 });
            Insert(dbr.User, new { Id = 2, Name = "b", Mobile = "13900000001", ValidateStatus = 0 });
            Insert(dbr.User, new { Id = 3, Name = "c", Mobile = "13900000002", ValidateStatus = 0 });
            Insert(dbr.User, new { Id = 4, Name = "d", Mobile = "13900000003", ValidateStatus = (int)ValidateStatusEnum.MobileActive });
            Insert(dbr.User, new { Id = 5, Name = "e", Mobile = "13900000003", ValidateStatus = 0 });

            Assert.Equal("找到多个手机号！", dbr.User.FindByMobile("13900000001").msg);
            Assert.Equal(3, dbr.User.FindByMobile("13900000002").value.Id);
            Assert.Equal(4, dbr.User.FindByMobile("13900000003").value.Id);
            Assert.Equal("找不到该手机号", dbr.User.FindByMobile("13900000009").msg);
            // An empty number returns null instead of a result object that carries a message.
            Assert.Null(dbr.User.FindByMobile(""));
        }

        [Fact]
        public void HrMd5Rules()
        {
            Sql("DELETE FROM HR_ResumeRelation");
            Insert(dbr.Hr.ResumeRelation, new { Id = 1, Hrid = 5 });
            Insert(dbr.Hr.ResumeRelation, new { Id = 2, Hrid = 6 });
            // ResumeRelationMd5(5) only reaches rows with Hrid 5: it can neither find nor delete
            // row 2, which has Hrid 6, and that row stays visible through the plain rule.
            var mine = dbr.Hr.ResumeRelationMd5(5);
            Assert.NotNull(mine.FindById(1));
            Assert.Null(mine.FindById(2));
            Assert.Equal(0, mine.DeleteById(2));
            Assert.NotNull(dbr.Hr.ResumeRelation.FindById(2));
            // A negative id, like an empty address below, is refused with GodError when the scoped
            // rule is built.
            Assert.Throws<GodError>(() => dbr.Hr.ResumeRelationMd5(-1));

            // The scoped email rule still reports HR_EmailRecord as its table name.
            Assert.Equal("HR_EmailRecord", dbr.Hr.EmailRecordMd5("a@b.c").GetDbName());
            Assert.Throws<GodError>(() => dbr.Hr.EmailRecordMd5(""));
            // The MD5 hex digest of "abc" starts with 9.
            Assert.Equal('9', HrGroupClass.GetMd5FirstChar("abc"));
        }

        [Fact]
        public void StoredProcedures()
        {
            Sql("DELETE FROM P_LoginUser");
            Sql("DELETE FROM P_User");
            Insert(dbr.User, new { Id = 5, Name = "张三", CorpID = 2 });
            Insert(dbr.User, new { Id = 6, Name = "李四", CorpID = 0 });
            Insert(dbr.LoginUser, new { UserID = 5, LoginName = "zs", Password = "pw", ErrorLoginTimes = 0 });
            Insert(dbr.LoginUser, new { UserID = 6, LoginName = "ls", Password = "pw", ErrorLoginTimes = 0 });

            Assert.Equal("张三", dbr.PLogin("zs", "pw").Name);
            Assert.Null(dbr.PLogin("nobody", "pw"));
            Assert.Null(dbr.PLogin("zs", "wrong"));
            // A wrong password raises ErrorLoginTimes to 1, and the next correct login resets it
            // to 0.
            Assert.Equal(1, dbr.LoginUser.FindByUserID(5).ErrorLoginTimes);
            Assert.Equal("张三", dbr.PLogin("zs", "pw").Name);
            Assert.Equal(0, dbr.LoginUser.FindByUserID(5).ErrorLoginTimes);
            // After five wrong attempts, even the correct password is refused for ls, until the
            // UPDATE below zeroes the counters.
            for (int i = 0; i < 5; i++) Assert.Null(dbr.PLogin("ls", "wrong"));
            Assert.Null(dbr.PLogin("ls", "pw"));

            // PCorpLogin accepts zs, whose CorpID is 2, and refuses ls, whose CorpID is 0, even
            // though PLogin accepts ls.
            Assert.Equal(5, dbr.PCorpLogin("zs", "pw").Id);
            Sql("UPDATE P_LoginUser SET ErrorLoginTimes = 0");
            Assert.Equal(6, dbr.PLogin("ls", "pw").Id);
            Assert.Null(dbr.PCorpLogin("ls", "pw"));
            Assert.Null(dbr.PUserLogin());

            Sql("DELETE FROM S_ResValue");
            Sql("DELETE FROM S_ResKey");
            // Key is quoted with backticks because KEY is a reserved word in MariaDB.
            Sql("INSERT INTO S_ResKey (Id, `Key`) VALUES (1, 'a'), (2, 'b')");
            Sql("INSERT INTO S_ResValue (Id, KeyID, Lang, Value) VALUES (1, 1, 2, 'A'), (2, 9, 2, 'orphan')");
            // The seeded rows include a value whose KeyID 9 has no key row. PClearRes returns 2 on
            // them and 0 when run again on what remains.
            Assert.Equal(2, dbr.PClearRes());
            Assert.Equal(0, dbr.PClearRes());

            Sql("DELETE FROM P_SystemRole");
            // P_SystemRole is emptied, so the first call for corp 7 returns 1, a repeat returns 0,
            // and the role it created is read back by CorpID.
            Assert.Equal(1, dbr.PInitCorpInfo(7));
            Assert.Equal(0, dbr.PInitCorpInfo(7));
            Assert.Equal("管理员", dboSelect.SelectWhere(dbr.SystemRole, o => o.CorpID == 7).ToEntity(o => o._).Name);

            // Dropping the table first makes the create return 1. A second call on the existing
            // table returns 0, and the raw insert checks that S_Log_7 has Id and Msg columns.
            Sql("DROP TABLE IF EXISTS S_Log_7");
            Assert.Equal(1, dbr.SCreateVarTable("S_Log", "Corp", "7"));
            Assert.Equal(0, dbr.SCreateVarTable("S_Log", "Corp", "7"));
            Sql("INSERT INTO S_Log_7 (Id, Msg) VALUES (1, 'x')");
        }
    }
}
