/*
 * Describes the HR_Resume_History table to the MyOql layer. The constructor builds one column
 * descriptor per field, and the Get* overrides report which of those columns form the full list,
 * the key and the auto-increment key. FindById and DeleteById query through that description and
 * map rows to the nested Entity. Clone yields an independent rule by cloning its config, filter
 * and columns.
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
    /// 简历历史记录规则
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class ResumeHistoryRule : RuleBase, ITableRule
    {
        /// <summary>
        /// Each column is given this rule as its owner, so the columns built here belong to this
        /// instance; Clone later overwrites them with clones of another instance's columns.
        /// </summary>
        public ResumeHistoryRule()
            : base("ResumeHistory")
        {
            Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
            ClientIp = new SimpleColumn(this, DbType.AnsiString, 50, 0, "ClientIp", "ClientIp", true);
            ResumeID = new SimpleColumn(this, DbType.AnsiStringFixedLength, 32, 0, "ResumeID", "ResumeID", true);
            CreateAt = new SimpleColumn(this, DbType.DateTime, 8, 3, "CreateAt", "CreateAt", true);
            UserID = new SimpleColumn(this, DbType.Int32, 10, 0, "UserID", "UserID", true);

        }

        [DataMember]
        public SimpleColumn Id { get; private set; }

        [DataMember]
        public SimpleColumn ClientIp { get; private set; }

        [DataMember]
        public SimpleColumn ResumeID { get; private set; }

        [DataMember]
        public SimpleColumn CreateAt { get; private set; }

        [DataMember]
        public SimpleColumn UserID { get; private set; }

        /// <summary>
        /// Builds a new array on every call from the current property values, so it reflects any
        /// columns swapped in by Clone.
        /// </summary>
        public override SimpleColumn[] GetColumns()
        {
            return new[] { Id, ClientIp, ResumeID, CreateAt, UserID };
        }

        public override SimpleColumn[] GetPrimaryKeys()
        {
            return new[] { Id };
        }

        public override SimpleColumn[] GetComputeKeys()
        {
            return new SimpleColumn[] { };
        }

        /// <summary>
        /// Id is both the single primary key and the auto-increment key.
        /// </summary>
        public override SimpleColumn GetAutoIncreKey()
        {
            return Id;
        }
        /// <summary>
        /// Returns null rather than an empty array, unlike GetComputeKeys.
        /// </summary>
        public override DbColumns[] GetUniqueKeys()
        {
            return null;
        }

        /// <summary>
        /// The physical table name differs from the rule name "ResumeHistory" passed to the base
        /// constructor.
        /// </summary>
        public override string GetDbName()
        {
            return "HR_Resume_History";
        }

        public override string GetGroupName()
        {
            return "Hr";
        }

        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            return new MyMyBitSummaryCollection("");
        }

        /// <summary>
        /// An Id of 0 returns null without querying; any other value, negatives included, runs a
        /// select filtered on Id and maps the result to Entity.
        /// </summary>
        public Entity FindById(int Id)
        {
            if (Id == 0) return null;
            return dboSelect.SelectWhere(this, o => o.Id == Id).ToEntity<Entity>(o => new Entity());
        }

        /// <summary>
        /// DeleteById(0) returns 0 without touching the database; otherwise the delete executes and
        /// its result is returned.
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
            public string ClientIp { get; set; }

            [DataMember]
            public string ResumeID { get; set; }

            [DataMember]
            public DateTime CreateAt { get; set; }

            /// <summary>
            /// Excluded from both DataContract and JavaScriptSerializer output, so it is recomputed
            /// from CreateAt on every read and never round-trips.
            /// </summary>
            [IgnoreDataMember]
            [ScriptIgnore]
            public string CreateAt_Res
            {
                get
                {
                    return new MyDate(CreateAt).ToString();
                }
            }

            [DataMember]
            public int UserID { get; set; }


            public object Clone()
            {
                return ValueProc.CloneEntity(this);
            }

        }

        /// <summary>
        /// The new rule's constructor builds its own columns, then each one is overwritten with a
        /// clone of this rule's column; _Config_ and DataWhere are cloned only when non-null, while
        /// _AsName and _ReConfig are assigned directly.
        /// </summary>
        public override object Clone()
        {
            var rule = new ResumeHistoryRule();
            if (null != _Config_) rule._Config_ = _Config_.Clone() as RuleRuntimeConfig;
            rule._AsName = _AsName;
            rule._ReConfig = _ReConfig;
            if (null != DataWhere)
            {
                rule.DataWhere = DataWhere.Clone() as WhereClip;
            }
            rule.Id = Id.Clone() as SimpleColumn;
            rule.ClientIp = ClientIp.Clone() as SimpleColumn;
            rule.ResumeID = ResumeID.Clone() as SimpleColumn;
            rule.CreateAt = CreateAt.Clone() as SimpleColumn;
            rule.UserID = UserID.Clone() as SimpleColumn;
            return rule;
        }
        /// <summary>
        /// Hands out a fresh Entity on every access; both ignore attributes keep serializers from
        /// reading it.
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
