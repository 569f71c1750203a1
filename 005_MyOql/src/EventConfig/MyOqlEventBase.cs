/*
 * Adds row-level permission filtering, shadow copies of deleted rows and SQL logging to the
 * data-access events of the base event class. The constructor stores the reader/writer and
 * attaches the private handlers. Creating and Reading fetch the current user's power lists and
 * rewrite WHERE and JOIN ON clauses through Power_Select and FilterReadRow. Updating applies the
 * edit list to the target rule and the view list to subqueries and joins. Deleting snapshots the
 * rows about to go into Context.UserData, and Deleted hands that table to a background delegate
 * that bulk-copies it into the shadow database. Subclasses supply the login name, company ID and
 * power lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using MyCmn;
using MyOql;
using System.Configuration;
using Log = MyCmn.Log;

namespace MyOql.EventConfig
{
    /// <summary>
    /// 正对 MyOql 的框架配置
    /// </summary>
    public abstract class MyOqlEventBase : IDboEvent
    {
        /// <summary>
        /// 过滤器，
        /// 用来过滤数据
        /// </summary>
        public static Func<RuleBase, string, WhereClip, bool> Filter;

        /// <summary>
        /// 获取登录用户名
        /// </summary>
        public abstract string GetLoginName();

        /// <summary>
        /// 获取当前登录的用户，所在的公司ID
        /// </summary>
        public abstract int GetCorpID();

        /// <summary>
        /// 获取权限列表
        /// </summary>
        public abstract PowerJson GetPowerJson();

        /// <summary>
        /// 获取或设置读写操作方式：直连、工具库
        /// </summary>
        public override IDbr Idbr { get; protected set; }

        /// <summary>
        /// 构造Dbo对象方法
        /// </summary>
        /// <param name="idbr">直连，工具库</param>
        protected MyOqlEventBase(IDbr idbr)
        {
            // Idbr is assigned before the handlers are attached, so it is already set when any of
            // them runs.
            this.Idbr = idbr;
            // Handlers are attached to this instance's events, so each constructed object gets its
            // own set.
            this.RegisteMyOqlEvent();
        }

        /// <summary>
        /// 注册MyOql特制的扩展，事件
        /// </summary>
        private void RegisteMyOqlEvent()
        {
            //创建时
            this.Creating += dbo_Creating;
            //批量插入前
            this.BulkInserting += dbo_BulkInserting;
            //查询之前
            this.Reading += dbo_Reading;
            //修改之前
            this.Updating += dbo_Updating;
            //删除之前
            this.Deleting += dbo_Deleting;
            //删除之后
            this.Deleted += this.MyOqlEvent_Deleted;
            //已经生成Sql
            this.GenerateSqled += dbo_GenerateSqled;
        }

        private void MyOqlEvent_Deleted(ActionClipBase Context)
        {
            // UserData holds a DataTable only when PrepareDataBeforeDelete captured rows before
            // the delete; otherwise nothing is copied.
            var dt = Context.UserData as DataTable;
            if (dt != null)
            {
                // BeginInvoke runs the shadow copy on a thread-pool thread, so the delete does not
                // wait for it. GetLoginName is evaluated here on the calling thread and passed in
                // as an argument, not read inside the delegate.
                new Action<ActionClipBase, string>((c, n) =>
                    {
                        this.Insert2ShadowDb(c, n);
                    }).BeginInvoke(Context, this.GetLoginName(), null, null);
            }
        }

        /// <summary>
        /// 获取，当前连接串的委托
        /// </summary>
        public override Func<RuleBase, string> GetDbConnection
        {
            get
            {
                return (o) =>
                {
                    // Only rules whose runtime config Type is "Corp" get a computed connection
                    // string; every other rule gets null at the end.
                    RuleRuntimeConfig dic = o.GetConfig();
                    if (dic.Type == "Corp")
                    {
                        int corpId = this.GetCorpID();
                        // Integer division picks the database shard: company ID 1234567 / 100000 =
                        // 12, so a configured name "db_#" becomes "db_12".
                        int corp = corpId / 100000;
                        string cn = dic.db.Replace("#", corp.ToString());
                        ConnectionStringSettings css = ConfigurationManager.ConnectionStrings[cn];
                        if (css == null)
                        {
                            Log.LogTo(MyCmn.InfoTypeEnum.ERROR, "在查找变表数据配置项时，找不到数据库配置项：" + cn);
                        }
                        // The string found under the computed name is passed through the event's
                        // decryption hook with the rule's config name.
                        return dbo.Event.OnDecrypte(dic.Name, css.ConnectionString);
                    }
                    return null;
                };
            }
        }

        /// <summary>
        /// 获取，变表的数据库连接串，因为变表的数据库连接串里含有变化的关键值。例如含有“CorpID”
        /// </summary>
        private static string GetVarTableDbConnection(RuleBase o)
        {
            // Only rules implementing IVarTable have a variable connection string; others return
            // null.
            IVarTable vt = o as IVarTable;
            if (vt == null) return null;
            ConnectionStringSettings css = ConfigurationManager.ConnectionStrings[o.GetConfig().db];
            string cn = css.ConnectionString;
            cn = dbo.Event.OnDecrypte(css.Name, cn);
            if (vt.Var_Name == "Corp")
            {
                // Integer division again: Var_Value 1234567 / 10000 = 123, which replaces the
                // "{Corp}" placeholder in the decrypted string.
                int Corp = ValueProc.AsInt(vt.Var_Value) / 10000;
                cn = cn.Replace("{Corp}", Corp.ToString());
            }
            return cn;
        }

        #region 创建，存取器构造时 //private bool dbo_Creating(ActionClipBase Context)
        /// <summary>
        /// 创建，存取器构造时
        /// </summary>
        private bool dbo_Creating(ActionClipBase Context)
        {
            //判断，是否使用框架配置
            if (Context.ContainsConfig(ReConfigEnum.ExcludeDboEvent))
            {
                // ExcludeDboEvent skips every permission step below.
                return true;
            }
            // All returns true only when no rule asks for Read or IdPower; a single rule needing a
            // check forces the full path. An empty Rules sequence also yields true.
            bool noPowerCheck = Context.Rules.All((o) =>
            {
                MyOqlActionEnum power = new MyContextClip(Context, o).GetUsePower();
                if (power.Contains(MyOqlActionEnum.Read) || power.Contains(MyOqlActionEnum.IdPower))
                {
                    return false;
                }
                return true;
            });
                                      
            if (noPowerCheck)
            {
                return true;
            }

            // Power info is fetched only after it is known that a check is needed.
            PowerJson myPower = GetPowerJson();
            GodError.Check(myPower == null, () => "请不到权限信息，请登录！");


            // Only the first SELECT clip in Dna is filtered here.
            var st = Context.Dna.FirstOrDefault((o) => o.Key == SqlKeyword.SELECT) as SelectClip;
            if (st != null)
            {
                // An absent or empty view list returns false instead of applying any filter.
                if (myPower.Row.View == null || myPower.Row.View.Count == 0)
                    return false;
                Power_Select(st, myPower.Row.View);
            }
            return true;
        }
        #endregion

        #region 当删除时//private bool dbo_Deleting(ActionClipBase Context)
        /// <summary>
        /// 删除操作之前
        /// </summary>
        private bool dbo_Deleting(ActionClipBase Context)
        {
            //准备数据
            PrepareDataBeforeDelete(Context);
            //权限
            return this.PowerTestDelete(Context);
        }

        /// <summary>
        /// 测试权限删除
        /// </summary>
        private bool PowerTestDelete(ActionClipBase Context)
        {
            // Returns true, so this handler never blocks a delete.
            return true;
        }

        /// <summary>
        /// 删除操作，准备数据
        /// </summary>
        private static void PrepareDataBeforeDelete(ActionClipBase Context)
        {
            try
            {
                // Snapshots are taken only for DELETE actions on rules whose config has ToShadow
                // set.
                if (Context.Key != SqlKeyword.DELETE) return;
                if (!Context.CurrentRule.GetConfig().ToShadow)
                {
                    return;
                }
                // The snapshot select runs inside a NoDboEvent scope and through SkipPower.
                // Cloning the rule and WHERE clause keeps the snapshot query from sharing clip
                // objects with the pending delete.
                using (new MyOqlConfigScope(ReConfigEnum.NoDboEvent))
                {
                    SelectClip st = new SelectClip();
                    st.CurrentRule = Context.CurrentRule.Clone() as RuleBase;
                    st.DbWhere = Context.DbWhere.Clone() as WhereClip;
                    DataTable dt = dbo.SkipPower(st).ToDataTable();
                    Context.UserData = dt;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the delete still runs, but UserData stays
                // unset and no shadow copy is written.
                ValueProc.ToLog(ex, "删除数据，移除到影子库时出错");
            }
        }

        private void Insert2ShadowDb(ActionClipBase Context, string UserName)
        {
            var dt = Context.UserData as DataTable;
            if (dt == null) return;

            // The target is the connection string named "dbo_Shadow", decrypted before use.
            SqlBulkCopy sbc = new SqlBulkCopy(Security.DecrypteString(dbo.GetDbConnString("dbo_Shadow")),
                                              SqlBulkCopyOptions.Default);
            // Rows are sent to the server in batches of 900.
            sbc.BatchSize = 900;
            //取得db名字
            var vt = Context.CurrentRule as IVarTable;
            // Variable tables write to their template table name rather than a per-variant name.
            if (vt != null)
            {
                sbc.DestinationTableName = vt.Var_TableTemplate_DbName;
            }
            else
            {
                sbc.DestinationTableName = Context.CurrentRule.GetDbName();
            }
            // Three audit columns are added to the snapshot. Every column is later mapped by its
            // own name, so the shadow table must contain these names as well as the source
            // columns.
            dt.Columns.Add("Shadow_Operate", typeof (string));
            dt.Columns.Add("Shadow_DeleteBy_LoginName", typeof (string));
            dt.Columns.Add("Shadow_DeleteAt", typeof (DateTime));
            foreach (DataRow row in dt.Rows)
            {
                row["Shadow_Operate"] = "Delete";
                row["Shadow_DeleteBy_LoginName"] = UserName;
                // DateTime.Now is local time, taken separately for each row as the loop reaches
                // it.
                row["Shadow_DeleteAt"] = DateTime.Now;
            }
            foreach (DataColumn item in dt.Columns)
            {
                sbc.ColumnMappings.Add(item.ColumnName, item.ColumnName);
            }
            // Runs on the background thread started from the Deleted handler.
            sbc.WriteToServer(dt);
        } 
        #endregion

        #region 读开始之前 //private bool dbo_Reading(ActionClipBase Context)
        /// <summary>
        /// 读开始之前
        /// </summary>
        private bool dbo_Reading(ActionClipBase Context)
        {
            //判断，是否使用框架配置
            if (Context.ContainsConfig(ReConfigEnum.ExcludeDboEvent))
            {
                return true;
            }
            // Unlike Creating, a User_Defined power also triggers filtering here.
            bool noPowerCheck = Context.Rules.All((o) =>
            {
                MyOqlActionEnum power = new MyContextClip(Context, o).GetUsePower();
                if (power.Contains(MyOqlActionEnum.Read) || power.Contains(MyOqlActionEnum.IdPower) || power.Contains(MyOqlActionEnum.User_Defined))
                {
                    return false;
                }
                return true;
            });
            if (noPowerCheck)
            {
                return true;
            }
              

            PowerJson myPower = GetPowerJson();
            GodError.Check(myPower == null, () => "请不到权限信息，请登录！");
            Power_Select(Context as SelectClip, myPower.Row.View);
            return true;
        }

        private static void Power_Select(ActionClipBase Context, Dictionary<string, MyBigInt> myPower)
        {
            (Context as SelectClip).Recusion((s) =>
            {
                RuleBase entity = s.CurrentRule;
                // IdPower rules are limited to the row IDs the user may view.
                if (s.GetUsePower().Contains(MyOqlActionEnum.IdPower))
                {
                    // An ID found in the WHERE clause lets FilterReadRow check a single-row lookup
                    // directly instead of adding an IN list.
                    var id = s.GetCacheIdValueFromWhere();
                    FilterReadRow(myPower, entity, s.DbWhere, id);
                }
                else if (s.GetUsePower().Contains(MyOqlActionEnum.User_Defined) && Filter != null)
                {
                    var id = s.GetCacheIdValueFromWhere();
                    // When the custom Filter rejects the query, the whole WHERE clause becomes an
                    // always-false condition.
                    if (!Filter(s.CurrentRule, s.GetPowerFilter(), s.DbWhere))
                    {
                        s.DbWhere = WhereClip.GetFalse();
                    }
                }


                //连接查询读权限
                s.Dna
                    .Where(o => o.Key.IsIn(SqlKeyword.INNER_JOIN, SqlKeyword.RIGHT_JOIN, SqlKeyword.LEFT_JOIN))
                    .Select(o => o as JoinTableClip)
                    .ToList()
                    .All(o =>
                    {
                        // Only joins against a rule table are filtered; each join gets its own
                        // power context built from that table.
                        if (o.Table != null)
                        {
                            var mc = MyContextClip.CreateBySelect(o.Table);
                            if (mc.GetUsePower().Contains(MyOqlActionEnum.IdPower))
                            {
                                // An empty ON clause is created so FilterReadRow has a clause to
                                // rewrite in place.
                                if (o.OnWhere == null)
                                {
                                    o.OnWhere = new WhereClip();
                                }
                                // Id is null, so the join always takes the IN-list path.
                                FilterReadRow(myPower, o.Table, o.OnWhere, null);
                            }
                            else if (mc.GetUsePower().Contains(MyOqlActionEnum.User_Defined))
                            {
                                if (o.OnWhere == null)
                                {
                                    o.OnWhere = new WhereClip();
                                }
                                if (Filter != null && !Filter(o.Table, mc.GetPowerFilter(), o.OnWhere))
                                {
                                    o.OnWhere = WhereClip.GetFalse();
                                    // The ON_FALSE key marks the replaced ON clause as the
                                    // always-false form.
                                    o.OnWhere.SetKey(SqlKeyword.ON_FALSE);
                                }
                            }
                        }
                        // All is used only to iterate; the lambda always returns true.
                        return true;
                    });

                return true;
            });
        }

        /// <summary>
        /// 过滤查询操作，行读取，权限判定
        /// </summary>
        private static void FilterReadRow(Dictionary<string, MyBigInt> myPower, RuleBase Entity, WhereClip where, string Id)
        {

            // Tables without a row-cache column are not row-filtered at all.
            var col = Entity.GetRowCacheColumn();
            if (col.IsDBNull())
            {
                return;
            }
            // With no entry for the table, the clause is overwritten in place with 0 > 0. This
            // drops any original conditions, and no row matches.
            if (myPower.ContainsKey(Entity.GetDbName()) == false)
            {
                //不允许，不要记录: 0 > 0 不成立
                where.Query = new ConstColumn(0);
                where.Operator = SqlOperator.Greater;
                where.SetValue(0);
                where.Linker = SqlOperator.Default;
                where.Next = null;
            }
            else if (myPower[Entity.GetDbName()].Max)
            {
                //全表权限，不用处理
            }
            else
            {
                // A single-ID lookup is checked against the allowed positions. For example, with
                // positions {3, 7}, Id "7" keeps the query and Id "5" turns it into 0 > 0.
                if (Id.HasValue())
                {
                    if (!myPower[Entity.GetDbName()].ToPositions().Contains(ValueProc.AsInt(Id)))
                    {
                        //不允许，不要记录: 0 > 0 不成立
                        where.Query = new ConstColumn(0);
                        where.Operator = SqlOperator.Greater;
                        where.SetValue(0);
                        where.Linker = SqlOperator.Default;
                        where.Next = null;
                    }
                }
                else
                {
                    //权限值
                    int[] powerValues = myPower[Entity.GetDbName()].ToPositions().ToArray();
                    // An empty position list becomes {0} so the IN list is never empty: col IN
                    // (0).
                    if (powerValues.Length == 0)
                    {
                        powerValues = new[] { 0 };
                    }
                    // An empty clause is rewritten to just col IN (positions).
                    if (where.IsNull())
                    {
                        where.Query = col.Clone() as ColumnClip;
                        where.Operator = SqlOperator.In;
                        where.SetValue(powerValues);
                    }
                    else
                    {
                        // The existing chain is cloned and linked behind the new head, giving col
                        // IN (3, 7) AND <original>. The object is mutated in place because callers
                        // keep a reference to it.
                        var cur = where.Clone() as WhereClip;
                        where.Query = col.Clone() as ColumnClip;
                        where.Operator = SqlOperator.In;
                        where.SetValue(powerValues);
                        where.Linker = SqlOperator.And;
                        where.Next = cur;
                    }
                }
            }
        }
        #endregion

        #region 修改开始之前 //private bool dbo_Updating(ActionClipBase Context)
        /// <summary>
        /// 修改开始之前
        /// </summary>
        private bool dbo_Updating(ActionClipBase Context)
        {
            if (Context.ContainsConfig(ReConfigEnum.ExcludeDboEvent))
            {
                return true;
            }
            bool noPowerCheck = Context.Rules.All((o) =>
            {
                MyOqlActionEnum power = new MyContextClip(Context, o).GetUsePower();
                // Update, IdPower or Read on any rule triggers the checks.
                if (power.Contains(MyOqlActionEnum.Update) ||
                    power.Contains(MyOqlActionEnum.IdPower) ||
                    power.Contains(MyOqlActionEnum.Read))
                {
                    return false;
                }
                return true;
            });
            if (noPowerCheck)
            {
                return true;
            }

            PowerJson myPower = GetPowerJson();
            GodError.Check(myPower == null, () => "请不到权限信息，请登录！");
            RuleBase Entity = Context.CurrentRule;
            // The update target is filtered with the edit list, using the same rules as
            // FilterReadRow applies to reads.
            if (Context.GetUsePower().Contains(MyOqlActionEnum.IdPower))
            {
                var id = Context.GetCacheIdValueFromWhere();
                FilterReadRow(myPower.Row.Edit, Entity, Context.DbWhere, id);
            }
            // Subqueries inside the update's WHERE clause are filtered with the view list.
            if (Context.DbWhere != null)
            {
                Context.DbWhere.RecusionQuery((s) =>
                {
                    Power_Select(s, myPower.Row.View);
                    return true;
                });
            }

            //连接查询读权限
            Context.Dna
                .Where(o => o.Key.IsIn(SqlKeyword.INNER_JOIN, SqlKeyword.RIGHT_JOIN, SqlKeyword.LEFT_JOIN))
                .Select(o => o as JoinTableClip)
                .ToList()
                .All(o =>
                {
                    if (o.Table != null)
                    {
                        var mc = MyContextClip.CreateBySelect(o.Table);
                        var t = mc.GetUsePower();
                        // Only IdPower joins are filtered in this handler.
                        if (t.Contains(MyOqlActionEnum.IdPower))
                        {
                            if (o.OnWhere == null)
                            {
                                o.OnWhere = new WhereClip();
                            }
                            FilterReadRow(myPower.Row.View, o.Table, o.OnWhere, null);
                            // After the ON clause is restricted, any subqueries inside it are
                            // filtered with the view list too.
                            o.OnWhere.RecusionQuery((s) =>
                            {
                                Power_Select(s, myPower.Row.View);
                                return true;
                            });
                        }
                    }
                    return true;
                });

            return true;
        }
        #endregion

        #region 批量插入开始之前 //private bool dbo_BulkInserting(ActionClipBase Context)
        /// <summary>
        /// 批量插入开始之前
        /// </summary>
        private bool dbo_BulkInserting(ActionClipBase Context)
        {
            // Bulk inserts pass with no checks.
            return true;
        }
        #endregion

        #region 已经生成Sql //private void dbo_GenerateSqled(DatabaseDefine dbType, ActionClipBase ActionClip)
        /// <summary>
        /// 已经生成Sql
        /// </summary>
        private void dbo_GenerateSqled(DatabaseDefine dbType, ActionClipBase ActionClip)
        {
            // LogNoDbo suppresses all logging from this handler.
            if (!ActionClip.ContainsConfig(ReConfigEnum.LogNoDbo))
            {
                var myCmd = ActionClip.RunCommand;
                if (myCmd != null)
                {
                    // The action mask is All with the Select bit toggled by XOR. The lambda defers
                    // building FullSql until LogTo invokes it.
                    this.LogTo(MyOqlActionEnum.All ^ MyOqlActionEnum.Select, ActionClip, MyCmn.InfoTypeEnum.INFO, () => myCmd.FullSql);
                }
                else
                {
                    // When there is no command, only bulk copies are logged, with their row count.
                    if (ActionClip.Key == SqlKeyword.BULK_COPY)
                    {
                        this.LogTo(MyOqlActionEnum.Insert, ActionClip, MyCmn.InfoTypeEnum.INFO, () =>
                        {
                            int count = 0;
                            var bulkCopy = ActionClip as BulkCopyClip;
                            if (bulkCopy != null)
                            {
                                // The count stays 0 when the clip is not a BulkCopyClip.
                                count = bulkCopy.Table.Rows.Count;
                            }
                            return "使用 SqlBulkCopy 对表 " + ActionClip.CurrentRule.GetFullName() + " 进行批量插入，共：" + count + " 条";
                        });
                    }
                }
            }
        } 
        #endregion
    }

}
