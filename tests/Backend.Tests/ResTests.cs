/*
 * Seeds the resource key and value tables once, then clears the cached resources so the new texts
 * are read. The tests check enum texts and their fallbacks, settings from appSettings, the "_Res"
 * columns added to result sets, and URLs made absolute against the current request.
 */
using System;
using System.Linq;
using System.Web;
using DbEnt;
using MyCmn;
using MyOql;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Resource texts (System/DbRes.cs over VTxtRes) and the settings read from appSettings.
    /// </summary>
    public class ResTests
    {
        /// <summary>
        /// A static constructor runs once before the class is first used, so all three tests share
        /// the seeded rows.
        /// </summary>
        static ResTests()
        {
            Hosts.FreePort();
            DbTests.Sql("DELETE FROM S_ResValue");
            DbTests.Sql("DELETE FROM S_ResKey");
            var id = 1;
            // Each entry splits on '=' into key and text. The key row and the value row share one
            // id, and every value is stored for Lang 2.
            foreach (var res in new[] { "DbEnt.SexEnum.Male=男", "DbEnt.SexEnum.Female=女", "DbEnt.SystemEnum.Hr=招聘系统", "DbEnt.MaritalStatusEnum.Married=已婚", "DbEnt.OrgSexEnum.Male=男性" })
            {
                var kv = res.Split('=');
                DbTests.Sql("INSERT INTO S_ResKey (Id, `Key`) VALUES (@a0, @a1)", id, kv[0]);
                DbTests.Sql("INSERT INTO S_ResValue (Id, KeyID, Lang, Value) VALUES (@a0, @a0, 2, @a1)", id, kv[1]);
                id++;
            }
            // The texts are cached for an hour once read; an earlier test may have read them before they were put in.
            System.Runtime.Caching.MemoryCache.Default.Remove("VTxtRes_LoadRes");
        }

        [Fact]
        public void EnumTextsComeFromTheResources()
        {
            Assert.Equal("男", SexEnum.Male.GetRes());
            // An enum member without a resource falls back to its name. Value 0 has no member and
            // gives "".
            Assert.Equal("EmailActive", ValidateStatusEnum.EmailActive.GetRes());
            Assert.Equal("EmailActive", typeof(ValidateStatusEnum).GetRes(1));
            Assert.Equal("", ((SexEnum)0).GetRes());
            Assert.Equal("男", typeof(SexEnum).GetRes(1));
            // Flag value 3 combines members 1 and 2, joined by a full-width comma.
            Assert.Equal("EmailActive，MobileActive", typeof(ValidateStatusEnum).GetRes(3));
            Assert.Equal(new[] { "男", "女" }, System.DbRes.GetRess(typeof(SexEnum)).OrderBy(o => o.Key).Select(o => o.Value));
            // Lookup runs from text to member; unknown text gives default value 0. An unknown key
            // comes back unchanged.
            Assert.Equal(SexEnum.Female, System.DbRes.GetEnumFromRes<SexEnum>("女"));
            Assert.Equal((SexEnum)0, System.DbRes.GetEnumFromRes<SexEnum>("不知道"));
            Assert.Equal("DbEnt.Unknown.Key", VTxtResRule.GetRes("DbEnt.Unknown.Key"));
        }

        [Fact]
        public void SettingsAndSystemTexts()
        {
            Assert.Equal("Hr", ConfigKey.System.Get());
            Assert.Equal(SystemEnum.Hr, ConfigKey.System.Get<SystemEnum>());
            Assert.Equal("招聘系统", dbConst.GetSystemName());
            // The system URL and the site URL come from settings; Erp and None have no URL and
            // give "".
            Assert.Equal("http://127.0.0.1:8080/hr/", dbConst.GetSystemUrl());
            Assert.Equal("http://127.0.0.1:8080/", SystemEnum.Site.GetSystemUrl());
            Assert.Equal("", SystemEnum.Erp.GetSystemUrl());
            Assert.Equal("", SystemEnum.None.GetSystemUrl());
        }

        [Fact]
        public void ResultSetsGetTheirTextColumns()
        {
            ExecApp.MyApp.Init();
            DbTests.Sql("DELETE FROM P_User");
            DbTests.Insert(dbr.User, new { Id = 1, Name = "a", Sex = (int)OrgSexEnum.Male, MaritalStatus = 1, CreateAt = new DateTime(2019, 10, 12, 8, 30, 0) });
            // UpdateRes adds a "_Res" column beside each coded column. Sex is rendered through
            // OrgSexEnum ("男性"), not SexEnum, and the date is rendered to the minute.
            var set = dboSelect.Select(dbr.User).ToMyOqlSet().UpdateRes(new UserRule.Entity(), null);
            var row = set.Rows.Single();
            Assert.Equal("男性", row["Sex_Res"]);
            Assert.Equal("已婚", row["MaritalStatus_Res"]);
            Assert.Equal("2019-10-12 08:30", row["CreateAt_Res"]);
            Assert.Equal("2019-10-12 08:30", dbr.User.FindById(1).CreateAt_Res);

            DbTests.Sql("DELETE FROM S_Annex");
            DbTests.Insert(dbr.Annex, new { Id = 1, Url = "~/files/a.doc" });
            var old = HttpContext.Current;
            // Installs a request on the hr path so that SetFullUrl has a host to build from; "~/"
            // resolves against the site root, not against the request path.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1:8080/hr/list", ""), new HttpResponse(new System.IO.StringWriter()));
            try
            {
                var annex = dboSelect.Select(dbr.Annex).ToMyOqlSet().SetFullUrl("Url");
                Assert.Equal("http://127.0.0.1:8080/files/a.doc", annex.Rows.Single()["Url"]);
            }
            finally { HttpContext.Current = old; }
        }
    }
}
