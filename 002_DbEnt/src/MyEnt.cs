/*
 * Extension helpers for reading app settings and for building MyOql expressions that call SQL
 * functions. Config reads look the enum key's name up in AppSettings. Most column helpers clone
 * their input columns into a RawColumn. The RawColumn's Expression is a call template whose {0},
 * {1} placeholders are filled from Parameter. Some helpers add a "dbo." prefix on SQL Server,
 * based on the database of the current action's rule. The remaining helpers build an annex filter
 * from flag values and read attributes declared on enum members.
 */
using System;
using System.Linq;
using System.Configuration;
using System.Data;
using MyOql;
using MyCmn;
using DbEnt;

namespace DbEnt
{
    #region 扩展配置
    public static class MyEnt
    {
        /// <summary>
        /// Holds the AppSettings collection after the first Get call, so later reads skip
        /// ConfigurationManager.
        /// </summary>
        static System.Collections.Specialized.NameValueCollection CachedAppSetting;
        public static string Get(this ConfigKey key)
        {
            if (CachedAppSetting == null)
            {
                CachedAppSetting = ConfigurationManager.AppSettings;
            }
            // The setting name is the enum member's name; a key absent from AppSettings yields
            // null.
            return CachedAppSetting[key.ToString()];
        }

        public static T Get<T>(this ConfigKey key)
        {
            if (CachedAppSetting == null)
            {
                CachedAppSetting = ConfigurationManager.AppSettings;
            }
            // The raw string is converted with As<T>, so a missing key reaches As<T> as null.
            return CachedAppSetting[key.ToString()].As<T>();
        }

        /// <summary>
        /// 聚合字符串
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public static ColumnClip JoinStr(this ColumnClip column)
        {
            // A string-typed raw column: its SQL is an aggregate over the cloned column.
            var col = new RawColumn(DbType.String);
            // Needs dbo.CurrentAction and its CurrentRule to be set when called, since the
            // database type is read from them.
            var dbType = dbo.CurrentAction.CurrentRule.GetDataBase().Type;
            switch (dbType)
            {
                case DatabaseEnum.MSSQLSERVER:
                    // SQL Server has no built-in string aggregate here, so a user function in the
                    // dbo schema is called.
                    col.Expression = "dbo.JoinStr({0})";
                    break;
                case DatabaseEnum.MYSQL:
                    col.Expression = "GROUP_CONCAT({0})";
                    break;
            }
            // Marked as an aggregate so the column is treated like other aggregate functions when
            // the SQL is built.
            col.IsPolymer = true;
            // A clone is stored, so later changes to the caller's column object do not reach this
            // expression.
            col.Parameter = column.Clone() as MyOql.ColumnClip;
            return col;
        }

        /// <summary>
        /// 判断是否同一天
        /// </summary>
        /// <param name="column"></param>
        /// <param name="Dt"></param>
        /// <returns></returns>
        public static WhereClip IsSameDay(this ColumnClip column, DateTime Dt)
        {
            var col = new RawColumn(DbType.Boolean);
            // F_IsSameDay gets the "dbo." prefix only on SQL Server; other databases call it
            // unqualified.
            col.Expression = (dbo.CurrentAction.CurrentRule.GetDataBase().Type == DatabaseEnum.MSSQLSERVER ? "dbo." : "") + "F_IsSameDay({0},{1})";
            // {0} receives the cloned column and {1} the date as a constant parameter.
            col.Parameter = new Columns() { column.Clone() as ColumnClip, new ConstColumn(Dt) }.Embattle();
            //直接在Where中==会出语法错误，如：where ... = @P1 = @p2;只能用一个小括号((column,Dt)== 1);
            return col == 1;
        }

        /// <summary>
        /// 获取各自符分割的项
        /// </summary>
        /// <param name="column"></param>
        /// <param name="SqlIndex"></param>
        /// <returns></returns>
        public static ColumnClip GetSplitItem(this ColumnClip column, int SqlIndex)
        {
            var col = new RawColumn(DbType.String);
            // The separator is fixed to a comma; only the item index varies.
            col.Expression = (dbo.CurrentAction.CurrentRule.GetDataBase().Type == DatabaseEnum.MSSQLSERVER ? "dbo." : "") + "GetSplitItem({0},',',{1})";
            // The index is passed as a constant into {1}, e.g. GetSplitItem(col, 2) renders
            // GetSplitItem(col, ',', 2) with the index bound as a constant.
            col.Parameter = new Columns() { column.Clone() as ColumnClip, new ConstColumn(SqlIndex) }.Embattle();
            return col;
        }

        /// <summary>
        /// SQL等值比较FLOAT类型。默认可以保留六位精度
        /// </summary>
        /// <param name="FloatValue1"></param>
        /// <param name="FloatValue2"></param>
        /// <returns></returns>
        public static ColumnClip DbEqualFloat(this ColumnClip FloatValue1, float FloatValue2)
        {
            // Wraps the float in a ConstColumn and reuses the column-to-column overload.
            return DbEqualFloat(FloatValue1, new ConstColumn(FloatValue2));
        }

        /// <summary>
        /// SQL等值比较FLOAT类型。默认可以保留六位精度
        /// </summary>
        /// <param name="FloatValue1"></param>
        /// <param name="FloatValue2"></param>
        /// <returns></returns>
        public static ColumnClip DbEqualFloat(this ColumnClip FloatValue1, ColumnClip FloatValue2)
        {
            var col = new RawColumn(DbType.Boolean);
            // Equality is delegated to the EqualFloat SQL function instead of the = operator.
            col.Expression = (dbo.CurrentAction.CurrentRule.GetDataBase().Type == DatabaseEnum.MSSQLSERVER ? "dbo." : "") + "EqualFloat({0},{1})";
            col.Parameter = new Columns() { FloatValue1.Clone() as ColumnClip, FloatValue2.Clone() as ColumnClip }.Embattle();
            return col;
        }

        public static ColumnClip GetClrSimilar(this ColumnClip Column, string Other)
        {
            return GetClrSimilar(Column, new ConstColumn(Other));
        }

        public static ColumnClip GetClrSimilar(this ColumnClip Column, ColumnClip Other)
        {
            // The function result is typed as Single, so the column reads as a float value.
            var col = new RawColumn(DbType.Single);
            // Always qualified with dbo., whatever the database type.
            col.Expression = "dbo.GetClrSimilar({0},{1})";
            col.Parameter = new Columns() { Column.Clone() as ColumnClip, Other.Clone() as ColumnClip }.Embattle();
            return col;
        }

        public static ColumnClip FWbsSimilar(this ColumnClip WbsColumn, ColumnClip WbsColumn2)
        {
            // Returns an Int32 column from F_WbsSimilar, comparing two columns.
            var col = new RawColumn(DbType.Int32);
            col.Expression = "dbo.F_WbsSimilar({0},{1})";
            col.Parameter = new Columns() { WbsColumn.Clone() as ColumnClip, WbsColumn2.Clone() as ColumnClip }.Embattle();
            return col;
        }

        public static ColumnClip FWbsSimilar(this ColumnClip WbsColumn, string WbsValue)
        {
            var col = new RawColumn(DbType.Int32);
            // Same function as the two-column overload, with the second argument bound as a
            // constant string.
            col.Expression = "dbo.F_WbsSimilar({0},{1})";
            col.Parameter = new Columns() { WbsColumn.Clone() as ColumnClip, new ConstColumn(WbsValue) }.Embattle();
            return col;
        }

        public static ColumnClip GetSumAmountFromOtherParty(this dbr dboClilp, ColumnClip BilType, ColumnClip Amount, ColumnClip From, ColumnClip FreightAmount)
        {
            // Decimal result of a four-argument SQL function; the columns fill {0} to {3} in the
            // order given.
            var col = new RawColumn(DbType.Decimal);
            col.Expression = "dbo.F_GetSumAmountFromOtherParty({0},{1},{2},{3})";
            col.Parameter = new Columns()
            {
                BilType,
                Amount,
                From,
                FreightAmount,
            }.Embattle();
            return col;
        }

        /// <summary>
        /// 获取附件where
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public static WhereClip GetAnnexTypeWhere(this AnnexTypeEnum Type)
        {
            // Starts from an empty condition, so with no relevant flags the returned WhereClip
            // adds no filter.
            var where = new WhereClip();
            // The extension checks form one else-if chain, so only the first matching flag
            // applies: Img wins over Doc, Doc over Exl.
            if (Type.Contains(AnnexTypeEnum.Img))
            {
                where &= dbr.Annex.Ext.In("jpg", "bmp", "png", "gif", "jpeg", "ico");
            }
            else if (Type.Contains(AnnexTypeEnum.Doc))
            {
                where &= dbr.Annex.Ext.In("doc", "docx");
            }
            else if (Type.Contains(AnnexTypeEnum.Exl))
            {
                where &= dbr.Annex.Ext.In("xls", "xlsx");
            }
            // Ownership filters are also exclusive: MyCorp takes precedence over Self when both
            // flags are set.
            if (Type.Contains(AnnexTypeEnum.MyCorp))
            {
                // Subquery selecting ids of users in the current user's corp; annexes created by
                // any of them match.
                var userIdQ = dboSelect.Select<UserRule>(dbr.User, o => o.Id).Where(o => o.CorpID == me.CorpID);

                where &= dbr.Annex.CreateBy.In(userIdQ);
            }
            else if (Type.Contains(AnnexTypeEnum.Self))
            {
                var id = me.UserID;
                // With no logged-in user (UserID 0) the condition is forced false, so no annex
                // matches.
                if (id == 0)
                {
                    where &= MyOql.WhereClip.GetFalse();
                }
                else
                {
                    where &= dbr.Annex.CreateBy == id;
                }
            }
            return where;
        }

        #region 获取按钮属性值，不返回null
        /// <summary>
        /// 获取按钮属性值，不可能返回NULL
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="Enum"></param>
        /// <returns></returns>
        public static ButtonAttribute GetButtonAttribute<T>(this T Enum) where T : IComparable, IFormattable, IConvertible
        {
            Type type = typeof(T);
            // Looks up the enum field by the value's name and reads ButtonAttribute declared
            // directly on it.
            var attribute = type.GetField(Enum.ToString()).GetCustomAttributes(typeof(ButtonAttribute), false);
            // When the member has no ButtonAttribute, a new one with an empty string is returned,
            // so callers get a non-null result.
            if (attribute == null || attribute.Length == 0) return new ButtonAttribute(string.Empty);
            return attribute[0] as ButtonAttribute;
        }
        #endregion

        #region 获取资金分类所属系统

        /// <summary>
        /// 获取资金分类所属系统
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public static SystemEnum GetSystemEnum(this FeeRefTypeEnum group)
        {
            // Reads every attribute on the FeeRefTypeEnum member with the same name as the value.
            var attr = typeof(FeeRefTypeEnum).GetField(group.ToString()).GetCustomAttributes(false);
            if (attr == null)
                return SystemEnum.S4;
            // S4 is returned whenever the member carries no FeeRef2SystemAttribute.
            var sys = attr.FirstOrDefault(o => o is FeeRef2SystemAttribute) as FeeRef2SystemAttribute;
            if (sys == null)
                return SystemEnum.S4;
            return sys.System;
        }
        #endregion

        #region 获取销售类型所属现货/订单
        /// <summary>
        /// 获取销售类型所属现货/订单
        /// </summary>
        public static CarSellStatusEnum GetSellStatusEnum(this SellCarTypeEnum SellCarType)
        {
            // Reinterprets the integer value of SellCarType as a CarSellStatusEnum, so the two
            // enums are linked by shared numeric values.
            var source = SellCarType.AsInt().ToEnum<CarSellStatusEnum>();
            // Returns the first member listed by GetEnumList for that value, or the default value
            // when the list is empty.
            return source.GetEnumList<CarSellStatusEnum>().FirstOrDefault();
        }
        #endregion

        /// <summary>
        /// 获取销售类型全国配置
        /// </summary>
        /// <param name="SellCarType"></param>
        /// <returns></returns>
        public static CarSourceEnum GetSourceEnum(this SellCarTypeEnum SellCarType)
        {
            // Same numeric mapping as above, onto CarSourceEnum.
            var source = SellCarType.AsInt().ToEnum<CarSourceEnum>();
            return source.GetEnumList<CarSourceEnum>().FirstOrDefault();
        }
    }
    #endregion
}
