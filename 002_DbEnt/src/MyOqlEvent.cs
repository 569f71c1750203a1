/*
 * Supplies MyOql with the current corp id, login name and permissions, all read from the static me
 * object. A single shared instance is built on a dbr. The file also holds a list type that carries
 * a total row count. It also holds a cache helper that loads city rows, optionally filtered by
 * level. The city query runs under a named lock and goes through a cached select.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using MongoDB.Bson;
using MongoDB.Driver;
using MyCmn;
using MyOql;
using MyOql.EventConfig;

namespace DbEnt
{
    /// <summary>
    /// 团队所有数据表都要使用的扩展
    /// </summary>
    public class MyOqlEvent : MyOqlEventBase
    {
        /// <summary>
        /// Shared instance, created on the first GetInstance call.
        /// </summary>
        static MyOqlEvent _MyOqlEvent;
        public override void OnCreated(ActionClipBase Context)
        {
            base.OnCreated(Context);
        }
        public static MyOqlEvent GetInstance()
        {
            if (_MyOqlEvent == null)
            {
                _MyOqlEvent = new MyOqlEvent();
            }
            return _MyOqlEvent;
        }
        public MyOqlEvent()
            : base(new dbr())
        {

        }


        /// <summary>
        /// 当前服务器的商家id，用于数据隔离
        /// </summary>
        public override int GetCorpID()
        {
            // The corp id scopes data per business when MyOql builds queries.
            return me.CorpID;
        }
        /// <summary>
        /// 当前登录名
        /// </summary>
        public override string GetLoginName()
        {
            return me.LoginName;
        }
        /// <summary>
        /// 配置用户权限
        /// </summary>
        public override PowerJson GetPowerJson()
        {
            return me.GetMyPower();
        }

        public override void OnGenerateSqled(DatabaseDefine dbType, ActionClipBase Action)
        {
            base.OnGenerateSqled(dbType, Action);
        }
    }



    /// <summary>
    /// 列表结果集
    /// </summary>
    public class QueryResult<T> : List<T>
    {
        public int DataCount { get; set; }
    }
    //公共缓存
    public static class MyCache
    {
        /// <summary>
        /// Opens and closes a connection once as a probe; if opening throws, loading stops silently
        /// and no cities are read.
        /// </summary>
        public static void LoadAll(HttpContext Context = null)
        {
            using (var conn = dbr.Menu.GetDbConnection())
            {
                try
                {
                    dbo.Open(conn, () => true);
                }
                catch
                {
                    return;
                }
            }
            GetCitys(Context);
        }
        public static MyOqlSet<CityRule> GetCitys(HttpContext Context = null, CityLevelEnum City = CityLevelEnum.None)
        {
            // Falls back to the given context when no request is current, so code relying on
            // HttpContext.Current has one.
            if (HttpContext.Current == null) HttpContext.Current = Context;
            MyOqlSet<CityRule> _cache = null;
            // The named lock serialises concurrent loads of the city query.
            lock (MyObject.GetLockObject("MyCache.GetCitys"))
            {
                // Only rows with Id above zero are read; the numeric arguments are passed to
                // ForceCacheSqlTime2 unchanged.
                _cache = dboSelect.ForceCacheSqlTime2(dboSelect.Select(dbr.City)
                                                     .Where(o => o.Id > 0), 4, 0, 0).ToMyOqlSet();
            }

            if (City == CityLevelEnum.None)
            {
                return _cache;
            }
            else
            {
                // A row is kept if it matches any requested flag. Province keeps rows with Pid 0.
                // City keeps Level up to 2, County up to 3 and Town up to 4. For example, County
                // alone keeps a level-3 row and drops a level-4 row.
                _cache = _cache.Where((r, t) =>
                {
                    bool mok = false;
                    if (City.Contains(CityLevelEnum.Province))
                    {
                        mok |= (r[t.Pid].AsInt() == 0);
                        if (mok) return mok;
                    }
                    if (City.Contains(CityLevelEnum.City))
                    {
                        mok |= (r[t.Level].AsInt() <= 2);
                        if (mok) return mok;
                    }
                    if (City.Contains(CityLevelEnum.County))
                    {
                        mok |= (r[t.Level].AsInt() <= 3);
                        if (mok) return mok;
                    }
                    if (City.Contains(CityLevelEnum.Town))
                    {
                        mok |= (r[t.Level].AsInt() <= 4);
                        if (mok) return mok;
                    }
                    return mok;
                });
                return _cache;
            }

        }


    }
}
