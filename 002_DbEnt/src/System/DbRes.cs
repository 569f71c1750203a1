/*
 * Turns enum values into display text stored as database resources. Each member's key is the enum
 * type's full name plus "." plus the member name, looked up through VTxtResRule. The member name
 * is the fallback when the resource is empty or echoes the key. Flag values are split into members
 * and their texts joined. Other methods parse text back into an enum value and build the system
 * URL map from config. They also add "<column>_Res" text columns to a MyOqlSet, either for one
 * named column or by reflecting over the entity's properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Compilation;
using MyCmn;
using MyOql;

namespace System
{
    /// <summary>
    /// 数据库资源包
    /// 实现资源放入数据，支持多语言一体化
    ///</summary>
    public static class DbRes
    {
        /// <summary>
        /// 把泛型枚举转化成文字列表
        /// </summary>
        public static string GetRes<T>(this T TxtEnum) where T : IComparable, IFormattable, IConvertible
        {
            var type = TxtEnum.GetType();
            // DateTime values skip resource lookup and are formatted through AsMyDate.
            if (type.Equals(typeof(DateTime)) || type.IsSubclassOf(typeof(DateTime))) return TxtEnum.AsMyDate().ToString();

            // A zero value that names no member yields empty text; a defined zero member still
            // gets its text.
            if (TxtEnum.AsInt() == 0 && !Enum.IsDefined(type, TxtEnum)) { return string.Empty; }
            var typeName = type.FullName;
            // Flags are split into members, each translated and joined with a full-width comma.
            // For example, value 3 with A=1 and B=2 gives "textA，textB".
            return string.Join("，", MyCmn.EnumHelper.GetEnumList(type, TxtEnum.AsInt()).Select(o =>
            {
                var e = Enum.ToObject(type, o).ToString();
                string ResKey = typeName + "." + e;
                string Res = DbEnt.VTxtResRule.GetRes(ResKey);
                if (!Res.HasValue()) return e;
                // A resource equal to its own key counts as untranslated, so the member name is
                // used.
                if (ResKey == Res) return e;
                return Res;
            }).ToArray());
        }

        /// <summary>
        /// 获取枚举对应的资源列表集合
        /// </summary>
        public static Dictionary<int, string> GetRess(Type type)
        {
            var typeName = type.FullName;
            // Maps every member's integer value to its text, using the same fallback as GetRes.
            return MyCmn.EnumHelper.GetEnumAllList(type).MapToDictionary(o => o.AsInt(), o =>
            {
                var e = Enum.ToObject(type, o).ToString();
                string ResKey = typeName + "." + e;
                string Res = DbEnt.VTxtResRule.GetRes(ResKey);
                if (!Res.HasValue() || ResKey == Res) return e;
                return Res;
            });
        }

        /// <summary>
        /// 把枚举值转化成文字列表
        /// </summary>
        public static string GetRes(this Type type, int value)
        {
            // Unlike the generic overload, zero is always empty here, even if a member is defined
            // as 0.
            if (value == 0)
                return string.Empty;
            var typeName = type.FullName;
            return string.Join("，", MyCmn.EnumHelper.GetEnumList(type, value).Select(o =>
            {
                var e = Enum.ToObject(type, o).ToString();
                string ResKey = typeName + "." + e;
                string Res = DbEnt.VTxtResRule.GetRes(ResKey);
                if (!Res.HasValue() || ResKey == Res) return e;
                return Res;
            }).ToArray());
        }

        /// <summary>
        /// 把资源转为Enum,如果是多个则取第一个
        /// </summary>
        public static T GetEnumFromRes<T>(string ResValue)
        {
            return (T)(object)DbRes.GetEnumFromRes(typeof(T), ResValue);
        }
        /// <summary>
        /// 把资源转为Enum,如果是多个则取第一个
        /// </summary>
        public static int GetEnumFromRes(this Type type, string ResValue)
        {
            if (!ResValue.HasValue()) return 0;
            var typeName = type.FullName;
            // Searches all loaded resources of this enum type for a value matching ResValue via
            // MyString.Is.
            var ent = DbEnt.VTxtResRule.LoadRes().Where(o => o.Key.StartsWith(typeName + ".") && MyCmn.MyString.Is(ResValue, o.Value)).ToArray();
            if (ent.Length == 0) return 0;
            // The member name is the key's part after its last dot; only the first match is used,
            // and 0 means none.
            return EnumHelper.ToEnum(ent.First().Key.MySplit('.').Last(), type);
        }
        /// <summary>
        /// 获取枚举的系统网站
        /// </summary>
        public static string GetSystemUrl(this DbEnt.SystemEnum System)
        {
            if (System == DbEnt.SystemEnum.None) return string.Empty;
            var url = System.ToString();
            // SystemUrls holds ';'-separated entries of the form "S1,S2=/path". Each entry lists
            // system names before '=' and their shared URL after it.
            string ss = DbEnt.MyEnt.Get(DbEnt.ConfigKey.SystemUrls);
            var urls = ss.MySplit(';');
            if (urls.Length == 0) return string.Empty;
            foreach (var o in urls)
            {
                var parms = o.MySplit('=');
                // Entries that do not split into exactly a name part and a URL part are skipped.
                if (parms.Length != 2) continue;
                foreach (var s in parms[0].MySplit(','))
                {
                    if (s == url)
                    {
                        var val = parms[1];
                        // Ensures a trailing slash, so "S1=/app" returns "/app/".
                        if (val.Last() != '/')
                        {
                            val += "/";
                        }
                        return val;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 资源化列，要求列必须有数据库类型，否则不起作用
        /// </summary>
        public static MyOqlSet<TE> UpdateRes<T, TE>(this MyOqlSet<TE> set, T Entity, Func<Type, int, string> func) where TE : RuleBase where T : class
        {
            // Entity only fixes T for inference; the work runs on the untyped set with typeof(T)
            // as the entity type.
            MyOqlSet baseSet = set;
            UpdateRes(baseSet, typeof(T), func);
            return set;
        }

        /// <summary>
        /// 截断url
        /// </summary>
        public static T SetFullUrl<T>(this T set, string columnName) where T : MyOqlSet
        {
            if (!dbo.HasData(set)) return set;
            // All with a constant true visits every row, rewriting each value in place to a full
            // URL.
            set.Rows.All(o =>
            {
                o[columnName] = MyCmn.MyNet.GetFullUrl(o[columnName].AsString());
                return true;
            });
            return set;
        }

        /// <summary>
        /// 资源化列，要求列必须有数据库类型，否则不起作用
        /// </summary>
        public static void UpdateRes<T>(this MyOqlSet set, string columnName, Func<T, string> func = null) where T : IComparable, IFormattable, IConvertible
        {
            // Without a formatter, enum or date text comes from DbRes.GetRes.
            if (func == null) func = o => DbRes.GetRes(o);
            var index = set.GetColumnIndex(columnName);
            if (index < 0) return;
            // An existing "_Res" column means the set was already processed, so repeated calls add
            // nothing.
            if (set.GetColumnIndex(columnName + "_Res") >= 0) return;//如果已经处理过了，不再次处理
            var IsDateTime = typeof(DateTime).IsAssignableFrom(typeof(T));
            // The new column's text is computed per row from the source column's current value.
            set.AddColumn(new ConstColumn(columnName + "_Res"), (i, row) =>
            {
                string TxtEnum = row[columnName].AsString();
                string str = null;
                if (IsDateTime)
                {
                    str = func((T)(object)TxtEnum.AsDateTime());
                }
                else
                {
                    T result = MyCmn.EnumHelper.ToEnum<T>(TxtEnum);
                    str = func.Invoke(result);
                    if (str != null)
                    {
                        // When text is produced, the source cell is also normalised to the enum's
                        // integer value.
                        row[columnName] = result.AsInt();
                    }

                }
                return str.AsString();
            });
        }

        /// <summary>
        /// 资源化, 自动发现属性类型,T接受任何类型
        /// </summary>
        public static void UpdateRes(this MyOqlSet set, Func<Type, int, string> func = null)
        {
            if (set.Entity == null) return;
            // The entity's nested Entity class is resolved by name, using '+' as the nested-type
            // separator.
            string name = set.Entity.GetType() + "+Entity";
            UpdateRes(set, BuildManager.GetType(name, false), func);
        }

        /// <summary>
        /// 资源化, 自动发现属性类型,T接受任何类型
        /// </summary>
        private static MyOqlSet UpdateRes(this MyOqlSet set, Type entityType, Func<Type, int, string> func = null)
        {
            GodError.Check(entityType == null, () => "实体类型不能为空");

            if (func == null) func = (t, v) => DbRes.GetRes(t, v);

            var columnName = entityType.DeclaringType.Name.Slice(0, -4).AsString();

            var timeColumns = new List<string>();
            var bitColumns = new List<string>();
            var EnumColumns = new Dictionary<string, Type>();
            // Bit summaries give the true/false text for boolean-like columns.
            var summarys = set.Entity.GetBitSummarys();
            var propertyInfos = entityType.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            propertyInfos.All(o =>
            {
                // Only properties present as set columns and not yet paired with a "_Res" column
                // are considered.
                if (!set.Columns.Contains(c => c.Name == o.Name)) return true;
                if (set.Columns.Contains(c => c.Name == o.Name + "_Res")) return true;
                // Categories are exclusive and checked in order: enum, then bit summary, then
                // DateTime.
                if (o.PropertyType.IsEnum)
                {
                    EnumColumns[o.Name] = o.PropertyType;
                }
                else if (summarys.Contains(s => s.Name == o.Name))
                {
                    bitColumns.Add(o.Name);
                }
                else if (o.PropertyType.FullName == "System.DateTime")
                {
                    timeColumns.Add(o.Name);
                }
                return true;
            });
            //先移除不存在的列
            EnumColumns = EnumColumns.Where(p =>
            {
                var col = set.Columns.FirstOrDefault(o => o.Name == p.Key);
                // Enum properties whose column lookup returns null are dropped; simple columns are
                // retyped as AnsiString before processing.
                if (col.IsDBNull()) return false;
                if (!col.IsSimple()) return true;
                col.DbType = System.Data.DbType.AnsiString;
                return true;
            }).ToDictionary(o => o.Key, o => o.Value);
            timeColumns = timeColumns.Where(t =>
            {
                var col = set.Columns.FirstOrDefault(o => o.Name == t);
                if (col.IsDBNull()) return false;
                // DateTime properties are kept only when their column has a date/time database
                // type.
                if (!col.DbType.DbTypeIsDateTime()) return false;
                return true;
            }).ToList();
            //处理枚举
            EnumColumns.All(enm =>
            {
                set.AddColumn(new ConstColumn(System.Data.DbType.AnsiString, enm.Key + "_Res"), (index, row) =>
                {
                    var val = row[enm.Key].AsString();
                    var TxtEnum = MyCmn.EnumHelper.ToEnum(val, enm.Value);
                    var res = string.Empty;
                    if (func != null)
                    {
                        res = func(enm.Value, TxtEnum);
                    }
                    // A non-null text also replaces the raw cell with the parsed enum value,
                    // matching the single-column overload.
                    if (res != null)
                    {
                        row[enm.Key] = TxtEnum;
                    }
                    return res.AsString();
                });
                return true;
            });
            //处理时间类型TXT
            timeColumns.All(tim =>
            {
                set.AddColumn(new ConstColumn(System.Data.DbType.AnsiString, tim + "_Res"), (index, row) =>
                {
                    var val = row[tim].AsString();
                    // Empty date cells get empty text instead of a formatted date.
                    if (!val.HasValue())
                    {
                        return string.Empty;
                    }
                    else
                        return row[tim].AsDateTime().AsMyDate().ToString();
                });
                return true;
            });
            //处理位类型
            bitColumns.All(bit =>
            {
                set.AddColumn(new ConstColumn(System.Data.DbType.AnsiString, bit + "_Res"), (index, row) =>
                {
                    var val = row[bit].AsString();
                    if (!val.HasValue())
                    {
                        return string.Empty;
                    }
                    var summary = summarys.FirstOrDefault(s => s.Name == bit);
                    // Text comes from the property's summary: TrueSummary when the value reads as
                    // true, FalseSummary otherwise, empty when no value or summary exists.
                    if (summary == null) return string.Empty;
                    if (val.AsBool()) return summary.TrueSummary;
                    return summary.FalseSummary;
                });
                return true;
            });
            return set;
        }
    }
}
