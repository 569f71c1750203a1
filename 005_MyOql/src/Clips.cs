/*
 * Defines the expression tree that queries are built from: several kinds of column clips,
 * condition clips chained through Next, and join clips. Comparison operators, In and BitContains
 * on a column each create a WhereClip that holds the column, the operator and the value. The &
 * operator links two conditions into one chain. Because == and != on a column build conditions
 * instead of comparing, column null checks use 'is null', and equality stays reference based.
 * Clone copies a condition's column, child and following nodes, so & can extend a copy without
 * changing its left operand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MyCmn;

namespace MyOql
{
    /// <summary>
    /// Sql 关键字
    /// </summary>
    public enum SqlKeyword
    {
        None,
        SELECT,
        DELETE,
        UPDATE,
        INSERT,
        BULK_COPY,
        PROC,
        INNER_JOIN,
        LEFT_JOIN,
        RIGHT_JOIN,
        ON_FALSE,
    }

    /// <summary>
    /// 运算符与连接符
    /// </summary>
    public enum SqlOperator
    {
        Default,
        Equal,
        NotEqual,
        Greater,
        Less,
        In,
        BitContains,
        False,
        And,
    }

    /// <summary>
    /// Sql 片段
    /// </summary>
    [Serializable]
    public abstract class SqlClipBase
    {
        /// <summary>
        /// Kind of statement or join this clip belongs to; WhereClip sets it through SetKey.
        /// </summary>
        public SqlKeyword Key { get; set; }

        /// <summary>
        /// Shallow copy; WhereClip overrides it to also copy its nested clips.
        /// </summary>
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// 列
    /// </summary>
    [Serializable]
    public abstract class ColumnClip : SqlClipBase
    {
        /// <summary>
        /// 实体中的名字
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 数据库中的名字
        /// </summary>
        public string DbName { get; set; }

        public DbType DbType { get; set; }

        /// <summary>
        /// 所属的表
        /// </summary>
        public RuleBase Table { get; set; }

        /// <summary>
        /// 是否是表的列
        /// </summary>
        public bool IsSimple() { return this is SimpleColumn; }

        /// <summary>
        /// Returns a condition rather than a bool; C# requires the != pair, and &gt; must come with
        /// &lt;. A null Value is later rendered as IS NULL.
        /// </summary>
        public static WhereClip operator ==(ColumnClip Column, object Value)
        {
            return new WhereClip(Column, SqlOperator.Equal, Value);
        }

        public static WhereClip operator !=(ColumnClip Column, object Value)
        {
            return new WhereClip(Column, SqlOperator.NotEqual, Value);
        }

        public static WhereClip operator >(ColumnClip Column, object Value)
        {
            return new WhereClip(Column, SqlOperator.Greater, Value);
        }

        public static WhereClip operator <(ColumnClip Column, object Value)
        {
            return new WhereClip(Column, SqlOperator.Less, Value);
        }

        /// <summary>
        /// Values becomes the condition's value as an array; a call with no values later renders as
        /// 1=0, which matches no row.
        /// </summary>
        public WhereClip In(params object[] Values)
        {
            return new WhereClip(this, SqlOperator.In, Values);
        }

        /// <summary>
        /// 子查询
        /// </summary>
        public WhereClip In(SelectClip Select)
        {
            return new WhereClip(this, SqlOperator.In, Select);
        }

        /// <summary>
        /// 位运算包含: (列 &amp; 值) = 值
        /// </summary>
        public WhereClip BitContains(Enum Flag)
        {
            // The flag is stored as its Int64 value; with a flag of 4 the condition renders as
            // (col & p) = p, which is true only when bit 4 is set.
            return new WhereClip(this, SqlOperator.BitContains, Convert.ToInt64(Flag));
        }

        /// <summary>
        /// Equality is by reference, since == on this type builds a condition and cannot serve as a
        /// comparison.
        /// </summary>
        public override bool Equals(object obj) { return ReferenceEquals(this, obj); }

        public override int GetHashCode() { return base.GetHashCode(); }
    }

    /// <summary>
    /// 表的列
    /// </summary>
    [Serializable]
    public class SimpleColumn : ColumnClip
    {
        public int Length { get; set; }
        public int Scale { get; set; }
        public bool Nullable { get; set; }

        /// <summary>
        /// Length and Scale describe the database column's size; Nullable defaults to true.
        /// </summary>
        public SimpleColumn(RuleBase Table, DbType DbType, int Length, int Scale, string Name, string DbName, bool Nullable = true)
        {
            this.Table = Table;
            this.DbType = DbType;
            this.Length = Length;
            this.Scale = Scale;
            this.Name = Name;
            this.DbName = DbName;
            this.Nullable = Nullable;
        }
    }

    /// <summary>
    /// 常量列
    /// </summary>
    [Serializable]
    public class ConstColumn : ColumnClip
    {
        public object Value { get; set; }

        public ConstColumn(object Value)
        {
            this.Value = Value;
            // The name is the value's text, or empty for null; DbType falls back to String when
            // there is no value to take a type from.
            this.Name = ValueProc.AsString(Value, "");
            this.DbType = Value == null ? DbType.String : Value.GetType().GetDbType();
        }

        /// <summary>
        /// Builds a typed constant with a name but no Value; the SQL builder renders a null Value
        /// as NULL.
        /// </summary>
        public ConstColumn(DbType DbType, string Name)
        {
            this.DbType = DbType;
            this.Name = Name;
        }
    }

    /// <summary>
    /// 原始表达式列, Expression 中的 {0},{1}... 是 Parameter 中的各列.
    /// </summary>
    [Serializable]
    public class RawColumn : ColumnClip
    {
        public RawColumn(DbType DbType) { this.DbType = DbType; }

        /// <summary>
        /// A composite format string; the builder fills {0},{1}... from Parameter, one slot per
        /// item when Parameter is an EmbattleColumn.
        /// </summary>
        public string Expression { get; set; }

        /// <summary>
        /// 是否是聚合
        /// </summary>
        public bool IsPolymer { get; set; }

        public ColumnClip Parameter { get; set; }
    }

    /// <summary>
    /// 多列
    /// </summary>
    [Serializable]
    public class Columns : List<ColumnClip>
    {
        /// <summary>
        /// 组合成一列,作为 RawColumn 的参数
        /// </summary>
        public ColumnClip Embattle() { return new EmbattleColumn(this); }
    }

    [Serializable]
    public class EmbattleColumn : ColumnClip
    {
        /// <summary>
        /// The columns are copied into a new list; Name joins their names, so Id and Title give
        /// "Id,Title".
        /// </summary>
        public EmbattleColumn(IEnumerable<ColumnClip> Columns)
        {
            this.Items = Columns.ToList();
            this.Name = string.Join(",", Items.Select(o => o.Name));
        }

        public List<ColumnClip> Items { get; private set; }
    }

    /// <summary>
    /// 唯一键
    /// </summary>
    [Serializable]
    public class DbColumns : List<SimpleColumn>
    {
        public DbColumns(params SimpleColumn[] Columns) : base(Columns) { }
    }

    /// <summary>
    /// 条件. 一个条件是 Query Operator Value, 或括号中的 Child; 经 Linker 连接 Next.
    /// </summary>
    [Serializable]
    public class WhereClip : SqlClipBase
    {
        public WhereClip() { }

        public WhereClip(ColumnClip Query, SqlOperator Operator, object Value)
        {
            this.Query = Query;
            this.Operator = Operator;
            this.Value = Value;
        }

        public ColumnClip Query { get; set; }
        public SqlOperator Operator { get; set; }
        /// <summary>
        /// Set only through SetValue; holds a scalar, an array for In, a SelectClip for a subquery,
        /// or an Int64 for BitContains.
        /// </summary>
        public object Value { get; private set; }
        public WhereClip Child { get; set; }
        /// <summary>
        /// Link to Next; &amp; sets it to And.
        /// </summary>
        public SqlOperator Linker { get; set; }
        public WhereClip Next { get; set; }

        public void SetValue(object Value) { this.Value = Value; }

        public void SetKey(SqlKeyword Key) { this.Key = Key; }

        /// <summary>
        /// 空条件
        /// </summary>
        public bool IsNull()
        {
            // A node is empty only if it has no column and no child, is not the always-false
            // marker, and every node after it is empty too; 'is null' avoids the overloaded == on
            // ColumnClip.
            return Query is null && Child == null && Operator != SqlOperator.False && (Next == null || Next.IsNull());
        }

        /// <summary>
        /// 永假条件
        /// </summary>
        public static WhereClip GetFalse()
        {
            // Needs no column: Operator False alone makes IsNull return false, and the builder
            // renders it as 1=0.
            return new WhereClip { Operator = SqlOperator.False };
        }

        public static WhereClip operator &(WhereClip a, WhereClip b)
        {
            // An empty side is dropped, and the other side itself is returned, not a copy.
            if (a == null || a.IsNull()) return b;
            if (b == null || b.IsNull()) return a;
            //a 的副本末尾经 And 连接 b, 首节点仍是一个条件, 事件层对它的改写作用于整个条件.
            var ret = a.Clone() as WhereClip;
            // Walks to the tail of the copied chain; b is appended as it is, without being copied.
            var last = ret;
            while (last.Next != null) last = last.Next;
            last.Linker = SqlOperator.And;
            last.Next = b;
            return ret;
        }

        public override object Clone()
        {
            // Copies the column, the child and the whole Next chain recursively; Value keeps the
            // same reference.
            var ret = (WhereClip)MemberwiseClone();
            if (!(Query is null)) ret.Query = Query.Clone() as ColumnClip;
            if (Child != null) ret.Child = Child.Clone() as WhereClip;
            if (Next != null) ret.Next = Next.Clone() as WhereClip;
            return ret;
        }

        /// <summary>
        /// 遍历条件中的子查询
        /// </summary>
        public void RecusionQuery(Func<ActionClipBase, bool> Func)
        {
            // Only a Value that is an ActionClipBase counts as a subquery; when Func returns
            // false, this node's Child and Next are not visited.
            var sub = Value as ActionClipBase;
            if (sub != null && !Func(sub)) return;
            if (Child != null) Child.RecusionQuery(Func);
            if (Next != null) Next.RecusionQuery(Func);
        }

        public override bool Equals(object obj) { return ReferenceEquals(this, obj); }

        public override int GetHashCode() { return base.GetHashCode(); }
    }

    /// <summary>
    /// 连接的表
    /// </summary>
    [Serializable]
    public class JoinTableClip : SqlClipBase
    {
        public RuleBase Table { get; set; }
        /// <summary>
        /// Condition of the join's ON part.
        /// </summary>
        public WhereClip OnWhere { get; set; }
    }
}
