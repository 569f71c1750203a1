/*
 * Models database operations (select, delete, bulk copy, stored procedure) as clip objects that
 * carry the target rule, a WhereClip, joins and the generated command, and hands them to SqlRunner
 * to run. Extension methods on rules create the clips. User lambdas that build columns and
 * conditions run inside dbo.SetCurrentAction for the clip being built. MyOqlConfigScope keeps a
 * per-thread stack of ReConfigEnum flags that ContainsConfig reads. SelectClip<T> can cache whole
 * result sets in CacheHelper, keyed by the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using MyCmn;
using MyOql.Core;

namespace MyOql
{
    /// <summary>
    /// 运行配置
    /// </summary>
    [Flags]
    public enum ReConfigEnum
    {
        /// <summary>
        /// Flags combine by OR: a scope with NoDboEvent | LogNoDbo holds 6.
        /// </summary>
        None = 0,
        /// <summary>
        /// 不执行框架配置的事件处理(权限)
        /// </summary>
        ExcludeDboEvent = 1,
        /// <summary>
        /// 不触发 dbo.Event
        /// </summary>
        NoDboEvent = 2,
        /// <summary>
        /// 不记录 Sql 日志
        /// </summary>
        LogNoDbo = 4,
    }

    /// <summary>
    /// 操作与权限
    /// </summary>
    [Flags]
    public enum MyOqlActionEnum
    {
        None = 0,
        Read = 1,
        IdPower = 2,
        User_Defined = 4,
        Update = 8,
        Select = 16,
        Insert = 32,
        Delete = 64,
        /// <summary>
        /// All is 127, the OR of the seven single-bit values.
        /// </summary>
        All = Read | IdPower | User_Defined | Update | Select | Insert | Delete,
    }

    /// <summary>
    /// 执行的命令
    /// </summary>
    public class MyCommand
    {
        public string CommandText { get; set; }
        public List<DbParameter> Parameters { get; set; }

        /// <summary>
        /// 带参数值的完整 Sql, 用于日志
        /// </summary>
        public string FullSql
        {
            get
            {
                // Appends " ; " and each parameter as name=value, joined by ", ", with values
                // formatted by ValueProc.AsString with "null" as its second argument. The suffix
                // appears only when there are parameters, and Parameters must be non-null here.
                return CommandText + (Parameters.Any() ? " ; " + string.Join(", ", Parameters.Select(o => o.ParameterName + "=" + ValueProc.AsString(o.Value, "null"))) : "");
            }
        }
    }

    /// <summary>
    /// 一次数据库操作
    /// </summary>
    public abstract class ActionClipBase : SqlClipBase
    {
        public RuleBase CurrentRule { get; set; }

        /// <summary>
        /// 条件, 开始时是空条件, 事件处理可以就地改写它
        /// </summary>
        public WhereClip DbWhere { get; set; } = new WhereClip();

        /// <summary>
        /// 事件间传递的数据
        /// </summary>
        public object UserData { get; set; }

        /// <summary>
        /// 跳过权限(dbo.SkipPower)
        /// </summary>
        public bool IsSkipPower { get; set; }

        /// <summary>
        /// 生成的命令
        /// </summary>
        public MyCommand RunCommand { get; set; }

        /// <summary>
        /// 操作的各部分: 本身与连接的表
        /// </summary>
        public List<SqlClipBase> Dna
        {
            get
            {
                // Builds a new list on each call: this action first, then each join in order.
                var ret = new List<SqlClipBase> { this };
                ret.AddRange(Joins);
                return ret;
            }
        }

        public List<JoinTableClip> Joins = new List<JoinTableClip>();

        /// <summary>
        /// 涉及的表
        /// </summary>
        public IEnumerable<RuleBase> Rules
        {
            // A lazy sequence of the main rule followed by each joined table, with nulls skipped.
            get { return new[] { CurrentRule }.Concat(Joins.Select(o => o.Table)).Where(o => o != null); }
        }

        public bool ContainsConfig(ReConfigEnum Config)
        {
            // Tests the OR of every open scope on this thread. Config None always gives true.
            return MyOqlConfigScope.Current.Contains(Config);
        }

        public MyOqlActionEnum GetUsePower() { return CurrentRule.GetConfig().UsePower; }

        /// <summary>
        /// 条件只是主键等于某值时, 返回该值
        /// </summary>
        public string GetCacheIdValueFromWhere()
        {
            var where = DbWhere;
            var pks = CurrentRule.GetPrimaryKeys();
            // Only a single condition node qualifies: no chained or nested parts, and exactly one
            // primary key, so composite keys return null.
            if (where == null || pks.Length != 1 || where.Next != null || where.Child != null) return null;
            // Example: a condition Id = 5 on a rule whose only key is Id yields "5". Names are
            // compared case-sensitively.
            if (where.Operator != SqlOperator.Equal || where.Query is null || where.Query.Name != pks[0].Name) return null;
            return ValueProc.AsString(where.Value, null);
        }

        /// <summary>
        /// 当前规则的条件与规则的 DataWhere
        /// </summary>
        internal WhereClip GetFullWhere()
        {
            // The rule's DataWhere is cloned so that the stored object is not the one passed to &;
            // each action then ANDs its own condition onto the copy.
            return (CurrentRule.DataWhere == null ? null : CurrentRule.DataWhere.Clone() as WhereClip) & DbWhere;
        }
    }

    /// <summary>
    /// 查询
    /// </summary>
    public class SelectClip : ActionClipBase
    {
        public SelectClip() { Key = SqlKeyword.SELECT; }

        /// <summary>
        /// 查询的列, 空为全部
        /// </summary>
        public List<ColumnClip> Columns = new List<ColumnClip>();

        /// <summary>
        /// 取前几条, 0 为全部
        /// </summary>
        public int TakeCount { get; set; }

        /// <summary>
        /// 强制缓存结果的时间
        /// </summary>
        public TimeSpan CacheTime { get; set; }

        /// <summary>
        /// 遍历本查询与条件中的子查询
        /// </summary>
        public void Recusion(Func<SelectClip, bool> Func)
        {
            // Returning false skips this query's subqueries. Returning true descends into the
            // SelectClips found in DbWhere, recursively.
            if (!Func(this)) return;
            if (DbWhere != null) DbWhere.RecusionQuery(o =>
            {
                var sub = o as SelectClip;
                if (sub != null) sub.Recusion(Func);
                return true;
            });
        }

        public string GetPowerFilter() { return CurrentRule.GetConfig().PowerFilter; }

        internal ColumnClip[] GetSelectColumns()
        {
            // An empty column list means every column of the rule.
            return Columns.Any() ? Columns.ToArray() : CurrentRule.GetColumns();
        }

        public DataTable ToDataTable()
        {
            var dt = new DataTable(CurrentRule.GetDbName());
            SqlRunner.Read(this, reader =>
            {
                // DataTable.Load consumes the reader, so the callback returns false to end the
                // read after one call.
                dt.Load(reader);
                return false;
            });
            return dt;
        }

        /// <summary>
        /// 读取所有行
        /// </summary>
        public MyOqlSet ToMyOqlSetBase(MyOqlSet set)
        {
            var cols = GetSelectColumns();
            set.Columns = cols;
            SqlRunner.Read(this, reader =>
            {
                var row = new MyOqlRow();
                // Values are keyed by the reader's field names, for as many fields as both the
                // column list and the reader have. DBNull becomes null.
                for (int i = 0; i < cols.Length && i < reader.FieldCount; i++)
                {
                    row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                }
                set.Rows.Add(row);
                // Returning true asks for the next row.
                return true;
            });
            return set;
        }
    }

    /// <summary>
    /// 某规则上的查询
    /// </summary>
    public class SelectClip<T> : SelectClip where T : RuleBase
    {
        /// <summary>
        /// This typed rule is what the lambdas receive; CurrentRule holds the same object through
        /// the base type.
        /// </summary>
        public T Rule { get; private set; }

        public SelectClip(T Rule)
        {
            this.Rule = Rule;
            CurrentRule = Rule;
        }

        public SelectClip<T> Where(Func<T, WhereClip> Where)
        {
            using (dbo.SetCurrentAction(this))
            {
                // Each call ANDs onto the existing DbWhere, so Where(a).Where(b) keeps both. The
                // lambda runs while this query is the current action.
                DbWhere = DbWhere & Where(Rule);
            }
            return this;
        }

        public SelectClip<T> Take(int Count)
        {
            TakeCount = Count;
            return this;
        }

        /// <summary>
        /// 第一行, 没有时为 null
        /// </summary>
        public TE ToEntity<TE>(Func<T, TE> NewEntity)
        {
            var ret = default(TE);
            SqlRunner.Read(this, reader =>
            {
                ret = dbo.ToEntity(reader, () => NewEntity(Rule));
                // Returning false stops after the first row. With no rows, ret stays default.
                return false;
            });
            return ret;
        }

        public List<TE> ToEntityList<TE>(Func<T, TE> NewEntity)
        {
            var ret = new List<TE>();
            SqlRunner.Read(this, reader =>
            {
                ret.Add(dbo.ToEntity(reader, () => NewEntity(Rule)));
                return true;
            });
            return ret;
        }

        public MyOqlSet<T> ToMyOqlSet()
        {
            if (CacheTime > TimeSpan.Zero)
            {
                // The key contains the full SQL with parameter values, so queries that differ only
                // in parameters are cached separately.
                var key = "MyOql_ForceCache_" + SqlRunner.GetSelectSql(this, dbo.GetDbProvider(CurrentRule.GetDataBase().Type)).FullSql;
                // Seconds are truncated, so 90.7 s caches for 90. Callers within that time share
                // one MyOqlSet instance.
                return CacheHelper.Get(key, (int)CacheTime.TotalSeconds, null, () => (MyOqlSet<T>)ToMyOqlSetBase(new MyOqlSet<T>(Rule)));
            }
            return (MyOqlSet<T>)ToMyOqlSetBase(new MyOqlSet<T>(Rule));
        }
    }

    /// <summary>
    /// 删除
    /// </summary>
    public class DeleteClip<T> : ActionClipBase where T : RuleBase
    {
        public DeleteClip(T Rule, Func<T, WhereClip> Where)
        {
            Key = SqlKeyword.DELETE;
            CurrentRule = Rule;
            using (dbo.SetCurrentAction(this))
            {
                // The condition is built once, here, with this delete as the current action;
                // Execute reuses it.
                DbWhere = Where(Rule);
            }
        }

        /// <summary>
        /// 删除的行数
        /// </summary>
        public int Execute()
        {
            return SqlRunner.Execute(this);
        }
    }

    /// <summary>
    /// 批量插入
    /// </summary>
    public class BulkCopyClip : ActionClipBase
    {
        public BulkCopyClip() { Key = SqlKeyword.BULK_COPY; }

        public DataTable Table { get; set; }
    }

    /// <summary>
    /// 某规则在一个操作中的上下文
    /// </summary>
    public class MyContextClip
    {
        public ActionClipBase Action { get; private set; }
        public RuleBase Rule { get; private set; }

        public MyContextClip(ActionClipBase Action, RuleBase Rule)
        {
            this.Action = Action;
            this.Rule = Rule;
        }

        public static MyContextClip CreateBySelect(RuleBase Rule)
        {
            // A fresh SelectClip gives the rule an action context when no real query exists.
            return new MyContextClip(new SelectClip { CurrentRule = Rule }, Rule);
        }

        public MyOqlActionEnum GetUsePower() { return Rule.GetConfig().UsePower; }

        public string GetPowerFilter() { return Rule.GetConfig().PowerFilter; }
    }

    /// <summary>
    /// 在此范围内的操作使用这些配置
    /// </summary>
    public class MyOqlConfigScope : IDisposable
    {
        /// <summary>
        /// ThreadStatic fields get no per-thread initializer, which is why the constructor checks
        /// for null. Each thread has its own stack.
        /// </summary>
        [ThreadStatic]
        static Stack<ReConfigEnum> scopes;

        public MyOqlConfigScope(ReConfigEnum Config)
        {
            if (scopes == null) scopes = new Stack<ReConfigEnum>();
            scopes.Push(Config);
        }

        internal static ReConfigEnum Current
        {
            // Outer and inner scopes are ORed together, so an inner scope can only add flags:
            // outer NoDboEvent (2) and inner LogNoDbo (4) give 6.
            get { return scopes == null ? ReConfigEnum.None : scopes.Aggregate(ReConfigEnum.None, (a, b) => a | b); }
        }

        /// <summary>
        /// Pops the top entry, so scopes must be disposed in reverse order on the thread that
        /// created them, as nested using blocks do.
        /// </summary>
        public void Dispose() { scopes.Pop(); }
    }

    /// <summary>
    /// 查询的入口
    /// </summary>
    public static class dboSelect
    {
        public static SelectClip<T> Select<T>(this T Rule) where T : RuleBase
        {
            return new SelectClip<T>(Rule);
        }

        public static SelectClip<T> Select<T>(this T Rule, Func<T, ColumnClip> Columns) where T : RuleBase
        {
            var ret = new SelectClip<T>(Rule);
            using (dbo.SetCurrentAction(ret))
            {
                // The lambda yields one ColumnClip and is evaluated with this query as the current
                // action.
                ret.Columns.Add(Columns(Rule));
            }
            return ret;
        }

        public static SelectClip<T> SelectWhere<T>(this T Rule, Func<T, WhereClip> Where) where T : RuleBase
        {
            return new SelectClip<T>(Rule).Where(Where);
        }

        /// <summary>
        /// 强制缓存查询结果
        /// </summary>
        public static SelectClip<T> ForceCacheSqlTime2<T>(SelectClip<T> Select, int Hours, int Minutes, int Seconds) where T : RuleBase
        {
            // Example: (0, 5, 0) gives ToMyOqlSet a 300-second cache.
            Select.CacheTime = new TimeSpan(Hours, Minutes, Seconds);
            return Select;
        }
    }

    /// <summary>
    /// 修改的入口
    /// </summary>
    public static class dboRule
    {
        public static DeleteClip<T> Delete<T>(this T Rule, Func<T, WhereClip> Where) where T : RuleBase
        {
            return new DeleteClip<T>(Rule, Where);
        }

        /// <summary>
        /// 设置规则实例上每个查询都附加的条件
        /// </summary>
        public static T SetDataWhere<T>(this T Rule, Func<T, WhereClip> Where) where T : RuleBase
        {
            // Stored on the rule instance, so every later action on that instance picks it up
            // through GetFullWhere. Returns the rule for chaining.
            Rule.DataWhere = Where(Rule);
            return Rule;
        }
    }

    /// <summary>
    /// 存储过程
    /// </summary>
    public class ProcClip : ActionClipBase
    {
        public ProcClip(string ProcName)
        {
            Key = SqlKeyword.PROC;
            // The procedure is represented by a rule named after it, so code that reads
            // CurrentRule still has one.
            CurrentRule = new ProcRule(ProcName);
        }

        public List<DbParameter> Parameters = new List<DbParameter>();

        public void AddParameter(DbParameter Parameter) { Parameters.Add(Parameter); }

        /// <summary>
        /// 读取结果, Func 返回 false 时停止
        /// </summary>
        public void ExecuteReader(Func<DbDataReader, bool> Func)
        {
            SqlRunner.Read(this, Func);
        }

        /// <summary>
        /// 返回值, 没有返回值参数时为影响的行数
        /// </summary>
        public int Execute()
        {
            return SqlRunner.Execute(this);
        }

        [Serializable]
        class ProcRule : RuleBase
        {
            public ProcRule(string Name) : base(Name) { }
            /// <summary>
            /// Empty column and key arrays, plus null unique and auto-increment keys, describe a
            /// rule with no table shape. The database name is the procedure name itself.
            /// </summary>
            public override SimpleColumn[] GetColumns() { return new SimpleColumn[0]; }
            public override SimpleColumn[] GetPrimaryKeys() { return new SimpleColumn[0]; }
            public override SimpleColumn[] GetComputeKeys() { return new SimpleColumn[0]; }
            public override SimpleColumn GetAutoIncreKey() { return null; }
            public override DbColumns[] GetUniqueKeys() { return null; }
            public override string GetDbName() { return GetName(); }
            public override string GetGroupName() { return ""; }
            public override MyMyBitSummaryCollection GetBitSummarys() { return new MyMyBitSummaryCollection(""); }
            /// <summary>
            /// MemberwiseClone makes a shallow copy.
            /// </summary>
            public override object Clone() { return MemberwiseClone(); }
        }
    }
}
