/*
 * Maps the Log table for MyOql. The constructor builds one SimpleColumn per column (Id, Msg,
 * CreateAt), and the Get* overrides report columns and keys to the base rule. FindById and
 * DeleteById build queries through dboSelect and dboRule, and the nested Entity receives one row.
 * Clone produces a separate rule carrying the same runtime configuration, alias and where clause.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MyOql;
using System.Data;
using MyCmn;
using System.Runtime.Serialization;
using System.Web.Script.Serialization;

namespace DbEnt
{
	// 日志表
	[Serializable()]
	[DataContract()]
	public sealed class LogRule : RuleBase, ITableRule
    {
		SimpleColumn id;
		SimpleColumn msg;
		SimpleColumn createAt;
        
        /// <summary>
        /// "Log" is the name given to the base rule, while GetDbName returns "S_Log" as the
        /// database name.
        /// </summary>
        public LogRule() : base("Log")
        {
			Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
			Msg = new SimpleColumn(this, DbType.String, 500, 0, "Msg", "Msg", true);
			CreateAt = new SimpleColumn(this, DbType.DateTime, 8, 3, "CreateAt", "CreateAt", true);
		}

		// int
		[DataMember]
		public SimpleColumn Id
        {
            get { return id; }
            private set { id = value; }
        }

		// string
		[DataMember]
		public SimpleColumn Msg
        {
            get { return msg; }
            private set { msg = value; }
        }

		// DateTime
		[DataMember]
		public SimpleColumn CreateAt
        {
            get { return createAt; }
            private set { createAt = value; }
        }

		public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[] {Id, Msg, CreateAt};
        }

		public override SimpleColumn[] GetPrimaryKeys()
        {
            return new SimpleColumn[]{Id};
        }

		public override SimpleColumn[] GetComputeKeys()
        {
			return new SimpleColumn[0];
        }
		
		/// <summary>
		/// Id is both the only primary key and the auto-increment key.
		/// </summary>
		public override SimpleColumn GetAutoIncreKey()
        {
			return Id;
        }

		public override DbColumns[] GetUniqueKeys()
        {
			// Returns null rather than an empty array, so callers of GetUniqueKeys must check for
			// null.
			return null;
		}
		
		public override string GetDbName()
        {
            return "S_Log";
        }

		public override string GetGroupName()
        {
            return "";
        }
        
        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            return new MyMyBitSummaryCollection("");
        }


		/// <summary>
		/// 通过id查找记录。
		/// </summary>
		/// <param name="Id">记录标识整型值</param>
		public Entity FindById(int Id)
		{
			// An Id of 0 counts as no record: null is returned without querying.
			if(Id == 0) return null;
			return dboSelect.SelectWhere(this, o => o.Id == Id).ToEntity(o => new Entity());
		}

		public int DeleteById(int Id)
		{
			if(Id == 0) return 0;
			// Like FindById, an Id of 0 short-circuits and returns 0 without running a delete.
			return dboRule.Delete(this, o => o.Id == Id).Execute();
		}

    	/// <summary>
    	/// The new rule's constructor creates fresh columns, which are then replaced by clones of
    	/// this rule's columns; _AsName and _ReConfig are copied by assignment, while the config
    	/// and the where clause are cloned only when they are non-null.
    	/// </summary>
    	public override object Clone()
        {
            LogRule result = new LogRule();
            if(_Config_ != null) result._Config_ = _Config_.Clone() as RuleRuntimeConfig;
            result._AsName = _AsName;
            result._ReConfig = _ReConfig;
            if(DataWhere != null)
            {
                result.DataWhere = ((MyOql.SqlClipBase)(DataWhere)).Clone() as WhereClip;
            }
            
            result.Id = ((MyOql.SqlClipBase)(Id)).Clone() as SimpleColumn;
            result.Msg = ((MyOql.SqlClipBase)(Msg)).Clone() as SimpleColumn;
            result.CreateAt = ((MyOql.SqlClipBase)(CreateAt)).Clone() as SimpleColumn;
            return result;
        }


        // 实体对象
        [IgnoreDataMember, ScriptIgnore]
        public Entity _
        {
            // Returns a new Entity on every read, so changes made to it are not kept between
            // reads.
            get { return new Entity(); }
        }

		[Serializable()]
		[DataContract()]
		public class Entity
		{
			[DataMember]
			public string Var_ { get; private set; }

			public Entity() { }

			#region 字段属性
			[DataMember]
			public int Id { get; set; }
			[DataMember]
			public string Msg { get; set; }
			[DataMember]
			public DateTime CreateAt { get; set; }
			#endregion

			#region 字符串属性
			[ScriptIgnore, IgnoreDataMember]
			public string CreateAt_Res
			{
				// Formats CreateAt through MyDate; both serializers skip this property.
				get { return new MyDate(CreateAt).ToString(); }
			}
			#endregion
    
            public object Clone()
            {
                return ValueProc.CloneEntity(this);
            }
		}

	}
}
