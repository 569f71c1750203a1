/*
 * Turns an action clip into a parameterised command and runs it. Run wraps each call: it marks the
 * action as current, asks the registered events whether to proceed, generates the command, lets
 * the events see the SQL, then opens a fresh connection and executes. The nested Builder renders
 * columns, conditions, selects and table names for one provider, turning each value into a
 * numbered parameter that it collects as it goes. Read streams rows to a callback; Execute returns
 * a procedure's return value or the affected row count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using MyCmn;

namespace MyOql.Core
{
    /// <summary>
    /// 把操作生成为带参数的 Sql 并执行, 前后触发 dbo.Event
    /// </summary>
    public static class SqlRunner
    {
        class Builder
        {
            /// <summary>
            /// Parameters grow in render order, and the name passed for each is p plus the current
            /// count, so names stay unique within one command.
            /// </summary>
            public DbProvider Provider;
            public List<DbParameter> Parameters = new List<DbParameter>();

            public string Param(object value, DbType dbType)
            {
                var p = Provider.GetParameterExpression(dbType, value, "p" + Parameters.Count).Parameter;
                Parameters.Add(p);
                return p.ParameterName;
            }

            public string Column(ColumnClip col)
            {
                // Table columns become the quoted DbName; a raw column formats its Expression; a
                // constant becomes a parameter, or NULL; a combined column lists its items
                // separated by commas.
                if (col is SimpleColumn) return Provider.Quote(col.DbName);
                if (col is RawColumn raw)
                {
                    // An EmbattleColumn supplies one argument per item; otherwise the single
                    // argument is the rendered Parameter, or empty when there is none. So
                    // Expression "COUNT({0})" over column Id gives COUNT of the quoted Id.
                    var args = raw.Parameter is EmbattleColumn embattle ? embattle.Items.Select(Column).ToArray() : new object[] { raw.Parameter is null ? "" : Column(raw.Parameter) };
                    return string.Format(raw.Expression, args);
                }
                if (col is ConstColumn cons) return cons.Value == null ? "NULL" : Param(cons.Value, cons.DbType);
                if (col is EmbattleColumn emb) return string.Join(",", emb.Items.Select(Column));
                throw new GodError("MyOql: 不识别的列 " + col.GetType().Name);
            }

            object Convert(ColumnClip col, object value)
            {
                // Enum values become Int64; a string compared with a numeric table column is
                // converted to that column's CLR type before binding.
                if (value is Enum) return System.Convert.ToInt64(value);
                if (col is SimpleColumn && value is string && col.DbType.DbTypeIsNumber()) return ValueProc.AsType(col.DbType.GetCsType(), value);
                return value;
            }

            public string Where(WhereClip where)
            {
                // An empty chain renders as empty text, so callers can omit WHERE.
                if (where == null || where.IsNull()) return "";
                var sb = new StringBuilder();
                // Each node renders as 1=0, a parenthesised child, or a column test; Next nodes
                // are appended with AND.
                if (where.Operator == SqlOperator.False) sb.Append("1=0");
                else if (where.Child != null) sb.Append("(").Append(Where(where.Child)).Append(")");
                else if (!(where.Query is null))
                {
                    var col = Column(where.Query);
                    var value = where.Value;
                    // Each value is bound with the column's DbType.
                    Func<object, string> param = o => Param(Convert(where.Query, o), where.Query.DbType);
                    switch (where.Operator)
                    {
                        case SqlOperator.Equal:
                            // A null value turns = into IS NULL and <> into IS NOT NULL, since
                            // comparing with NULL matches nothing.
                            sb.Append(value == null ? col + " IS NULL" : col + " = " + param(value));
                            break;
                        case SqlOperator.NotEqual:
                            sb.Append(value == null ? col + " IS NOT NULL" : col + " <> " + param(value));
                            break;
                        case SqlOperator.Greater:
                            sb.Append(col + " > " + param(value));
                            break;
                        case SqlOperator.Less:
                            sb.Append(col + " < " + param(value));
                            break;
                        case SqlOperator.BitContains:
                            // One parameter is used twice: with value 6 this gives (col & p) = p,
                            // which is true only when bits 2 and 4 are both set.
                            var p = Param(value, DbType.Int64);
                            sb.Append("(" + col + " & " + p + ") = " + p);
                            break;
                        case SqlOperator.In:
                            var sub = value as SelectClip;
                            if (sub != null)
                            {
                                // A SelectClip value renders inline as a subquery, and its
                                // parameters join the same list.
                                sb.Append(col + " IN (" + Select(sub) + ")");
                                break;
                            }
                            // A value that is not enumerable counts as no items, and no items
                            // gives 1=0, so an empty list matches nothing.
                            var items = (value as IEnumerable ?? new object[0]).Cast<object>().ToList();
                            sb.Append(items.Any() ? col + " IN (" + string.Join(",", items.Select(param)) + ")" : "1=0");
                            break;
                        default:
                            throw new GodError("MyOql: 不支持的运算 " + where.Operator);
                    }
                }
                if (where.Next != null && !where.Next.IsNull())
                {
                    var next = Where(where.Next);
                    // When this node rendered nothing, the following text stands alone, so no
                    // leading AND appears.
                    if (sb.Length == 0) return next;
                    sb.Append(" AND ").Append(next);
                }
                return sb.ToString();
            }

            public string Select(SelectClip select)
            {
                var rule = select.CurrentRule;
                // Each column gets an AS name from Alias, so results can be read by name.
                var cols = select.GetSelectColumns().Select(o => Column(o) + " AS " + Provider.Quote(Alias(o)));
                // Row limits use TOP on SqlServer and a trailing LIMIT on MySql.
                var top = select.TakeCount > 0 && Provider.Type == DatabaseEnum.SqlServer ? "TOP " + select.TakeCount + " " : "";
                var sql = "SELECT " + top + string.Join(", ", cols) + " FROM " + Table(rule);
                // GetFullWhere supplies the condition, rendered after FROM.
                var where = Where(select.GetFullWhere());
                if (where.HasValue()) sql += " WHERE " + where;
                if (select.TakeCount > 0 && Provider.Type == DatabaseEnum.MySql) sql += " LIMIT " + select.TakeCount;
                return sql;
            }

            /// <summary>
            /// 列在结果中的名字: 表达式列用它参数的名字
            /// </summary>
            public static string Alias(ColumnClip col)
            {
                // Uses the first item's name for a combined column, otherwise the column's Name,
                // then its parameter's alias, and finally Column; so a nameless COUNT({0}) over Id
                // is named Id.
                if (col is EmbattleColumn emb && emb.Items.Any()) return Alias(emb.Items[0]);
                if (col.Name.HasValue()) return col.Name;
                return col is RawColumn raw && !(raw.Parameter is null) ? Alias(raw.Parameter) : "Column";
            }

            public string Table(RuleBase rule)
            {
                var fn = rule as IFunctionRule;
                var name = Provider.Quote(rule.GetDbName());
                if (fn != null && Provider.Type == DatabaseEnum.MySql)
                    // MySql has no table functions: the view of that name, filtered on the parameters' columns
                    name = "(SELECT * FROM " + name + " WHERE " + string.Join(" AND ", fn.GetParameters().Select(o => Provider.Quote(o) + " = " + Param(fn.GetParameterValue(o), DbType.Object))) + ")";
                else if (fn != null)
                    name = rule.GetDbName() + "(" + string.Join(",", fn.GetParameters().Select(o => Param(fn.GetParameterValue(o), DbType.Object))) + ")";
                var alias = rule.GetAlias();
                // MySql requires an alias on a derived table, so the entity name is used when none
                // is set.
                if (fn != null && Provider.Type == DatabaseEnum.MySql && alias.HasNoValue()) alias = rule.GetName();
                // An alias equal to the db name is left out.
                return alias.HasValue() && alias != rule.GetDbName() ? name + " AS " + Provider.Quote(alias) : name;
            }
        }

        internal static MyCommand GetSelectSql(SelectClip select, DbProvider provider)
        {
            var b = new Builder { Provider = provider };
            // The parameters collected while building the text travel with it.
            return new MyCommand { CommandText = b.Select(select), Parameters = b.Parameters };
        }

        static MyCommand Generate(ActionClipBase action, DbProvider provider)
        {
            var select = action as SelectClip;
            // A select is built by Builder.Select; a procedure runs by name with its own
            // parameters; anything else is built as DELETE FROM the table with its full condition.
            if (select != null) return GetSelectSql(select, provider);
            var b = new Builder { Provider = provider };
            var proc = action as ProcClip;
            if (proc != null) return new MyCommand { CommandText = action.CurrentRule.GetDbName(), Parameters = proc.Parameters };
            var where = b.Where(action.GetFullWhere());
            var sql = "DELETE FROM " + provider.Quote(action.CurrentRule.GetDbName()) + (where.HasValue() ? " WHERE " + where : "");
            return new MyCommand { CommandText = sql, Parameters = b.Parameters };
        }

        /// <summary>
        /// dbo.Event 已注册且此操作没有 NoDboEvent
        /// </summary>
        static bool EventOn(ActionClipBase action)
        {
            // NoDboEvent in the action's config turns off every event call for that action.
            return dbo.Event != null && !action.ContainsConfig(ReConfigEnum.NoDboEvent);
        }

        /// <summary>
        /// 事件: 返回 false 时不执行
        /// </summary>
        static bool Before(ActionClipBase action)
        {
            var ev = dbo.Event;
            // With no event, with NoDboEvent or with IsSkipPower, the action runs with no checks.
            if (!EventOn(action) || action.IsSkipPower) return true;
            // OnCreating must pass first; then SELECT asks Reading, DELETE asks Deleting, and
            // other keys need nothing more.
            if (!ev.OnCreating(action)) return false;
            switch (action.Key)
            {
                case SqlKeyword.SELECT: return ev.OnReading(action);
                case SqlKeyword.DELETE: return ev.OnDeleting(action);
                default: return true;
            }
        }

        static T Run<T>(ActionClipBase action, Func<DbCommand, T> run, T denied)
        {
            // The action stays current for the whole call, and the returned scope is disposed on
            // every exit.
            using (dbo.SetCurrentAction(action))
            {
                // A refusal returns denied before any SQL is generated or any connection is
                // opened.
                if (!Before(action)) return denied;
                var db = action.CurrentRule.GetDataBase();
                var provider = dbo.GetDbProvider(db.Type);
                // Stored on the action before OnGenerateSqled, so handlers see the final SQL and
                // parameters.
                action.RunCommand = Generate(action, provider);
                if (EventOn(action)) dbo.Event.OnGenerateSqled(db, action);
                using (var conn = action.CurrentRule.GetDbConnection())
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = action.RunCommand.CommandText;
                    if (action is ProcClip) cmd.CommandType = CommandType.StoredProcedure;
                    foreach (var p in action.RunCommand.Parameters)
                    {
                        // A MySql procedure has no return value: it gives its int as the first value it selects.
                        if (action is ProcClip && db.Type == DatabaseEnum.MySql && p.Direction == ParameterDirection.ReturnValue) continue;
                        cmd.Parameters.Add(p);
                    }
                    // The connection opens only after the parameters are attached; the command and
                    // connection are disposed when run returns or throws.
                    conn.Open();
                    var ret = run(cmd);
                    // Detaches the parameters, so the same DbParameter objects can be added to
                    // another command later.
                    cmd.Parameters.Clear();
                    return ret;
                }
            }
        }

        /// <summary>
        /// 读取, Func 返回 false 时停止
        /// </summary>
        public static void Read(ActionClipBase action, Func<DbDataReader, bool> func)
        {
            // The result is discarded, so a refused action simply reads nothing.
            Run(action, cmd =>
            {
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A false from func stops reading; the reader is still disposed.
                        if (!func(reader)) break;
                    }
                }
                return true;
            }, false);
        }

        /// <summary>
        /// 执行: 存储过程有返回值时返回它, 否则返回影响的行数
        /// </summary>
        public static int Execute(ActionClipBase action)
        {
            // The procedure's ReturnValue parameter, if any; on MySql, Run leaves it off the
            // command, so it is missing from cmd.Parameters.
            var returnValue = action is ProcClip ? ((ProcClip)action).Parameters.FirstOrDefault(o => o.Direction == ParameterDirection.ReturnValue) : null;
            var n = Run(action, cmd =>
            {
                int count;
                // In that case the value comes from the first column of the first row, or DBNull
                // when no row comes back.
                if (returnValue != null && !cmd.Parameters.Contains(returnValue))
                {
                    using (var reader = cmd.ExecuteReader())
                    {
                        returnValue.Value = reader.Read() ? reader.GetValue(0) : DBNull.Value;
                        count = reader.RecordsAffected;
                    }
                }
                else count = cmd.ExecuteNonQuery();
                // A non-null return value wins over the row count, so a procedure returning 3 that
                // changed 10 rows yields 3.
                return returnValue != null && !(returnValue.Value is DBNull) && returnValue.Value != null ? returnValue.Value.AsInt() : count;
            }, 0);
            // Deleted is raised after a DELETE action, under the same event switch.
            if (action.Key == SqlKeyword.DELETE && EventOn(action)) dbo.Event.OnDeleted(action);
            return n;
        }
    }
}
