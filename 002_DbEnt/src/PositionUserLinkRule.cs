/*
 * Maps the HR_PositionUserLink table, in group "Hr", onto MyOql column descriptors. The
 * constructor creates eight SimpleColumn objects bound to this rule, and the overrides return them
 * as the whole column set, with Id as both the single primary key and the auto-increment key.
 * FindById and DeleteById issue an Id-filtered select or delete through this rule. The nested
 * Entity holds one row's plain values. Clone builds a fresh rule and replaces its columns, config
 * and filter with copies of this one's.
 */
using System;
using MyOql;
using System.Data;
using MyCmn;
using System.Runtime.Serialization;
using System.Web.Script.Serialization;
using MongoDB.Bson;

namespace DbEnt
{
    #region PositionUserLinkRule 规则类 >>

    /// <summary>
    /// PositionUserLinkRule
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class PositionUserLinkRule : RuleBase, ITableRule, ICloneable
    {
        /// <summary>
        /// Column descriptors; set by the constructor and replaced only when Clone fills a new
        /// instance.
        /// </summary>
        SimpleColumn _Id;
        SimpleColumn _PositionID;
        SimpleColumn _PersonID;
        SimpleColumn _ResumeID;
        SimpleColumn _IsRead;
        SimpleColumn _Status;
        SimpleColumn _CreateAt;
        SimpleColumn _ReadAt;

        public PositionUserLinkRule()
            : base("PositionUserLink")
        {
          // ResumeID is the one fixed-length AnsiString column, sized 32. Dates use 8,3 and
          // integers 10,0. Only Id passes false as the last argument.
          Id = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "Id", "Id", false);
            PositionID = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "PositionID", "PositionID", true);
            PersonID = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "PersonID", "PersonID", true);
            ResumeID = new SimpleColumn(this, System.Data.DbType.AnsiStringFixedLength, 32, 0, "ResumeID", "ResumeID", true);
            IsRead = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "IsRead", "IsRead", true);
            Status = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "Status", "Status", true);
            CreateAt = new SimpleColumn(this, System.Data.DbType.DateTime, 8, 3, "CreateAt", "CreateAt", true);
            ReadAt = new SimpleColumn(this, System.Data.DbType.DateTime, 8, 3, "ReadAt", "ReadAt", true);

        }

        [DataMember]
        public SimpleColumn Id
        {
            get { return _Id; }
            private set { _Id = value; }
        }
        [DataMember]
        public SimpleColumn PositionID
        {
            get { return _PositionID; }
            private set { _PositionID = value; }
        }
        [DataMember]
        public SimpleColumn PersonID
        {
            get { return _PersonID; }
            private set { _PersonID = value; }
        }
        [DataMember]
        public SimpleColumn ResumeID
        {
            get { return _ResumeID; }
            private set { _ResumeID = value; }
        }
        [DataMember]
        public SimpleColumn IsRead
        {
            get { return _IsRead; }
            private set { _IsRead = value; }
        }
        [DataMember]
        public SimpleColumn Status
        {
            get { return _Status; }
            private set { _Status = value; }
        }
        [DataMember]
        public SimpleColumn CreateAt
        {
            get { return _CreateAt; }
            private set { _CreateAt = value; }
        }
        [DataMember]
        public SimpleColumn ReadAt
        {
            get { return _ReadAt; }
            private set { _ReadAt = value; }
        }
    
        /// <summary>
        /// A fresh array per call, in declaration order; adding a column means updating the field,
        /// constructor, property, this list and Clone together.
        /// </summary>
        public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[] 
			{
			Id,PositionID,PersonID,ResumeID,IsRead,Status,CreateAt,ReadAt
			};
		}

        /// <summary>
        /// A single-element array holding the same Id instance that GetAutoIncreKey returns.
        /// </summary>
        public override SimpleColumn[] GetPrimaryKeys()
        {
            return new SimpleColumn[] { Id };
        }

        /// <summary>
        /// An empty array, never null, since no computed columns exist.
        /// </summary>
        public override SimpleColumn[] GetComputeKeys()
        {
            return new SimpleColumn[0];
        }

        public override SimpleColumn GetAutoIncreKey()
        {
            return Id;
        }

        /// <summary>
        /// Returns null, not an empty array, when no unique keys are declared.
        /// </summary>
        public override DbColumns[] GetUniqueKeys()
        {
            return null;
        }

        #region 2013/11/9
        /// <summary>
        /// This table name differs from the "PositionUserLink" name passed to RuleBase.
        /// </summary>
        public override string GetDbName()
        {
            return "HR_PositionUserLink";
        }

        public override string GetGroupName()
        {
            return "Hr";
        }

        /// <summary>
        /// An empty bit-summary collection with no entries added.
        /// </summary>
        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            return new MyMyBitSummaryCollection("") { };
        }
        #endregion

        #region 2013/12/2

        /// <summary>
        /// 按主键查找
        /// </summary>
        public Entity FindById(int Id)
        {
            // An Id of 0 returns null without querying; for example FindById(5) selects rows where
            // Id equals 5 and maps them through a factory that supplies a new Entity.
            if (Id == 0) return null;
            else return dboSelect
              .SelectWhere<PositionUserLinkRule>(this, o => o.Id == Id)
              .ToEntity(o => new Entity());
        }

        public int DeleteById(int Id)
        {
            // An Id of 0 returns 0 with no delete sent; any other value builds an Id-filtered
            // delete on this rule and returns the result of Execute.
            if (Id == 0) return 0;
            else return dboRule
              .Delete<PositionUserLinkRule>(this, o => o.Id == Id)
              .Execute();
        }
        #endregion

        #region ICloneable 成员

        public override object Clone()
        {
            // The new instance already holds constructor-made columns; they are overwritten below.
            PositionUserLinkRule nObj = new PositionUserLinkRule();
            // _Config_ and DataWhere are cloned only when not null, while _AsName and _ReConfig
            // are copied by plain assignment.
            if (_Config_ != null) nObj._Config_ = _Config_.Clone() as RuleRuntimeConfig;
            nObj._AsName = _AsName;
            nObj._ReConfig = _ReConfig;
            if (DataWhere != null)
            {
                nObj.DataWhere = DataWhere.Clone() as WhereClip;
            }
            // Each column is replaced by a clone of this rule's column, so later changes to one
            // rule's columns do not reach the other through these properties.
            nObj.Id = this.Id.Clone() as SimpleColumn;
            nObj.PositionID = this.PositionID.Clone() as SimpleColumn;
            nObj.PersonID = this.PersonID.Clone() as SimpleColumn;
            nObj.ResumeID = this.ResumeID.Clone() as SimpleColumn;
            nObj.IsRead = this.IsRead.Clone() as SimpleColumn;
            nObj.Status = this.Status.Clone() as SimpleColumn;
            nObj.CreateAt = this.CreateAt.Clone() as SimpleColumn;
            nObj.ReadAt = this.ReadAt.Clone() as SimpleColumn;
            return nObj;
        }

        #endregion

        /// <summary>
        /// Skipped by both serializers; each access creates a new blank Entity.
        /// </summary>
        [IgnoreDataMember, ScriptIgnore]
        public Entity _
        {
            get { return new Entity(); }
        }

        #region Entity 结构 >>

        /// <summary>
        /// Entity 对象
        /// </summary>
        [Serializable]
        [DataContract]
        public class Entity
        {

            /// <summary>
            /// 行号变量，通常用于进行phpArray行变换
            /// </summary>
            [DataMember]
            public string Var_ { get; private set; }


            /// <summary>
            /// Leaves every property at its type default: 0, null or DateTime.MinValue.
            /// </summary>
            public Entity()
            {
            }

			[DataMember]
            public int Id { get; set; }
            /// <summary>
            /// 职位ID
            /// </summary>
            [DataMember]
            public int PositionID { get; set; }
            /// <summary>
            /// 人才ID
            /// </summary>
            [DataMember]
            public int PersonID { get; set; }
            /// <summary>
            /// 简历ID,关联CVJianLiModel中的objectId(不是_id,_id是_Id)
            /// </summary>
            [DataMember]
            public string ResumeID { get; set; }
            /// <summary>
            /// 已读
            /// </summary>
            [DataMember]
            public int IsRead { get; set; }
            /// <summary>
            /// 0不合适，1新简历，其它未定义
            /// </summary>
            [DataMember]
            public int Status { get; set; }
            [DataMember]
            public DateTime CreateAt { get; set; }
            [DataMember]
            public DateTime ReadAt { get; set; }

            /// <summary>
            /// Derived from CreateAt through MyDate on every read and excluded from serialization,
            /// so it never round-trips.
            /// </summary>
            [IgnoreDataMember, ScriptIgnore]
            public string CreateAt_Res
            {
                get
                {
                    return new MyDate(CreateAt).ToString();
                }
            }
            /// <summary>
            /// Same as CreateAt_Res but for ReadAt; an unset ReadAt is formatted from
            /// DateTime.MinValue.
            /// </summary>
            [IgnoreDataMember, ScriptIgnore]
            public string ReadAt_Res
            {
                get
                {
                    return new MyDate(ReadAt).ToString();
                }
            }

            /// <summary>
            /// Delegates to ValueProc.CloneEntity typed to this Entity.
            /// </summary>
            public object Clone()
            {
                return ValueProc.CloneEntity<Entity>(this);
            }
        }



        #endregion
    }

    #endregion
}
