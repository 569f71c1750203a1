/*
 * Describes the HR_ShareResumeLink table to the MyOql layer. The constructor builds the column
 * descriptors, and the overrides report the full column list, with Id as both primary key and
 * auto-increment key. GetBitSummarys passes "Status=" instead of the empty string the other resume
 * rules pass. FindById and DeleteById work through this description, and Clone produces a separate
 * rule with cloned config, filter and columns.
 */
using System;
using System.Data;
using MyCmn;
using System.Web.Script.Serialization;
using System.Runtime.Serialization;

using MyOql;
using System.Data.SqlClient;
using System.Data.Common;

namespace DbEnt
{
    /// <summary>
    /// 共享简历链接规则
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class ShareResumeLinkRule : RuleBase, ITableRule
    {
        public ShareResumeLinkRule()
            : base("ShareResumeLink")
        {
            // Each column takes this rule as owner; Clone swaps in clones from another instance
            // afterwards.
            Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
            NetDiskID = new SimpleColumn(this, DbType.Int32, 10, 0, "NetDiskID", "NetDiskID", true);
            LinkSrc = new SimpleColumn(this, DbType.AnsiString, 200, 0, "LinkSrc", "LinkSrc", true);
            Password = new SimpleColumn(this, DbType.AnsiString, 50, 0, "Password", "Password", true);
            // The only Boolean column, and the column named in the "Status=" text given to
            // GetBitSummarys.
            Status = new SimpleColumn(this, DbType.Boolean, 1, 0, "Status", "Status", true);

        }

        [DataMember]
        public SimpleColumn Id { get; private set; }

        [DataMember]
        public SimpleColumn NetDiskID { get; private set; }

        [DataMember]
        public SimpleColumn LinkSrc { get; private set; }

        [DataMember]
        public SimpleColumn Password { get; private set; }

        [DataMember]
        public SimpleColumn Status { get; private set; }

        /// <summary>
        /// Creates a new array on each call from the current properties, so columns replaced by
        /// Clone are picked up.
        /// </summary>
        public override SimpleColumn[] GetColumns()
        {
            return new[] { Id, NetDiskID, LinkSrc, Password, Status };
        }

        public override SimpleColumn[] GetPrimaryKeys()
        {
            return new[] { Id };
        }

        public override SimpleColumn[] GetComputeKeys()
        {
            return new SimpleColumn[] { };
        }

        public override SimpleColumn GetAutoIncreKey()
        {
            return Id;
        }
        /// <summary>
        /// Returns null, whereas GetComputeKeys returns an empty array.
        /// </summary>
        public override DbColumns[] GetUniqueKeys()
        {
            return null;
        }

        public override string GetDbName()
        {
            return "HR_ShareResumeLink";
        }

        public override string GetGroupName()
        {
            return "Hr";
        }

        /// <summary>
        /// The argument names Status, where ResumeHistoryRule and ResumeRelationRule pass an empty
        /// string.
        /// </summary>
        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            return new MyMyBitSummaryCollection("Status=");
        }

        /// <summary>
        /// Id 0 returns null without a query; any other Id is selected and mapped to Entity.
        /// </summary>
        public Entity FindById(int Id)
        {
            if (Id == 0) return null;
            return dboSelect.SelectWhere(this, o => o.Id == Id).ToEntity<Entity>(o => new Entity());
        }

        /// <summary>
        /// For Id 0 this returns 0 and issues no delete; otherwise the executed delete's result is
        /// returned.
        /// </summary>
        public int DeleteById(int Id)
        {
            if (Id == 0) return 0;
            return dboRule.Delete(this, o => o.Id == Id).Execute();
        }

        [Serializable]
        [DataContract]
        public class Entity
        {
            [DataMember]
            public string Var_ { get; private set; }


            [DataMember]
            public int Id { get; set; }

            [DataMember]
            public int NetDiskID { get; set; }

            [DataMember]
            public string LinkSrc { get; set; }

            [DataMember]
            public string Password { get; set; }

            [DataMember]
            public bool Status { get; set; }


            public object Clone()
            {
                return ValueProc.CloneEntity(this);
            }

        }

        /// <summary>
        /// After the constructor creates default columns, each is overwritten with a clone of this
        /// rule's column; _Config_ and DataWhere are cloned only if non-null.
        /// </summary>
        public override object Clone()
        {
            var rule = new ShareResumeLinkRule();
            if (null != _Config_) rule._Config_ = _Config_.Clone() as RuleRuntimeConfig;
            rule._AsName = _AsName;
            rule._ReConfig = _ReConfig;
            if (null != DataWhere)
            {
                rule.DataWhere = DataWhere.Clone() as WhereClip;
            }
            rule.Id = Id.Clone() as SimpleColumn;
            rule.NetDiskID = NetDiskID.Clone() as SimpleColumn;
            rule.LinkSrc = LinkSrc.Clone() as SimpleColumn;
            rule.Password = Password.Clone() as SimpleColumn;
            rule.Status = Status.Clone() as SimpleColumn;
            return rule;
        }
        /// <summary>
        /// Produces a new, empty Entity on every read, skipped by both serializers.
        /// </summary>
        [IgnoreDataMember, ScriptIgnore]
        public Entity _
        {
            get
            {
                return new Entity();
            }
        }


    }
}
