/*
 * Holds static helpers used around queries. They look up connection strings and guess the database
 * type from config, and copy a reader row or a dictionary into an object by property name. They
 * also split variable table names and track, per thread, the action being built or run.
 * SetCurrentAction swaps that thread-static action and returns a Restore whose Dispose puts the
 * previous one back, so scopes nest. DbProvider pairs a database type with its provider factory,
 * builds named parameters and quotes identifiers for that dialect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using MyCmn;

namespace MyOql
{
    public static partial class dbo
    {
        /// <summary>
        /// 连接串配置节 connectionStrings 中名为 Name 的连接串
        /// </summary>
        public static string GetDbConnString(string Name)
        {
            // Gives null, not an exception, when no connection string has that name.
            var conn = ConfigurationManager.ConnectionStrings[Name];
            return conn == null ? null : conn.ConnectionString;
        }

        /// <summary>
        /// 由连接串的 providerName 判断数据库类型: 含 MySql 的是 MySql, 其它是 SqlServer
        /// </summary>
        public static DatabaseEnum GetDatabaseType(string DbName)
        {
            // A name with # (按公司分库) stands for the connections whose names have a number there.
            var conn = ConfigurationManager.ConnectionStrings[DbName] ?? ConfigurationManager.ConnectionStrings.Cast<ConnectionStringSettings>()
                .FirstOrDefault(o => DbName.AsString("").Contains("#") && Regex.IsMatch(o.Name, "^" + Regex.Escape(DbName).Replace("\\#", "#").Replace("#", "\\d+") + "$"));
            // An exact name wins. Otherwise a name containing # becomes a pattern: db# gives
            // ^db\d+$, which matches db1 or db12, and the first such entry in config order
            // decides. A provider name containing MySql in any case gives MySql, and no match at
            // all falls back to SqlServer.
            if (conn != null && conn.ProviderName.AsString("").IndexOf("MySql", StringComparison.OrdinalIgnoreCase) >= 0)
                return DatabaseEnum.MySql;
            return DatabaseEnum.SqlServer;
        }

        public static DbProvider GetDbProvider(DatabaseEnum Type) { return DbProvider.Get(Type); }

        /// <summary>
        /// 当前行按列名(不区分大小写)填充实体的可写属性
        /// </summary>
        public static T ToEntity<T>(IDataReader Reader, Func<T> NewEntity)
        {
            var entity = NewEntity();
            // Properties are gathered again on every call, that is, for every row read. Only
            // public instance properties with a public setter and no index parameters qualify.
            var props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(o => o.CanWrite && o.GetSetMethod() != null && o.GetIndexParameters().Length == 0).ToList();
            for (int i = 0; i < Reader.FieldCount; i++)
            {
                var name = Reader.GetName(i);
                // An exact-case match is preferred, then the Is comparison. A column with no
                // property, or with a DB null value, is skipped, so that property keeps whatever
                // NewEntity gave it.
                var prop = props.FirstOrDefault(o => o.Name == name) ?? props.FirstOrDefault(o => o.Name.Is(name));
                if (prop == null || Reader.IsDBNull(i)) continue;
                prop.SetMyValue(entity, ValueProc.AsType(prop.PropertyType, Reader.GetValue(i)));
            }
            return entity;
        }

        /// <summary>
        /// 变表名(模板名_变量值)的模板部分
        /// </summary>
        public static string GetHollowFromVarTable(string DbName)
        {
            // Splits at the last underscore: Log_7 gives Log and 7, and A_B_3 gives A_B and 3. A
            // name with no underscore, or only a leading one, is returned whole, and GetTableVar
            // then gives null.
            var i = DbName.AsString("").LastIndexOf('_');
            return i > 0 ? DbName.Substring(0, i) : DbName;
        }

        /// <summary>
        /// 变表名(模板名_变量值)的变量值部分
        /// </summary>
        public static string GetTableVar(string DbName)
        {
            var i = DbName.AsString("").LastIndexOf('_');
            return i > 0 ? DbName.Substring(i + 1) : null;
        }

        /// <summary>
        /// 打开连接, 打开后 Func 返回 false 时关闭
        /// </summary>
        public static void Open(DbConnection Connection, Func<bool> Func)
        {
            // Closes only when Func returns false, so the caller keeps the connection open by
            // returning true. If Func throws, the connection is left open.
            if (Connection.State != ConnectionState.Open) Connection.Open();
            if (!Func()) Connection.Close();
        }

        [ThreadStatic]
        static ActionClipBase currentAction;

        /// <summary>
        /// 正在构造条件或执行的操作
        /// </summary>
        public static ActionClipBase CurrentAction { get { return currentAction; } }

        internal static IDisposable SetCurrentAction(ActionClipBase Action)
        {
            var prev = currentAction;
            currentAction = Action;
            // The field is thread-static, so each thread starts with null. Dispose the Restore on
            // the thread that made it, because it writes the field of whichever thread disposes
            // it. Disposing nested scopes in reverse order restores each outer action in turn.
            return new Restore(() => currentAction = prev);
        }

        class Restore : IDisposable
        {
            Action action;
            public Restore(Action action) { this.action = action; }
            public void Dispose() { action(); }
        }

        /// <summary>
        /// 由使用者注册的事件处理, 如 MyOqlEvent.GetInstance()
        /// </summary>
        public static IDboEvent Event { get; set; }

        /// <summary>
        /// 跳过权限
        /// </summary>
        public static T SkipPower<T>(T Clip) where T : ActionClipBase
        {
            Clip.IsSkipPower = true;
            return Clip;
        }

        /// <summary>
        /// 字典到对象: 对象为字典时复制键值, 否则按名字设置属性
        /// </summary>
        public static T TransferFromDict<T>(IDictionary<string, object> Dict, Func<T> NewObject)
        {
            var ret = NewObject();
            var dict = ret as IDictionary;
            foreach (var item in Dict)
            {
                // A dictionary target gets every key copied as is, with no type conversion.
                // Otherwise keys are matched to properties by exact, case-sensitive name, and
                // unknown or read-only ones are ignored.
                if (dict != null) { dict[item.Key] = item.Value; continue; }
                var prop = typeof(T).GetProperty(item.Key);
                if (prop != null && prop.CanWrite) prop.SetMyValue(ret, ValueProc.AsType(prop.PropertyType, item.Value));
            }
            return ret;
        }

        public static bool HasData(MyOqlSet Set)
        {
            // False for a null set as well as for one with zero rows.
            return Set != null && Set.Rows.Count > 0;
        }
    }

    /// <summary>
    /// 数据库的驱动与方言
    /// </summary>
    public class DbProvider
    {
        public DatabaseEnum Type { get; private set; }
        public DbProviderFactory Factory { get; private set; }

        public static DbProvider Get(DatabaseEnum Type)
        {
            // Makes a new instance on every call, and any type other than MySql gets the SqlClient
            // factory.
            return new DbProvider
            {
                Type = Type,
                Factory = Type == DatabaseEnum.MySql ? (DbProviderFactory)MySqlConnector.MySqlConnectorFactory.Instance : System.Data.SqlClient.SqlClientFactory.Instance,
            };
        }

        public class ParameterExpression
        {
            public DbParameter Parameter { get; set; }
        }

        /// <summary>
        /// 参数. 不是 DbType 的类型按字符串处理.
        /// </summary>
        public ParameterExpression GetParameterExpression(DbType DbType, object Value, string Name)
        {
            var p = Factory.CreateParameter();
            p.ParameterName = "@" + Name;
            // A DbType outside the enum's defined values, such as one cast from 999, is sent as
            // String. A null value is sent as DBNull.
            p.DbType = Enum.IsDefined(typeof(DbType), DbType) ? DbType : DbType.String;
            p.Value = Value ?? DBNull.Value;
            return new ParameterExpression { Parameter = p };
        }

        public string Quote(string Name)
        {
            // For example, Name becomes `Name` on MySql and [Name] on SqlServer.
            return Type == DatabaseEnum.MySql ? "`" + Name + "`" : "[" + Name + "]";
        }
    }
}
