/*
 * Holds query results as rows keyed by column name, together with the column list and the entity
 * they came from. A row can be read by ColumnClip, which looks up the column's Name. Computed
 * columns are appended to the list and filled row by row. The generic set adds filtering that
 * passes each row along with the typed entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyCmn;

namespace MyOql
{
    /// <summary>
    /// 结果集的一行: 按列名或列取值
    /// </summary>
    [Serializable]
    public class MyOqlRow : RowData
    {
        public object this[ColumnClip Column]
        {
            // Keyed by Name, not DbName, so two columns with the same Name share one cell.
            get { return this[Column.Name]; }
            set { this[Column.Name] = value; }
        }

        public new object this[string Key]
        {
            get { return base[Key]; }
            set { base[Key] = value; }
        }
    }

    /// <summary>
    /// 结果集
    /// </summary>
    [Serializable]
    public class MyOqlSet
    {
        public MyOqlSet(RuleBase Entity)
        {
            this.Entity = Entity;
            Rows = new List<MyOqlRow>();
            Columns = new ColumnClip[0];
        }

        public RuleBase Entity { get; private set; }

        public List<MyOqlRow> Rows { get; set; }

        public ColumnClip[] Columns { get; set; }

        /// <summary>
        /// 列的位置, 没有时为 -1
        /// </summary>
        public int GetColumnIndex(string Name)
        {
            // Matches Name exactly and returns the first position.
            return Array.FindIndex(Columns, o => o.Name == Name);
        }

        /// <summary>
        /// 加一个计算列, Func 由行号和行得到值
        /// </summary>
        public void AddColumn(ColumnClip Column, Func<int, MyOqlRow, string> Func)
        {
            // A new array replaces Columns with the column placed last; Func receives each row's
            // zero-based index.
            Columns = Columns.Concat(new[] { Column }).ToArray();
            for (int i = 0; i < Rows.Count; i++)
            {
                Rows[i][Column.Name] = Func(i, Rows[i]);
            }
        }

        public void AddRow(Func<MyOqlSet, IDictionary<string, object>> Func)
        {
            var row = new MyOqlRow();
            // Func receives this set, and each returned pair is written into the new row.
            foreach (var item in Func(this)) row[item.Key] = item.Value;
            Rows.Add(row);
        }
    }

    /// <summary>
    /// 某规则的结果集
    /// </summary>
    [Serializable]
    public class MyOqlSet<T> : MyOqlSet where T : RuleBase
    {
        public MyOqlSet(T Entity) : base(Entity) { }

        public new T Entity { get { return (T)base.Entity; } }

        /// <summary>
        /// 新的结果集, 只含符合条件的行
        /// </summary>
        public MyOqlSet<T> Where(Func<MyOqlRow, T, bool> Func)
        {
            // The new set shares this set's Columns array and row objects; only the Rows list is
            // new.
            var ret = new MyOqlSet<T>(Entity) { Columns = Columns };
            ret.Rows = Rows.Where(o => Func(o, Entity)).ToList();
            return ret;
        }

        public MyOqlRow FirstOrDefault(Func<MyOqlRow, T, bool> Func)
        {
            return Rows.FirstOrDefault(o => Func(o, Entity));
        }
    }
}
