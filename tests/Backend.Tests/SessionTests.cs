/*
 * Runs data-layer and session code under hand-built HttpContexts whose session holds an Envoy.
 * Request builds such a context. With makes it HttpContext.Current for one call and puts the
 * previous context back even when an assertion fails, so every read of me, dbr.CurrentCorpId or a
 * My_ table sees that request's user. The tests cover the session user and the corp scope, the row
 * view powers applied only while dbo.Event is set, and SQL helper columns. They also cover trees
 * built from result sets, and the corp-system and similarity functions. Each test deletes and
 * inserts its own rows first.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using DbEnt;
using MyCmn;
using MyOql;
using Xunit;


namespace Backend.Tests
{
    /// <summary>
    /// The session user on an ASP.NET HttpContext with a session, as the web application hands it in, and the row
    /// powers that MyOqlEvent applies once that application registers it as dbo.Event.
    /// </summary>
    public class SessionTests
    {
        /// <summary>
        /// Runs before each test, as xUnit creates a new instance per test.
        /// </summary>
        public SessionTests() { Hosts.FreePort(); }

        /// <summary>
        /// A request with a session holding the Envoy, as the web application sets it up after login.
        /// </summary>
        static HttpContext Request(Envoy envoy)
        {
            // The session is new, in-process, cookie-based, not read-only and has a 20-minute
            // timeout. Attaching it makes context.Session usable; a null envoy leaves it empty,
            // which models an anonymous visitor.
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1:8080/hr/", ""), new HttpResponse(new StringWriter()));
            var session = new HttpSessionStateContainer("s1", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
                HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            if (envoy != null) context.Session["Envoy"] = envoy;
            return context;
        }

        /// <summary>
        /// Every caller returns 0 because the helper takes a Func and needs a value to return.
        /// </summary>
        static T With<T>(HttpContext context, Func<T> func)
        {
            var old = HttpContext.Current;
            HttpContext.Current = context;
            try { return func(); }
            finally { HttpContext.Current = old; }
        }

        [Fact]
        public void TheSessionUserAndTheCorpScope()
        {
            DbTests.Sql("DELETE FROM P_SystemRole");
            DbTests.Insert(dbr.SystemRole, new { Id = 1, Name = "mine", CorpID = 2 });
            DbTests.Insert(dbr.SystemRole, new { Id = 2, Name = "theirs", CorpID = 3 });
            var envoy = new Envoy { UserID = 5, CorpID = 2, LoginName = "zs", Name = "张三", LoginType = LoginTypeEnum.Corp, IsCorpAdmin = true };
            var ctx = Request(envoy);
            With(ctx, () =>
            {
                Assert.Equal(5, me.UserID);
                Assert.Equal(2, me.CorpID);
                Assert.Equal("zs", me.LoginName);
                Assert.True(me.IsLogin());
                Assert.True(me.IsCorpAdmin());
                Assert.Equal("2", dbr.CurrentCorpId);
                // My_SystemRole limits rows to the current corp 2, so role 2, which belongs to
                // corp 3, is not found.
                Assert.Equal("mine", dbr.My_SystemRole.FindNameById(1));
                Assert.Null(dbr.My_SystemRole.FindById(2));
                // CorpID in the request's Items overrides the session corp for this request, which
                // makes role 2 visible.
                ctx.Items["CorpID"] = 3;
                Assert.Equal("theirs", dbr.My_SystemRole.FindNameById(2));
                return 0;
            });

            // a login sets the user; the session keeps it for the later calls, and keeps it across a
            // round trip through out-of-process session state
            DbTests.Sql("DELETE FROM P_Corporation");
            DbTests.Insert(dbr.Corporation, new { Id = 2, Name = "甲公司" });
            With(Request(null), () =>
            {
                me.SetEnvoy(new Envoy { UserID = 7, CorpID = 2, LoginType = LoginTypeEnum.Corp });
                Assert.Equal(7, me.UserID);
                var stream = new MemoryStream();
                // Serializing with BinaryFormatter copies the Envoy out of the session. After
                // deserialization the corp name is still available through GetCorpEntityInfo, and
                // it matches the corporation row inserted just above.
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, me.GetEnvoy());
                stream.Position = 0;
                var back = (Envoy)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(stream);
                Assert.Equal("甲公司", back.GetCorpEntityInfo().Name);
                return 0;
            });

            var anonymous = Request(null);
            With(anonymous, () =>
            {
                Assert.False(me.IsLogin());
                // Reading the corp id with nobody logged in throws GodError and leaves status 290
                // on the response.
                Assert.Throws<GodError>(() => dbr.CurrentCorpId);
                Assert.Equal(290, anonymous.Response.StatusCode);
                // Within the NoSso scope UserID reads 0; disposing the scope removes it again, as
                // the check after the using shows.
                using (new MyRunTimeScope(MyRuntimeEnum.NoSso))
                {
                    Assert.True(AppRuntime.ContainsMyRuntimeScope(MyRuntimeEnum.NoSso));
                    Assert.Equal(0, me.UserID);
                }
                Assert.False(AppRuntime.ContainsMyRuntimeScope(MyRuntimeEnum.NoSso));
                return 0;
            });

            // The ticket text is login type, user id and remember flag as 0 or 1: Corp, 5 and true
            // give "2,5,1". The client type is not part of the text.
            Assert.Equal("2,5,1", new UserDataTicket(LoginTypeEnum.Corp, LoginClientType.Web, 5, true).ToString());
            var ticket = new UserDataTicket("1,5,0");
            Assert.Equal(5, ticket.UserID);
            Assert.False(ticket.Remember);
            // Text with only two parts gives UserID 0 instead of throwing.
            Assert.Equal(0, new UserDataTicket("1,5").UserID);
            // The converter splits "C12" into the Corp system and id 12, and converts the user
            // back to the same text.
            var user = (SystemUser)System.ComponentModel.TypeDescriptor.GetConverter(typeof(SystemUser)).ConvertFrom("C12");
            Assert.Equal(LoginTypeEnum.Corp, user.System);
            Assert.Equal(12, user.Id);
            Assert.Equal("C12", System.ComponentModel.TypeDescriptor.GetConverter(typeof(SystemUser)).ConvertTo(user, typeof(string)));
        }

        [Fact]
        public void RowPowersCorpConnectionsAndTheSqlLog()
        {
            DbTests.Sql("DELETE FROM S_SysAnnex");
            foreach (var id in new[] { 1, 2, 3 }) DbTests.Insert(dbr.SysAnnex, new { Id = id, Name = "f" + id });
            DbTests.Sql("DELETE FROM S_Job");
            DbTests.Insert(dbr.PlatForm.Job, new { Id = 1, Name = "工程师" });
            var power = new PowerJson();
            // The first user may view only rows 1 and 3 of S_SysAnnex; the second user has view
            // rows for S_Annex only.
            power.Row.View["S_SysAnnex"] = new MyBigInt(1, 3);
            var withPower = Request(new Envoy { UserID = 5, CorpID = 200001, LoginName = "zs", LoginType = LoginTypeEnum.Corp, Power = power });
            var other = new PowerJson();
            other.Row.View["S_Annex"] = new MyBigInt(1);
            var withoutPower = Request(new Envoy { UserID = 6, CorpID = 100001, LoginName = "ls", LoginType = LoginTypeEnum.Corp, Power = other });
            // Removes the earlier SQL log so the assertions at the end see only statements from
            // this test.
            if (File.Exists("Log/MyOql.log")) File.Delete("Log/MyOql.log");

            // Row powers apply only while dbo.Event is MyOqlEvent; resetting it to null in finally
            // keeps them away from other tests.
            dbo.Event = MyOqlEvent.GetInstance();
            try
            {
                With(withPower, () =>
                {
                    Assert.Equal("f1", dbr.SysAnnex.FindNameById(1));
                    // Row 2 is outside the view power, so it is filtered from the single lookup
                    // and from both list queries.
                    Assert.Null(dbr.SysAnnex.FindById(2));
                    Assert.Equal(new[] { 1, 3 }, dboSelect.Select(dbr.SysAnnex).ToEntityList(o => o._).Select(o => o.Id));
                    Assert.Equal(new[] { 1, 3 }, dboSelect.SelectWhere(dbr.SysAnnex, o => o.Id > 0 & o.Name != "x").ToEntityList(o => o._).Select(o => o.Id));
                    // S_Job has a View entry in neither power set; the first user still reads the
                    // row while the second user's lookup throws.
                    Assert.Equal("工程师", dbr.PlatForm.Job.FindNameById(1));
                    // Deleting the absent id 9 returns 0, and the statement is still written to
                    // the SQL log.
                    Assert.Equal(1, dbr.Annex.DeleteById(9) + 1);
                    return 0;
                });
                With(withoutPower, () =>
                {
                    Assert.Null(dbr.SysAnnex.FindById(1));
                    Assert.Empty(dboSelect.Select(dbr.SysAnnex).ToEntityList(o => o._));
                    Assert.Empty(dboSelect.SelectWhere(dbr.SysAnnex, o => o.Id > 0 & o.Name != "x").ToEntityList(o => o._));
                    Assert.ThrowsAny<Exception>(() => dbr.PlatForm.Job.FindById(1));
                    return 0;
                });
            }
            finally { dbo.Event = null; }
            // With the event removed, row 2 is readable again.
            Assert.Equal("f2", dbr.SysAnnex.FindNameById(2));
            // The log holds the DELETE with its parameter but no SELECT, so reads made during the
            // test are not logged.
            Assert.Contains("DELETE FROM `S_Annex` WHERE `Id` = @p0 ; @p0=9", File.ReadAllText("Log/MyOql.log"));
            Assert.DoesNotContain("SELECT", File.ReadAllText("Log/MyOql.log"));
        }

        [Fact]
        public void SqlHelpersInsideQueries()
        {
            DbTests.Sql("DELETE FROM S_City");
            DbTests.Insert(dbr.City, new { Id = 3, Pid = 0, Wbs = "", Name = "河北", Level = 1 });
            DbTests.Insert(dbr.City, new { Id = 4, Pid = 3, Wbs = ",3,", Name = "石家庄", Level = 2 });
            DbTests.Insert(dbr.City, new { Id = 5, Pid = 4, Wbs = ",3,4,", Name = "长安区", Level = 3 });
            // JoinStr folds every Name into one comma-joined cell; the order is not fixed, so the
            // parts are sorted before the comparison.
            var names = dboSelect.Select(dbr.City, o => o.Name.JoinStr()).ToMyOqlSet().Rows.Single()["Name"].AsString();
            Assert.Equal(new[] { "河北", "石家庄", "长安区" }, names.Split(',').OrderBy(o => o));
            // For row 5, whose Wbs is ",3,4,", item 3 comes out as "4".
            Assert.Equal("4", dboSelect.Select(dbr.City, o => o.Wbs.GetSplitItem(3)).Where(o => o.Id == 5).ToMyOqlSet().Rows.Single()["Wbs"].AsString());
            // Equal floats give 1, so all three rows pass; 1.5 against 1.5001 gives no rows.
            Assert.Equal(3, dboSelect.SelectWhere(dbr.City, o => new ConstColumn(1.5f).DbEqualFloat(1.5f) == 1).ToEntityList(o => o._).Count);
            Assert.Empty(dboSelect.SelectWhere(dbr.City, o => new ConstColumn(1.5f).DbEqualFloat(1.5001f) == 1).ToEntityList(o => o._));

            DbTests.Sql("DELETE FROM S_Annex");
            DbTests.Sql("DELETE FROM P_User");
            DbTests.Insert(dbr.User, new { Id = 5, Name = "a", CorpID = 2 });
            DbTests.Insert(dbr.User, new { Id = 6, Name = "b", CorpID = 3 });
            DbTests.Insert(dbr.Annex, new { Id = 1, Ext = "jpg", CreateBy = 5, CreateAt = new DateTime(2019, 10, 12, 8, 0, 0) });
            DbTests.Insert(dbr.Annex, new { Id = 2, Ext = "doc", CreateBy = 5, CreateAt = new DateTime(2019, 10, 13, 8, 0, 0) });
            DbTests.Insert(dbr.Annex, new { Id = 3, Ext = "png", CreateBy = 6, CreateAt = new DateTime(2019, 10, 12, 9, 0, 0) });
            // The time of day is ignored: rows 1 and 3 fall on the same calendar day as the given
            // time, while row 2 falls on the next day.
            Assert.Equal(new[] { 1, 3 }, dboSelect.SelectWhere(dbr.Annex, o => o.CreateAt.IsSameDay(new DateTime(2019, 10, 12, 23, 0, 0))).ToEntityList(o => o._).Select(o => o.Id));

            // The filter is built from the current user on each call, so it has to run inside
            // With.
            Func<AnnexTypeEnum, int[]> annexes = type => dboSelect.Select(dbr.Annex).Where(o => type.GetAnnexTypeWhere()).ToEntityList(o => o._).Select(o => o.Id).ToArray();
            With(Request(new Envoy { UserID = 5, CorpID = 2, LoginType = LoginTypeEnum.Corp }), () =>
            {
                // Img matches the jpg and png rows of both users. MyCorpImg drops row 3, whose
                // creator 6 is in corp 3. Self gives the two rows created by user 5.
                Assert.Equal(new[] { 1, 3 }, annexes(AnnexTypeEnum.Img));
                Assert.Equal(new[] { 1 }, annexes(AnnexTypeEnum.MyCorpImg));
                Assert.Equal(new[] { 1, 2 }, annexes(AnnexTypeEnum.Self));
                return 0;
            });
            With(Request(null), () =>
            {
                // With nobody logged in, MyImg matches no rows.
                Assert.Empty(annexes(AnnexTypeEnum.MyImg));
                return 0;
            });
        }

        [Fact]
        public void TreesFromAndToResultSets()
        {
            DbTests.Sql("DELETE FROM S_City");
            DbTests.Insert(dbr.City, new { Id = 3, Pid = 0, Wbs = "", Name = "河北", Level = 1 });
            DbTests.Insert(dbr.City, new { Id = 4, Pid = 3, Wbs = ",3,", Name = "石家庄", Level = 2 });
            DbTests.Insert(dbr.City, new { Id = 6, Pid = 3, Wbs = ",3,", Name = "保定", Level = 2 });
            DbTests.Insert(dbr.City, new { Id = 5, Pid = 4, Wbs = ",3,4,", Name = "长安区", Level = 3 });
            var set = dboSelect.Select(dbr.City).ToMyOqlSet();
            // Rows are linked by Id and Pid; Pid 0 has no matching row, so that row hangs under
            // the returned root. Children keep the order 4 before 6.
            var tree = set.ToCommonTree("Id", "Pid");
            var hebei = tree.Children.Single();
            Assert.Equal("河北", hebei["Name"]);
            Assert.Equal(new[] { "石家庄", "保定" }, hebei.Children.Select(o => o["Name"]));
            Assert.Equal("长安区", hebei.Children[0].Children.Single()["Name"]);

            // Flattening is depth-first, so each node's children follow it before its next
            // sibling: 长安区 comes right after 石家庄 and before 保定.
            var flat = hebei.ToMyOqlSetTree(dbr.City, o => o.Children);
            Assert.Equal(new[] { "河北", "石家庄", "长安区", "保定" }, flat.Rows.Select(o => o["Name"]));
            Assert.Equal("Name", flat.Columns.First(o => o.Name == "Name").DbName);
        }

        [Fact]
        public void CorpSystemsAndTheDboFunctions()
        {
            DbTests.Sql("DELETE FROM P_SystemRole");
            DbTests.Sql("DELETE FROM S_Menu");
            DbTests.Insert(dbr.Menu, new { Id = 10, Pid = 0, Name = "招聘", Group = "Hr", Wbs = "" });
            DbTests.Insert(dbr.Menu, new { Id = 11, Pid = 0, Name = "进销存", Group = "Erp", Wbs = "" });
            DbTests.Insert(dbr.Menu, new { Id = 12, Pid = 10, Name = "简历", Group = "Hr", Wbs = ",10," });
            DbTests.Insert(dbr.SystemRole, new { Id = 1, Name = "hr", CorpID = 2, System = (int)SystemEnum.Hr });
            DbTests.Insert(dbr.SystemRole, new { Id = 2, Name = "hr2", CorpID = 2, System = (int)SystemEnum.Hr });
            DbTests.Insert(dbr.SystemRole, new { Id = 3, Name = "erp", CorpID = 3, System = (int)SystemEnum.Erp });
            // The two Hr roles of corp 2 give a single Hr row whose Id is the root Hr menu 10.
            // Corp 4 has no roles and gets no rows.
            var systems = dboSelect.Select(dbr.CorpSystems(2)).ToEntityList(o => o._);
            Assert.Equal("Hr", systems.Single().System);
            Assert.Equal(10, systems.Single().Id);
            Assert.Empty(dboSelect.Select(dbr.CorpSystems(4)).ToEntityList(o => o._));

            DbTests.Sql("DELETE FROM S_City");
            DbTests.Insert(dbr.City, new { Id = 5, Pid = 4, Wbs = ",3,4,", Name = "长安区", Level = 3 });
            DbTests.Insert(dbr.City, new { Id = 6, Pid = 3, Wbs = ",3,", Name = "长安县", Level = 3 });
            // ",3,4," against ",3,4,9," shares the leading ids 3 and 4, which gives 2.
            var row = dboSelect.Select(dbr.City, o => o.Wbs.FWbsSimilar(",3,4,9,")).Where(o => o.Id == 5).ToMyOqlSet().Rows.Single();
            Assert.Equal(2, row["Wbs"].AsInt());
            // Compared with itself, row 5 scores 2 and passes "> 1", while row 6 with only ",3,"
            // does not.
            Assert.Equal(new[] { 5 }, dboSelect.SelectWhere(dbr.City, o => o.Wbs.FWbsSimilar(o.Wbs) > 1).ToEntityList(o => o._).Select(o => o.Id));
            var similar = dboSelect.Select(dbr.City, o => o.Name.GetClrSimilar("长安")).Where(o => o.Id == 5).ToMyOqlSet().Rows.Single();
            // 长安 against 长安区 is expected to give 2/3, checked to 6 decimal places.
            Assert.Equal(2.0 / 3, similar["Name"].AsDouble(), 6);
        }
    }
}
