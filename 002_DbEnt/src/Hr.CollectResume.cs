/*
 * Describes the table HR_CollectResume in group Hr to the MyOql layer, in the same shape as the
 * annex rule. Six SimpleColumn instances are bound in the constructor and returned by the key and
 * column lookups, alongside helpers to find and delete by Id and a nested Entity that results map
 * into. FindById and DeleteById treat Id 0 as no row and skip the database. Clone copies the
 * runtime config, alias, filter and every column, so the copy does not share them with the
 * original.
 */
using System;
using MyOql;
using System.Data;
using MyCmn;
using System.Web;
using System.Web.Mvc;
using MongoDB.Bson;

namespace DbEnt
{
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public sealed class CollectResumeRule : RuleBase, ITableRule, ICloneable
    {
        /// <summary>
        /// ResumeID is the only fixed-length string column, 32 wide, while Summary allows 2000; Id
        /// is the only column whose trailing flag is false.
        /// </summary>
        public CollectResumeRule()
            : base("CollectResume")
        { 
            //构造
            Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
            CreateBy = new SimpleColumn(this, DbType.Int32, 10, 0, "CreateBy", "CreateBy", true);
            ResumeID = new SimpleColumn(this, DbType.AnsiStringFixedLength, 32, 0, "ResumeID", "ResumeID", true);
            Status = new SimpleColumn(this, DbType.Boolean, 1, 0, "Status", "Status", true);
            UpdateAt = new SimpleColumn(this, DbType.DateTime, 8, 3, "UpdateAt", "UpdateAt", true);
            Summary = new SimpleColumn(this, DbType.AnsiString, 2000, 0, "Summary", "Summary", true);
        }

        #region Columns
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn Id { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn CreateBy { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn ResumeID { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn Status { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn UpdateAt { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn Summary { get; private set; }
        #endregion

        /// <summary>
        /// Builds a new array per call in constructor order; a new column must be added here, in
        /// the constructor and in Clone.
        /// </summary>
        public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[] { Id, 
                CreateBy, 
                ResumeID, 
                Status, 
                UpdateAt, 
                Summary};
        }

        public override SimpleColumn[] GetPrimaryKeys()
        {
            return new SimpleColumn[] { Id };
        }

        public override SimpleColumn[] GetComputeKeys()
        {
            return new SimpleColumn[] { };
        }

        /// <summary>
        /// Id serves both as the single primary key and as the auto-increment key.
        /// </summary>
        public override SimpleColumn GetAutoIncreKey()
        {
            return Id;
        }

        /// <summary>
        /// Returns null, not the empty array that GetComputeKeys gives, so callers must check for
        /// null.
        /// </summary>
        public override DbColumns[] GetUniqueKeys()
        {
            return null;
        }

        public override string GetDbName()
        {
            return "HR_CollectResume";
        }

        public override string GetGroupName()
        {
            return "Hr";
        }

        /// <summary>
        /// Names Status, the rule's single Boolean column, in the bit summary text.
        /// </summary>
        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            return new MyMyBitSummaryCollection(@"Status=");
        }

        /// <summary>
        /// Id 0 returns null with no query. Otherwise the ColumnClip cast makes == produce a where
        /// clause on Id, and the matched row is mapped into a new Entity.
        /// </summary>
        public Entity FindById(int Id)
        {
            if (Id == 0)
                return null;
            return dboSelect.SelectWhere(this, o => ((ColumnClip)o.Id) == Id).ToEntity<Entity>(o => new Entity());
        }

        /// <summary>
        /// Id 0 returns 0 with no delete; otherwise rows matching Id are deleted and Execute's
        /// result is returned.
        /// </summary>
        public int DeleteById(int Id)
        {
            if (Id == 0)
                return 0;
            return dboRule.Delete(this, o => ((ColumnClip)o.Id) == Id).Execute();
        }

        /// <summary>
        /// The copy's constructor-made columns are overwritten with clones of this rule's columns,
        /// and config and filter are cloned only if non-null.
        /// </summary>
        public override object Clone()
        {
            var newRule = new CollectResumeRule();
            if (_Config_ != null)
                newRule._Config_ = _Config_.Clone() as MyOql.RuleRuntimeConfig;
            newRule._AsName = _AsName;
            newRule._ReConfig = _ReConfig;
            if (DataWhere != null)
            {
                newRule.DataWhere = DataWhere.Clone() as MyOql.WhereClip;
            }
            newRule.Id = Id.Clone() as SimpleColumn;
            newRule.CreateBy = CreateBy.Clone() as SimpleColumn;
            newRule.ResumeID = ResumeID.Clone() as SimpleColumn;
            newRule.Status = Status.Clone() as SimpleColumn;
            newRule.UpdateAt = UpdateAt.Clone() as SimpleColumn;
            newRule.Summary = Summary.Clone() as SimpleColumn;
           
            return newRule;
        }


        /// <summary>
        /// Returns a new, empty Entity on every read and is hidden from both serializers.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        [System.Web.Script.Serialization.ScriptIgnore]
        public Entity _
        {
            get
            {
                return new Entity();
            }
        }

        /// <summary>
        /// Row shape that FindById fills; each property is a serialized data member over a private
        /// field.
        /// </summary>
        [Serializable]
        [System.Runtime.Serialization.DataContract]
        public class Entity
        {
            [System.Runtime.Serialization.DataMember]
            public string Var_ { get; private set; }

            public Entity()
            {
            }
        
            private int _Id ;
            [System.Runtime.Serialization.DataMember]
            public int Id
            { get { return _Id; } set { _Id = value; } }

            private int _CreateBy ;
            [System.Runtime.Serialization.DataMember]
            public int CreateBy
            { get { return _CreateBy; } set { _CreateBy = value; } }

            private string _ResumeID ;
            [System.Runtime.Serialization.DataMember]
            public string ResumeID
            { get { return _ResumeID; } set { _ResumeID = value; } }

            private bool _Status ;
            [System.Runtime.Serialization.DataMember]
            public bool Status
            { get { return _Status; } set { _Status = value; } }

            private DateTime _UpdateAt ;
            [System.Runtime.Serialization.DataMember]
            public DateTime UpdateAt
            { get { return _UpdateAt; } set { _UpdateAt = value; } }

            private string _Summary ;
            [System.Runtime.Serialization.DataMember]
            public string Summary
            { get { return _Summary; } set { _Summary = value; } }

        #region PropertyExtensions
        /// <summary>
        ///  UpdateAt_Extensions
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public string UpdateAt_Res
        {
            // Formats UpdateAt with MyDate on each read; the ignore attributes keep it out of
            // serialized output.
            get
            {
                return new MyDate(this.UpdateAt).ToString();
            }
        }
        #endregion

        /// <summary>
        /// Copies through ValueProc.CloneEntity; the class exposes Clone without implementing
        /// ICloneable.
        /// </summary>
        public object Clone()
        {
            return ValueProc.CloneEntity(this);
        }
        }
    }
}
