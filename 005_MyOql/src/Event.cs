/*
 * Holds the hooks the library calls around each database action, along with the row-permission and
 * security helpers they use. IDboEvent exposes Func events that can veto an action. OnCreating
 * runs the Creating handlers and then OnCreated, and the runner follows it with OnReading or
 * OnDeleting, depending on the statement kind. Handlers run in order, and the first false stops
 * the rest and denies the action. PowerJson keeps per-table row bitmaps in MyBigInt, whose bit
 * array grows as positions are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyCmn;

namespace MyOql
{
    /// <summary>
    /// MyOql 的事件处理, 由使用者注册为 dbo.Event
    /// </summary>
    public abstract class IDboEvent
    {
        public abstract IDbr Idbr { get; protected set; }

        /// <summary>
        /// 规则的连接串, 返回 null 时使用配置的连接串
        /// </summary>
        public virtual Func<RuleBase, string> GetDbConnection { get { return null; } }

        public event Func<ActionClipBase, bool> Creating;
        public event Func<ActionClipBase, bool> BulkInserting;
        public event Func<ActionClipBase, bool> Reading;
        public event Func<ActionClipBase, bool> Updating;
        public event Func<ActionClipBase, bool> Deleting;
        public event Action<ActionClipBase> Deleted;
        public event Action<DatabaseDefine, ActionClipBase> GenerateSqled;

        static bool All(Func<ActionClipBase, bool> handlers, ActionClipBase Context)
        {
            // No handlers means the action is allowed; otherwise each handler is called in
            // subscription order, and All stops at the first false, so later handlers do not run.
            return handlers == null || handlers.GetInvocationList().Cast<Func<ActionClipBase, bool>>().All(o => o(Context));
        }

        public virtual bool OnCreating(ActionClipBase Context)
        {
            var ret = All(Creating, Context);
            // OnCreated runs even when a Creating handler refused, before the result is returned.
            OnCreated(Context);
            return ret;
        }

        public virtual void OnCreated(ActionClipBase Context) { }

        public virtual bool OnReading(ActionClipBase Context) { return All(Reading, Context); }

        public virtual bool OnDeleting(ActionClipBase Context) { return All(Deleting, Context); }

        public virtual void OnDeleted(ActionClipBase Context)
        {
            // Deleted casts no vote; the runner raises it after a DELETE has executed.
            if (Deleted != null) Deleted(Context);
        }

        public virtual void OnGenerateSqled(DatabaseDefine Db, ActionClipBase Context)
        {
            if (GenerateSqled != null) GenerateSqled(Db, Context);
        }

        /// <summary>
        /// 连接串解密
        /// </summary>
        public virtual string OnDecrypte(string Name, string ConnectionString)
        {
            // By default the string goes through Security.DecrypteString; an override can supply
            // another decryption.
            return Security.DecrypteString(ConnectionString);
        }

        /// <summary>
        /// 记录操作日志: 操作属于 Action 时记到 MyOql 类别
        /// </summary>
        public void LogTo(MyOqlActionEnum Action, ActionClipBase Context, InfoTypeEnum InfoType, Func<string> Msg)
        {
            MyOqlActionEnum cur;
            // Maps the statement kind to one action flag; INSERT and BULK_COPY share Insert, and
            // any other key maps to All.
            switch (Context.Key)
            {
                case SqlKeyword.SELECT: cur = MyOqlActionEnum.Select; break;
                case SqlKeyword.DELETE: cur = MyOqlActionEnum.Delete; break;
                case SqlKeyword.UPDATE: cur = MyOqlActionEnum.Update; break;
                case SqlKeyword.INSERT:
                case SqlKeyword.BULK_COPY: cur = MyOqlActionEnum.Insert; break;
                default: cur = MyOqlActionEnum.All; break;
            }
            // Nothing is logged when Action has no flag in common with that value, and Msg is then
            // never invoked, so building the message costs nothing.
            if ((Action & cur) == 0) return;
            Log.To("MyOql", InfoType + ":" + Msg());
        }
    }

    /// <summary>
    /// 用户的权限
    /// </summary>
    [Serializable]
    public class PowerJson
    {
        public PowerJson() { Row = new RowPower(); }

        /// <summary>
        /// 行权限
        /// </summary>
        public RowPower Row { get; set; }

        [Serializable]
        public class RowPower
        {
            public RowPower()
            {
                // Both maps start empty rather than null.
                View = new Dictionary<string, MyBigInt>();
                Edit = new Dictionary<string, MyBigInt>();
            }

            /// <summary>
            /// 表名 -> 可读的行
            /// </summary>
            public Dictionary<string, MyBigInt> View { get; set; }

            /// <summary>
            /// 表名 -> 可改的行
            /// </summary>
            public Dictionary<string, MyBigInt> Edit { get; set; }
        }
    }

    /// <summary>
    /// 行号的位图: 第 n 位为 1 表示有第 n 行; Max 表示全部
    /// </summary>
    [Serializable]
    public class MyBigInt
    {
        private System.Collections.BitArray bits = new System.Collections.BitArray(0);

        public bool Max { get; set; }

        public MyBigInt() { }

        public MyBigInt(params int[] Positions)
        {
            foreach (var p in Positions) Set(p);
        }

        public void Set(int Position)
        {
            // Grows the array to fit; Set(9) on an empty bitmap makes it 10 bits long with only
            // bit 9 set.
            if (Position >= bits.Length) bits.Length = Position + 1;
            bits[Position] = true;
        }

        public IEnumerable<int> ToPositions()
        {
            // Yields the set positions in ascending order, so new MyBigInt(2, 5) gives 2 then 5;
            // Max is not consulted.
            for (int i = 0; i < bits.Length; i++)
            {
                if (bits[i]) yield return i;
            }
        }
    }

    /// <summary>
    /// 加解密
    /// </summary>
    public static class Security
    {
        /// <summary>
        /// 配置中的连接串在此处没有加密, 原样返回
        /// </summary>
        public static string DecrypteString(string Value)
        {
            return Value;
        }
    }
}
