/*
 * Converts between a flat MyOqlSet and nested CommonTreeDict trees. ToCommonTree selects the rows
 * whose parent column matches the current root value and builds each row's children by calling
 * itself with that row's ID. ToMyOqlSetTree walks a tree back into rows of a typed set, using the
 * first node's keys to choose the columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MyCmn;

namespace MyOql
{
    /// <summary>
    /// MyOql集合帮助类
    /// </summary>
    public static class MyOqlSetHelper
    {
        /// <summary>
        /// 输出树型，数据列式
        /// </summary>
        public static CommonTreeDict ToCommonTree(this MyOqlSet data, string IdKey, string PidKey, string RootValue = null)
        {
            var roots = data.Rows.Where((o) =>
            {
                // Null or missing parent values are read as "".
                var pidValue = ValueProc.AsString(o[PidKey], "");
                // Without a RootValue, the top level is the rows whose parent is empty or "0".
                if (RootValue == null)
                {
                    if (pidValue == null || pidValue == string.Empty || pidValue == "0")
                        return true;

                    return false;
                }
                else
                {
                    if (ValueProc.AsString(pidValue, "") == RootValue)
                        return true;

                    return false;
                }
            }).ToList();

            List<CommonTreeDict> children = roots.Select((o) =>
            {
                // Each root's ID becomes the next RootValue: the row with ID 5 gets, as children,
                // the rows whose parent is "5". Every level rescans all rows.
                var t = ToCommonTree(data, IdKey, PidKey, ValueProc.AsString(o[IdKey], ""));
                return dbo.TransferFromDict(o, () => t);
            }).ToList();
            // The returned node holds only Children; the root rows themselves are its children.
            return new CommonTreeDict() { Children = children };
        }

        /// <summary>
        /// 输出表格形式
        /// </summary>
        public static MyOqlSet<S> ToMyOqlSetTree<S>(this CommonTreeDict data, S entity, Func<CommonTreeDict, List<CommonTreeDict>> SubFunc) where S : RuleBase
        {
            // A single node is wrapped in a list so both overloads share one path.
            return ToMyOqlSetTree(new List<CommonTreeDict> { data }, entity, SubFunc);
        }

        /// <summary>
        /// 输出表格形式
        /// </summary>
        public static MyOqlSet<S> ToMyOqlSetTree<S>(this List<CommonTreeDict> data, S entity, Func<CommonTreeDict, List<CommonTreeDict>> SubFunc) where S : RuleBase
        {
            MyOqlSet<S> set = new MyOqlSet<S>(entity);
            List<ColumnClip> cols = new List<ColumnClip>();
            if (data.Any())
            {
                // Columns are decided from the first node's keys only.
                data.First().Keys.All(o =>
                {
                    //字段名，注意空格和中文
                    var col = entity.GetColumn(o);
                    // A column is accepted only when GetColumn returns one whose name matches the
                    // key exactly; any other key becomes a constant column holding the key text.
                    if (col.IsDBNull() == false && col.Name == o)
                    {
                        cols.Add(col);
                    }
                    else
                    {
                        //不是字段名，当作常量使用
                        cols.Add(new ConstColumn(o));
                    }
                    return true;
                });
            }
            set.Columns = cols.ToArray();
            new Recursion<CommonTreeDict>().Execute(data, SubFunc, (o) =>
            {
                // Each node that Recursion visits, including those reached through SubFunc,
                // becomes one row; ContinueSub keeps descending into children.
                set.AddRow(s => o);
                return RecursionReturnEnum.ContinueSub;
            });
            return set;
        }
    }
}
