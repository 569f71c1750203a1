/*
 * Describes the HR_PositionUserLinkDetail table, in group "Hr", to the MyOql rule layer. The
 * constructor builds one SimpleColumn per column and stores it through a private setter. The Get*
 * overrides then hand those same instances out as the column list, the primary key and the
 * auto-increment key. FindById and DeleteById pass this rule and an Id filter to dboSelect or
 * dboRule. The nested Entity is the row shape a select is mapped into, and Clone yields a rule
 * whose columns, config and filter are cloned rather than shared.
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
    #region PositionUserLinkDetailRule 规则类 >>

    /// <summary>
    /// PositionUserLinkDetailRule
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class PositionUserLinkDetailRule : RuleBase, ITableRule, ICloneable
    {
        /// <summary>
        /// Backing fields for the column descriptors; they are written in the constructor and
        /// otherwise only by Clone on the new instance.
        /// </summary>
        SimpleColumn _Id;
        SimpleColumn _LinkId;
        SimpleColumn _CreateAt;
        SimpleColumn _CreateBy;
        SimpleColumn _Status;
        SimpleColumn _Remark;
        SimpleColumn _ActionDateTime;
        SimpleColumn _Answer;

        public PositionUserLinkDetailRule()
            : base("PositionUserLinkDetail")
        {
          // Each column gets its DbType, two numbers (10,0 for Int32, 8,3 for DateTime, 50,0 for
          // the AnsiString Remark), its name twice and a flag that is false only for Id.
          Id = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "Id", "Id", false);
            LinkId = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "LinkId", "LinkId", true);
            CreateAt = new SimpleColumn(this, System.Data.DbType.DateTime, 8, 3, "CreateAt", "CreateAt", true);
            CreateBy = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "CreateBy", "CreateBy", true);
            Status = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "Status", "Status", true);
            Remark = new SimpleColumn(this, System.Data.DbType.AnsiString, 50, 0, "Remark", "Remark", true);
            ActionDateTime = new SimpleColumn(this, System.Data.DbType.DateTime, 8, 3, "ActionDateTime", "ActionDateTime", true);
            Answer = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "Answer", "Answer", true);

        }

        [DataMember]
        public SimpleColumn Id
        {
            get { return _Id; }
            private set { _Id = value; }
        }
        [DataMember]
        public SimpleColumn LinkId
        {
            get { return _LinkId; }
            private set { _LinkId = value; }
        }
        [DataMember]
        public SimpleColumn CreateAt
        {
            get { return _CreateAt; }
            private set { _CreateAt = value; }
        }
        [DataMember]
        public SimpleColumn CreateBy
        {
            get { return _CreateBy; }
            private set { _CreateBy = value; }
        }
        [DataMember]
        public SimpleColumn Status
        {
            get { return _Status; }
            private set { _Status = value; }
        }
        [DataMember]
        public SimpleColumn Remark
        {
            get { return _Remark; }
            private set { _Remark = value; }
        }
        [DataMember]
        public SimpleColumn ActionDateTime
        {
            get { return _ActionDateTime; }
            private set { _ActionDateTime = value; }
        }
        [DataMember]
        public SimpleColumn Answer
        {
            get { return _Answer; }
            private set { _Answer = value; }
        }
    
        /// <summary>
        /// A new array is built on each call, in declaration order; a column added to the class
        /// must also be listed here and in Clone.
        /// </summary>
        public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[] 
			{
			Id,LinkId,CreateAt,CreateBy,Status,Remark,ActionDateTime,Answer
			};
		}

        /// <summary>
        /// Id is the only key and is also what GetAutoIncreKey returns, so one column instance
        /// serves as both primary and auto-increment key.
        /// </summary>
        public override SimpleColumn[] GetPrimaryKeys()
        {
            return new SimpleColumn[] { Id };
        }

        /// <summary>
        /// No computed columns: an empty array, not null.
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
        /// Null is returned rather than an empty array, so code reading this must cope with null.
        /// </summary>
        public override DbColumns[] GetUniqueKeys()
        {
            return null;
        }

        #region 2013/11/9
        /// <summary>
        /// The physical table name, which differs from the "PositionUserLinkDetail" name given to
        /// the base constructor.
        /// </summary>
        public override string GetDbName()
        {
            return "HR_PositionUserLinkDetail";
        }

        public override string GetGroupName()
        {
            return "Hr";
        }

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
            // Zero counts as "no row" and returns null without a query; any other Id runs a select
            // filtered on o.Id == Id and maps the result through a factory that supplies a fresh
            // Entity.
            if (Id == 0) return null;
            else return dboSelect
              .SelectWhere<PositionUserLinkDetailRule>(this, o => o.Id == Id)
              .ToEntity(o => new Entity());
        }

        public int DeleteById(int Id)
        {
            // Zero returns 0 without building a delete; otherwise the delete is filtered on Id and
            // whatever Execute returns is passed back.
            if (Id == 0) return 0;
            else return dboRule
              .Delete<PositionUserLinkDetailRule>(this, o => o.Id == Id)
              .Execute();
        }
        #endregion

        #region ICloneable 成员

        public override object Clone()
        {
            // The constructor builds fresh columns, which the lines below overwrite with clones of
            // this instance's columns.
            PositionUserLinkDetailRule nObj = new PositionUserLinkDetailRule();
            // Config and DataWhere are cloned only when present; _AsName and _ReConfig are
            // assigned directly, not cloned.
            if (_Config_ != null) nObj._Config_ = _Config_.Clone() as RuleRuntimeConfig;
            nObj._AsName = _AsName;
            nObj._ReConfig = _ReConfig;
            if (DataWhere != null)
            {
                nObj.DataWhere = DataWhere.Clone() as WhereClip;
            }
            // A column left out here would keep the constructor's default descriptor instead of a
            // copy of this instance's.
            nObj.Id = this.Id.Clone() as SimpleColumn;
            nObj.LinkId = this.LinkId.Clone() as SimpleColumn;
            nObj.CreateAt = this.CreateAt.Clone() as SimpleColumn;
            nObj.CreateBy = this.CreateBy.Clone() as SimpleColumn;
            nObj.Status = this.Status.Clone() as SimpleColumn;
            nObj.Remark = this.Remark.Clone() as SimpleColumn;
            nObj.ActionDateTime = this.ActionDateTime.Clone() as SimpleColumn;
            nObj.Answer = this.Answer.Clone() as SimpleColumn;
            return nObj;
        }

        #endregion

        /// <summary>
        /// Hidden from both serializers; each read returns a new empty Entity, so nothing set on it
        /// carries to the next read.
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
            /// Properties keep their defaults: 0 for ints, null for strings, DateTime.MinValue for
            /// dates.
            /// </summary>
            public Entity()
            {
            }

			[DataMember]
            public int Id { get; set; }
            /// <summary>
            /// PositionUserLink.Id
            /// </summary>
            [DataMember]
            public int LinkId { get; set; }
            [DataMember]
            public DateTime CreateAt { get; set; }
            /// <summary>
            /// 操作人(user.Id)
            /// </summary>
            [DataMember]
            public int CreateBy { get; set; }
            /// <summary>
            /// 1.自动接受,2初试,3,复试,4通过,5待入职,6已入职,7不合适
            /// </summary>
            [DataMember]
            public int Status { get; set; }
            /// <summary>
            /// 每个步骤的备注信息
            /// </summary>
            [DataMember]
            public string Remark { get; set; }
            [DataMember]
            public DateTime ActionDateTime { get; set; }
            /// <summary>
            /// 考试结果
            /// </summary>
            [DataMember]
            public int Answer { get; set; }

            /// <summary>
            /// Recomputed from CreateAt through MyDate on every read and left out of serialization.
            /// </summary>
            [IgnoreDataMember, ScriptIgnore]
            public string CreateAt_Res
            {
                get
                {
                    return new MyDate(CreateAt).ToString();
                }
            }
            [IgnoreDataMember, ScriptIgnore]
            public string ActionDateTime_Res
            {
                get
                {
                    return new MyDate(ActionDateTime).ToString();
                }
            }

            /// <summary>
            /// Copies through ValueProc.CloneEntity typed to this Entity.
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
