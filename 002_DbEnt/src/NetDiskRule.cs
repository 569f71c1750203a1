/*
 * Maps the HR_NetDisk table for the MyOql layer. NetDiskRule describes the table's thirteen
 * columns, with Id as both the primary key and the auto-increment key, and it offers lookups and
 * delete by Id. The nested Entity carries one row. Columns are created in the constructor, listed
 * in GetColumns and cloned one by one in Clone, so any added column must appear in all three.
 * FindNameById builds on FindById, and an Entity reaches the user behind CreateBy through
 * dbr.User, caching the first user found.
 */
using System;
using System.Runtime.Serialization;
using MyCmn;
using MyOql;

namespace DbEnt
{
    [global::System.Serializable, DataContract]
    public sealed class NetDiskRule : RuleBase, MyOql.ITableRule, ICloneable
    {
        /// <summary>
        /// Each column object is set in the constructor and replaced in Clone. The private setters
        /// keep outside code from swapping them.
        /// </summary>
        [DataMember]
        public SimpleColumn Id { get; private set; }
        [DataMember]
        public SimpleColumn Name { get; private set; }
        [DataMember]
        public SimpleColumn Pid { get; private set; }
        [DataMember]
        public SimpleColumn Wbs { get; private set; }
        [DataMember]
        public SimpleColumn FileID { get; private set; }
        [DataMember]
        public SimpleColumn CreateBy { get; private set; }
        [DataMember]
        public SimpleColumn CreateAt { get; private set; }
        [DataMember]
        public SimpleColumn ShareUrl { get; private set; }
        [DataMember]
        public SimpleColumn FileCount { get; private set; }
        [DataMember]
        public SimpleColumn EffectiveCount { get; private set; }
        [DataMember]
        public SimpleColumn FileStatus { get; private set; }
        [DataMember]
        public SimpleColumn ShareCount { get; private set; }
        [DataMember]
        public SimpleColumn RandomNum { get; private set; }
        /// <summary>
        /// Passes NetDisk as the base name while GetDbName reports HR_NetDisk. Id and FileID are
        /// the two columns built with false as the last argument, and the rest use true.
        /// </summary>
        public NetDiskRule()
            : base("NetDisk")
        {
            Id = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "Id", "Id", false);
            Name = new SimpleColumn(this, System.Data.DbType.AnsiString, 50, 0, "Name", "Name", true);
            // Pid is the only column whose two name arguments differ, Pid against PID, so a rename
            // must keep track of which string is which.
            Pid = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "Pid", "PID", true);
            Wbs = new SimpleColumn(this, System.Data.DbType.AnsiString, 50, 0, "Wbs", "Wbs", true);
            FileID = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "FileID", "FileID", false);
            CreateBy = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "CreateBy", "CreateBy", true);
            CreateAt = new SimpleColumn(this, System.Data.DbType.DateTime, 8, 3, "CreateAt", "CreateAt", true);
            ShareUrl = new SimpleColumn(this, System.Data.DbType.AnsiString, 100, 0, "ShareUrl", "ShareUrl", true);
            FileCount = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "FileCount", "FileCount", true);
            EffectiveCount = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "EffectiveCount", "EffectiveCount", true);
            FileStatus = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "FileStatus", "FileStatus", true);
            ShareCount = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "ShareCount", "ShareCount", true);
            RandomNum = new SimpleColumn(this, System.Data.DbType.AnsiStringFixedLength, 32, 0, "RandomNum", "RandomNum", true);
        }

        #region ITableRule 成员

        /// <summary>
        /// Returns a fresh array in constructor order, with Id first and RandomNum last.
        /// </summary>
        public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[] { this.Id, this.Name, this.Pid, this.Wbs, this.FileID, this.CreateBy, this.CreateAt, this.ShareUrl, this.FileCount, this.EffectiveCount, this.FileStatus, this.ShareCount, this.RandomNum };
        }

        public override SimpleColumn[] GetPrimaryKeys()
        {
            return new SimpleColumn[] { this.Id };
        }

        public override SimpleColumn[] GetComputeKeys()
        {
            return new SimpleColumn[] {  };
        }
        /// <summary>
        /// Id serves as the auto-increment key as well as the single primary key from
        /// GetPrimaryKeys.
        /// </summary>
        public override SimpleColumn GetAutoIncreKey()
        {
            return this.Id;
        }
        /// <summary>
        /// Returns null, while GetComputeKeys returns an empty array.
        /// </summary>
        public override DbColumns[] GetUniqueKeys()
        {
            return null;
        }
        public override string GetDbName()
        {
            return "HR_NetDisk";
        }
        public override string GetGroupName()
        {
            return "Hr";
        }
        /// <summary>
        /// Built from an empty string, the same as in NetAccountResumeRule.
        /// </summary>
        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            return new MyMyBitSummaryCollection("");
        }
        /// <summary>
        /// Id 0 short-circuits to null. Any other Id selects the matching row and maps it into a
        /// new Entity.
        /// </summary>
        public Entity FindById(int Id)
        {
            if (Id == 0) return null;
            return dboSelect.SelectWhere(this, o => o.Id == Id).ToEntity(o => new Entity());
        }
        /// <summary>
        /// Turns a missing row, including the Id 0 case, into an empty string instead of null, so
        /// callers can show the result directly.
        /// </summary>
        public string FindNameById(int Id)
        {
            var E = FindById(Id);
            if (E == null) return string.Empty;
            return E.Name;
        }
        /// <summary>
        /// Id 0 returns 0 with no delete issued. Otherwise the Id-filtered delete runs and
        /// Execute's result is passed back.
        /// </summary>
        public int DeleteById(int Id)
        {
            if (Id == 0) return 0;
            return dboRule.Delete(this, o => o.Id == Id).Execute();
        }

        #endregion

        #region ICloneable 成员

        /// <summary>
        /// Starts from a freshly constructed rule, then overwrites all thirteen columns with clones
        /// of this rule's columns. Config and DataWhere are cloned only when non-null, and _AsName
        /// and _ReConfig are assigned directly.
        /// </summary>
        public override object Clone()
        {
            var Rule = new NetDiskRule();
            if (this._Config_ != null) Rule._Config_ = this._Config_.Clone() as RuleRuntimeConfig;
            Rule._AsName = this._AsName;
            Rule._ReConfig = this._ReConfig;
            if (this.DataWhere != null)
            {
                Rule.DataWhere = this.DataWhere.Clone() as WhereClip;
            }

            Rule.Id = this.Id.Clone() as SimpleColumn;
            Rule.Name = this.Name.Clone() as SimpleColumn;
            Rule.Pid = this.Pid.Clone() as SimpleColumn;
            Rule.Wbs = this.Wbs.Clone() as SimpleColumn;
            Rule.FileID = this.FileID.Clone() as SimpleColumn;
            Rule.CreateBy = this.CreateBy.Clone() as SimpleColumn;
            Rule.CreateAt = this.CreateAt.Clone() as SimpleColumn;
            Rule.ShareUrl = this.ShareUrl.Clone() as SimpleColumn;
            Rule.FileCount = this.FileCount.Clone() as SimpleColumn;
            Rule.EffectiveCount = this.EffectiveCount.Clone() as SimpleColumn;
            Rule.FileStatus = this.FileStatus.Clone() as SimpleColumn;
            Rule.ShareCount = this.ShareCount.Clone() as SimpleColumn;
            Rule.RandomNum = this.RandomNum.Clone() as SimpleColumn;
            return Rule;
        }

        #endregion

        /// <summary>
        /// Gives a new Entity on each read and is excluded from data-contract and script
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
            public string Name { get; set; }
            [DataMember]
            public int Pid { get; set; }
            [DataMember]
            public string Wbs { get; set; }
            [DataMember]
            public int FileID { get; set; }
            [DataMember]
            public int CreateBy { get; set; }
            [DataMember]
            public DateTime CreateAt { get; set; }
            [DataMember]
            public string ShareUrl { get; set; }
            [DataMember]
            public int FileCount { get; set; }
            [DataMember]
            public int EffectiveCount { get; set; }
            [DataMember]
            public int FileStatus { get; set; }
            [DataMember]
            public int ShareCount { get; set; }
            [DataMember]
            public string RandomNum { get; set; }
            /// <summary>
            /// Recomputed from CreateAt through MyDate on each read and left out of serialization.
            /// </summary>
            [IgnoreDataMember, System.Web.Script.Serialization.ScriptIgnore]
            public string CreateAt_Res
            {
                get
                {
                    return new MyDate(this.CreateAt).ToString();
                }
            }

            #endregion

            #region 方法

            /// <summary>
            /// Holds the first non-null lookup. When dbr.User.FindById returns null for CreateBy,
            /// nothing is cached and the next call repeats the query.
            /// </summary>
            private UserRule.Entity _GetUserByCreateBy = null;
            public UserRule.Entity GetUserByCreateBy()
            {
                if (_GetUserByCreateBy != null) return _GetUserByCreateBy;
                _GetUserByCreateBy = dbr.User.FindById(CreateBy);
                return _GetUserByCreateBy;
            }
            /// <summary>
            /// Yields an empty string when no user is found for CreateBy.
            /// </summary>
            public string GetUserNameByCreateBy()
            {
                var E = GetUserByCreateBy();
                if (E == null) return string.Empty;
                return E.Name;
            }
            #endregion

            /// <summary>
            /// Delegates the copy to ValueProc.CloneEntity rather than copying properties here.
            /// </summary>
            public object Clone()
            {
                return ValueProc.CloneEntity(this);
            }
        }
    }
}
