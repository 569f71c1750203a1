/*
 * Describes database entities and where they live. RuleBase is the base for generated entity
 * classes: the subclass supplies column, key and name lookups, and RuleBase builds on them the
 * table name with its alias, column search, the database kind and a fresh connection. The runtime
 * config is read from the MyOql config section on first use and then cached. The interfaces mark
 * tables, table-valued functions and variable tables. The remaining types hold data for config,
 * bit-column texts, foreign keys and the entity registry.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using MyCmn;

namespace MyOql
{
    /// <summary>
    /// 实体规则(表,视图,函数)的基类. 由 MyOql 生成的规则类继承.
    /// </summary>
    [Serializable]
    public abstract class RuleBase : ICloneable
    {
        private string _Name;

        protected RuleBase(string Name) { _Name = Name; }

        /// <summary>
        /// 运行时配置, 为空时按实体名和组从 MyOql 配置节取得
        /// </summary>
        protected RuleRuntimeConfig _Config_;

        /// <summary>
        /// 别名
        /// </summary>
        protected string _AsName;

        protected ReConfigEnum _ReConfig;

        /// <summary>
        /// 此规则实例上的每个查询都附加的条件
        /// </summary>
        public WhereClip DataWhere { get; set; }

        /// <summary>
        /// Supplied by each generated entity; the lookups below are built on these.
        /// </summary>
        public abstract SimpleColumn[] GetColumns();
        public abstract SimpleColumn[] GetPrimaryKeys();
        public abstract SimpleColumn[] GetComputeKeys();
        public abstract SimpleColumn GetAutoIncreKey();
        public abstract DbColumns[] GetUniqueKeys();
        public abstract string GetDbName();
        public abstract string GetGroupName();
        public abstract MyMyBitSummaryCollection GetBitSummarys();
        public abstract object Clone();

        /// <summary>
        /// 实体名
        /// </summary>
        public string GetName() { return _Name; }

        public void SetAlias(string AsName) { _AsName = AsName; }

        public string GetAlias() { return _AsName; }

        /// <summary>
        /// 表名, 有别名时带上别名
        /// </summary>
        public string GetFullName()
        {
            // Adds the alias only when it is set and differs from the database name: db name
            // T_User with alias u gives "T_User AS u", while an alias equal to T_User gives just
            // T_User.
            return _AsName.HasValue() && _AsName != GetDbName() ? GetDbName() + " AS " + _AsName : GetDbName();
        }

        public RuleRuntimeConfig GetConfig()
        {
            // Loaded once per instance and cached; a config assigned to _Config_ beforehand is
            // used as it is.
            return _Config_ ?? (_Config_ = MyOqlConfigSect.GetConfig(GetName(), GetDbName(), GetGroupName()));
        }

        /// <summary>
        /// 行权限所用的列, 由配置的 RowCacheColumn 指定, 没有时为 null
        /// </summary>
        public ColumnClip GetRowCacheColumn()
        {
            var name = GetConfig().RowCacheColumn;
            // Returns null both when the name is unset and when it matches no column.
            return name.HasValue() ? GetColumn(name) : null;
        }

        /// <summary>
        /// 按实体中的名字或数据库中的名字查找列, 没有时为 null
        /// </summary>
        public ColumnClip GetColumn(string Name)
        {
            // A match on the entity name wins; only after that is DbName tried, compared with Is.
            return GetColumns().FirstOrDefault(o => o.Name == Name) ?? GetColumns().FirstOrDefault(o => o.DbName.Is(Name));
        }

        public DatabaseDefine GetDataBase()
        {
            // The config's db entry serves both as the connection-string name and as the key for
            // the database kind.
            return new DatabaseDefine { Type = dbo.GetDatabaseType(GetConfig().db), DbName = GetConfig().db };
        }

        /// <summary>
        /// 新的未打开的连接
        /// </summary>
        public DbConnection GetDbConnection()
        {
            // The provider factory for that kind creates the connection. The Event's delegate,
            // when set and returning non-null, overrides the configured connection string. The
            // connection is returned unopened, and the caller disposes it.
            var conn = dbo.GetDbProvider(GetDataBase().Type).Factory.CreateConnection();
            string connString = null;
            if (dbo.Event != null && dbo.Event.GetDbConnection != null) connString = dbo.Event.GetDbConnection(this);
            conn.ConnectionString = connString ?? dbo.GetDbConnString(GetConfig().db);
            return conn;
        }
    }

    /// <summary>
    /// 表
    /// </summary>
    public interface ITableRule { }

    /// <summary>
    /// 表值函数
    /// </summary>
    public interface IFunctionRule
    {
        /// <summary>
        /// Parameter names in call order; the runner binds each one's value from GetParameterValue.
        /// </summary>
        string[] GetParameters();
        object GetParameterValue(string Parameter);
    }

    /// <summary>
    /// 变表
    /// </summary>
    public interface IVarTable
    {
        string Var_Name { get; }
        string Var_Value { get; }
        string Var_TableTemplate_DbName { get; }
    }

    /// <summary>
    /// 实体的运行时配置
    /// </summary>
    [Serializable]
    public class RuleRuntimeConfig : ICloneable
    {
        /// <summary>
        /// 实体名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 连接串名, connectionStrings 中的 name
        /// </summary>
        public string db { get; set; }

        /// <summary>
        /// 类型, 如 Corp: 按公司分库
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 删除时是否复制到影子库
        /// </summary>
        public bool ToShadow { get; set; }

        /// <summary>
        /// 使用的权限
        /// </summary>
        public MyOqlActionEnum UsePower { get; set; }

        /// <summary>
        /// 行权限所用的列
        /// </summary>
        public string RowCacheColumn { get; set; }

        /// <summary>
        /// 自定义权限的过滤器名
        /// </summary>
        public string PowerFilter { get; set; }

        /// <summary>
        /// Shallow copy.
        /// </summary>
        public object Clone() { return MemberwiseClone(); }
    }

    /// <summary>
    /// 位列的说明: "列=真时文字,假时文字;列2=..."
    /// </summary>
    [Serializable]
    public class MyMyBitSummaryCollection : List<MyMyBitSummaryCollection.BitSummary>
    {
        [Serializable]
        public class BitSummary
        {
            public string Name { get; set; }
            public string TrueSummary { get; set; }
            public string FalseSummary { get; set; }
        }

        public MyMyBitSummaryCollection(string Summary)
        {
            // Each ';' entry is split on '=' and then on ','. For example,
            // "IsDel=deleted,normal;Lock=locked" gives IsDel with texts deleted and normal, and
            // Lock with true text locked and an empty false text.
            foreach (var item in MyString.MySplit(Summary, ';'))
            {
                var kv = item.Split('=');
                var texts = kv.Length > 1 ? kv[1].Split(',') : new string[0];
                // Entries with no name, no '=' or an empty true text are skipped.
                if (kv[0].HasNoValue() || texts.Length == 0 || texts[0].HasNoValue()) continue;
                Add(new BitSummary { Name = kv[0], TrueSummary = texts[0], FalseSummary = texts.Length > 1 ? texts[1] : "" });
            }
        }
    }

    /// <summary>
    /// 数据库
    /// </summary>
    public class DatabaseDefine
    {
        /// <summary>
        /// Chooses the provider, and with it the quoting and whether TOP or LIMIT is used.
        /// </summary>
        public DatabaseEnum Type { get; set; }

        /// <summary>
        /// 连接串名
        /// </summary>
        public string DbName { get; set; }
    }

    /// <summary>
    /// 生成的实体注册类(dbr)的接口
    /// </summary>
    public interface IDbr
    {
        RelateDict GetViewRelationTables();
        RelateDict GetProcRelationTables();
        Map<RuleBase> GetMyOqlEntitys();
        Map<Type> GetMyOqlVarTables();
        RuleBase GetMyOqlEntity(string DbName);
        FkColumn[] GetFkDefines();
    }

    /// <summary>
    /// 视图或存储过程 -> 它用到的表
    /// </summary>
    public class RelateDict : Dictionary<string, string[]> { }

    /// <summary>
    /// 外键
    /// </summary>
    public class FkColumn
    {
        public string Entity { get; set; }
        public string Column { get; set; }
        public string RefTable { get; set; }
        public string RefColumn { get; set; }
        public bool CascadeUpdate { get; set; }
        public bool CascadeDelete { get; set; }
    }
}
