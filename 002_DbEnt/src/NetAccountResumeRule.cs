/*
 * Maps the HR_NetAccountResume table for the MyOql layer. NetAccountResumeRule describes the
 * table's five columns and its keys, and it offers lookup and delete by Id. The nested Entity
 * holds one row. The columns are created in the constructor, listed in GetColumns and cloned one
 * by one in Clone, so an added column must appear in all three places. FindById selects through
 * dboSelect and maps the row into a new Entity, and that Entity follows NetID to the account rule
 * and caches what it finds.
 */
using System;
using System.Runtime.Serialization;
using MyCmn;
using MyOql;

namespace DbEnt
{
    [global::System.Serializable, DataContract]
    public sealed class NetAccountResumeRule : RuleBase, MyOql.ITableRule, ICloneable
    {
        [DataMember]
        public SimpleColumn Id { get; private set; }
        [DataMember]
        public SimpleColumn NetID { get; private set; }
        [DataMember]
        public SimpleColumn FileUrl { get; private set; }
        [DataMember]
        public SimpleColumn ResumeID { get; private set; }
        [DataMember]
        public SimpleColumn CreatAt { get; private set; }
        /// <summary>
        /// Passes NetAccountResume to the base while GetDbName reports HR_NetAccountResume. Each
        /// column is bound to this rule with its DbType and two names, which match for every column
        /// here.
        /// </summary>
        public NetAccountResumeRule()
            : base("NetAccountResume")
        {
            Id = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "Id", "Id", false);
            NetID = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "NetID", "NetID", true);
            FileUrl = new SimpleColumn(this, System.Data.DbType.AnsiString, 100, 0, "FileUrl", "FileUrl", true);
            ResumeID = new SimpleColumn(this, System.Data.DbType.AnsiStringFixedLength, 32, 0, "ResumeID", "ResumeID", true);
            CreatAt = new SimpleColumn(this, System.Data.DbType.DateTime, 8, 3, "CreatAt", "CreatAt", true);
        }

        #region ITableRule 成员

        /// <summary>
        /// Builds a new array on each call, in the same order the constructor creates the columns.
        /// </summary>
        public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[] { this.Id, this.NetID, this.FileUrl, this.ResumeID, this.CreatAt };
        }

        public override SimpleColumn[] GetPrimaryKeys()
        {
            return new SimpleColumn[] { this.Id };
        }

        public override SimpleColumn[] GetComputeKeys()
        {
            return new SimpleColumn[] {  };
        }
        public override SimpleColumn GetAutoIncreKey()
        {
            return this.Id;
        }
        /// <summary>
        /// Returns null, not an empty array as GetComputeKeys does, so callers must check for null.
        /// </summary>
        public override DbColumns[] GetUniqueKeys()
        {
            return null;
        }
        public override string GetDbName()
        {
            return "HR_NetAccountResume";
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
        /// An Id of 0 returns null without querying. Any other Id selects the matching row and maps
        /// it into a fresh Entity.
        /// </summary>
        public Entity FindById(int Id)
        {
            if (Id == 0) return null;
            return dboSelect.SelectWhere(this, o => o.Id == Id).ToEntity(o => new Entity());
        }
        /// <summary>
        /// An Id of 0 returns 0 without touching the database. Otherwise the Id-filtered delete
        /// runs and its Execute result is returned.
        /// </summary>
        public int DeleteById(int Id)
        {
            if (Id == 0) return 0;
            return dboRule.Delete(this, o => o.Id == Id).Execute();
        }

        #endregion

        #region ICloneable 成员

        /// <summary>
        /// The new rule already has its own columns from the constructor, but each one is then
        /// replaced by a clone of this rule's column. Config and DataWhere are cloned only when
        /// set, while _AsName and _ReConfig are copied by plain assignment.
        /// </summary>
        public override object Clone()
        {
            var Rule = new NetAccountResumeRule();
            if (this._Config_ != null) Rule._Config_ = this._Config_.Clone() as RuleRuntimeConfig;
            Rule._AsName = this._AsName;
            Rule._ReConfig = this._ReConfig;
            if (this.DataWhere != null)
            {
                Rule.DataWhere = this.DataWhere.Clone() as WhereClip;
            }

            Rule.Id = this.Id.Clone() as SimpleColumn;
            Rule.NetID = this.NetID.Clone() as SimpleColumn;
            Rule.FileUrl = this.FileUrl.Clone() as SimpleColumn;
            Rule.ResumeID = this.ResumeID.Clone() as SimpleColumn;
            Rule.CreatAt = this.CreatAt.Clone() as SimpleColumn;
            return Rule;
        }

        #endregion

        /// <summary>
        /// Returns a new Entity on every read and is kept out of both data-contract and script
        /// serialization.
        /// </summary>
        [IgnoreDataMember, System.Web.Script.Serialization.ScriptIgnore]
        public Entity _
        {
            get
            {
                return new Entity();
            }
        }

        [global::System.Serializable, DataContract]
        public class Entity
        {
            #region 字段

            [DataMember]
            public string Var_ { get; private set; }

            [DataMember]
            public int Id { get; set; }
            [DataMember]
            public int NetID { get; set; }
            [DataMember]
            public string FileUrl { get; set; }
            [DataMember]
            public string ResumeID { get; set; }
            [DataMember]
            public DateTime CreatAt { get; set; }
            /// <summary>
            /// Formats CreatAt through MyDate anew on each read and is not serialized.
            /// </summary>
            [IgnoreDataMember, System.Web.Script.Serialization.ScriptIgnore]
            public string CreatAt_Res
            {
                get
                {
                    return new MyDate(this.CreatAt).ToString();
                }
            }

            #endregion

            #region 方法

            /// <summary>
            /// Caches only a non-null result. If FindById finds no account for NetID, the field
            /// stays null and every later call queries again.
            /// </summary>
            private NetAccountRule.Entity _GetNetAccountByNetID = null;
            public NetAccountRule.Entity GetNetAccountByNetID()
            {
                if (_GetNetAccountByNetID != null) return _GetNetAccountByNetID;
                _GetNetAccountByNetID = dbr.Hr.NetAccount.FindById(NetID);
                return _GetNetAccountByNetID;
            }
            /// <summary>
            /// Returns an empty string rather than null when no account is found.
            /// </summary>
            public string GetNetAccountNameByNetID()
            {
                var E = GetNetAccountByNetID();
                if (E == null) return string.Empty;
                return E.Name;
            }
            #endregion

            /// <summary>
            /// Hands the copy to ValueProc.CloneEntity instead of copying each property here.
            /// </summary>
            public object Clone()
            {
                return ValueProc.CloneEntity(this);
            }
        }
    }
}
