/*
 * Describes the HR_CorpDownloadResume table in group "Hr" to the MyOql base class and offers typed
 * access to it. The constructor builds four column descriptors, and the overrides report column
 * order, keys and table name from them. FindById and DeleteById each turn an Id into an equality
 * condition on the Id column and run it through dboSelect or dboRule. Clone copies this rule's
 * runtime settings and columns into a new instance. The nested Entity holds one row's values plus
 * a formatted download time.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using MyOql;

namespace DbEnt
{
    /// <summary>
    /// 简历下载权限
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class CorpDownloadResumeRule : RuleBase, ITableRule, ICloneable
    {
        public CorpDownloadResumeRule()
            : base("CorpDownloadResume")
        {
            // Each column is bound to this rule; Id is created with false as the last argument and
            // the other three with true, and DownloadAt alone gets 3 as its fourth argument.
            this.Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
            this.CorpID = new SimpleColumn(this, DbType.AnsiString, 36, 0, "CorpID", "CorpID", true);
            this.ResumeID = new SimpleColumn(this, DbType.AnsiString, 36, 0, "ResumeID", "ResumeID", true);
            this.DownloadAt = new SimpleColumn(this, DbType.DateTime, 8, 3, "DownloadAt", "DownloadAt", true);
        }

        [DataMember]
        public SimpleColumn Id { get; private set; }
        [DataMember]
        public SimpleColumn CorpID { get; private set; }
        [DataMember]
        public SimpleColumn ResumeID { get; private set; }
        [DataMember]
        public SimpleColumn DownloadAt { get; private set; }

        #region IDBTable 成员

        /// <summary>
        /// The columns come back in constructor order, in a new array on each call.
        /// </summary>
        public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[] { 
			    Id, CorpID, ResumeID, DownloadAt
		    };
        }

        public override SimpleColumn[] GetPrimaryKeys()
        {
            return new SimpleColumn[] { 
			    Id
		    };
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
        /// Returns null rather than an empty array, so callers must check for null before
        /// iterating.
        /// </summary>
        public override DbColumns[] GetUniqueKeys()
        {
            return null;
        }

        public override string GetDbName()
        {
            return "HR_CorpDownloadResume";
        }

        public override string GetGroupName()
        {
            return "Hr";
        }

        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            return new MyMyBitSummaryCollection("");
        }

        #endregion

        #region 获取记录集

        /// <summary>
        /// 获取一个对象
        /// </summary>
        /// <param name="Id">编号</param>
        /// <returns>数据对象</returns>
        public Entity FindById(int Id)
        {
            // An Id of 0 returns null without running a query; FindById(5) selects the row whose
            // Id equals 5.
            if (Id == 0) return null;
            CorpDownloadResumeRule mt = this;
            return dboSelect.SelectWhere(mt, (sc) => {
				// ToEntity gets a factory that creates empty Entity objects to build the result
				// from.
				return ((ColumnClip)mt.Id == Id);}).ToEntity(new Func<CorpDownloadResumeRule, CorpDownloadResumeRule.Entity>(o => new CorpDownloadResumeRule.Entity()));
        }

        #endregion

        #region 删除记录集

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="Id">编号</param>
        /// <returns>受影响行数</returns>
        public int DeleteById(int Id)
        {
            // As in FindById, Id 0 returns 0 affected rows and sends no delete.
            if (Id == 0) return 0;
            CorpDownloadResumeRule mt = this;
            var del = dboRule.Delete(mt, (sc) => {
				return ((ColumnClip)mt.Id == Id);});
            return del.Execute();
        }

        #endregion

        #region 克隆函数

        public override object Clone()
        {
            // The constructor has already made fresh columns; the lines below replace them with
            // clones of this instance's columns.
            CorpDownloadResumeRule ret = new CorpDownloadResumeRule();
            // Config and DataWhere are cloned only when present, while _AsName and _ReConfig are
            // copied as they are, so the clone keeps the alias and filter without sharing the
            // condition object.
            if (this._Config_ != null) ret._Config_ = this._Config_.Clone() as RuleRuntimeConfig;
            ret._AsName = this._AsName;
            ret._ReConfig = this._ReConfig;
            if (this.DataWhere != null)
            {
                ret.DataWhere = this.DataWhere.Clone() as MyOql.WhereClip;
            }
            ret.Id = this.Id.Clone() as SimpleColumn;
            ret.CorpID = this.CorpID.Clone() as SimpleColumn;
            ret.ResumeID = this.ResumeID.Clone() as SimpleColumn;
            ret.DownloadAt = this.DownloadAt.Clone() as SimpleColumn;

            return ret;
        }

        #endregion

        #region 新建对象

        /// <summary>
        /// Each read returns a new empty Entity, and both serializers skip it.
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        [IgnoreDataMember]
        public Entity _ { get { return new Entity(); } }

        #endregion

        #region Dt数据对象

        [Serializable]
        [DataContract]
        public class Entity
        {
            [DataMember]
            public string Var_ { get; private set; }

            public Entity()
            {
            }

            /// <summary>
		    ///编号
		    /// </summary>
            [DataMember]
            public int Id { get; set; }    
            /// <summary>
		    ///企业ID
		    /// </summary>
            [DataMember]
            public string CorpID { get; set; }    
            /// <summary>
		    ///简历ID
		    /// </summary>
            [DataMember]
            public string ResumeID { get; set; }    
            /// <summary>
		    ///下载时间
		    /// </summary>
            [DataMember]
            public DateTime DownloadAt { get; set; }    

            #region 引申扩展列
            [System.Web.Script.Serialization.ScriptIgnore]
            [IgnoreDataMember]
            public string DownloadAt_Res
            {
                get
                {
                    // Computed from DownloadAt on every read and never serialized, so it always
                    // follows the current DownloadAt value.
                    MyCmn.MyDate date = new MyCmn.MyDate(this.DownloadAt);
                    return date.ToString();
                }
            }
            #endregion

            #region Clone函数
            public object Clone()
            {
                return MyCmn.ValueProc.CloneEntity(this);
            }
            #endregion
        }
        #endregion

    }
}
