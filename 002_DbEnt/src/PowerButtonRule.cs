/*
 * Maps the PowerButton table, with Id, ActionID and Button columns, for MyOql. The constructor
 * builds the columns, and the Get* overrides tell the base rule which of them are keys. FindById
 * and DeleteById query by Id through dboSelect and dboRule, and the nested Entity receives one
 * row. Clone copies the rule together with its configuration, alias and where clause.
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
	// 权限按钮表
	[Serializable()]
	[DataContract()]
	public sealed class PowerButtonRule : RuleBase, ITableRule
    {
		SimpleColumn id;
		SimpleColumn actionID;
		SimpleColumn button;
        
        public PowerButtonRule() : base("PowerButton")
        {
			Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
			ActionID = new SimpleColumn(this, DbType.Int32, 10, 0, "ActionID", "ActionID", true);
			// Button is declared as DbType.AnsiString of length 50, a non-Unicode string type,
			// unlike the String columns used for free text elsewhere.
			Button = new SimpleColumn(this, DbType.AnsiString, 50, 0, "Button", "Button", true);
		}

		// int
		[DataMember]
		public SimpleColumn Id
        {
            get { return id; }
            private set { id = value; }
        }

		// int
		[DataMember]
		public SimpleColumn ActionID
        {
            get { return actionID; }
            private set { actionID = value; }
        }

		// string
		[DataMember]
		public SimpleColumn Button
        {
            get { return button; }
            private set { button = value; }
        }

		public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[] {Id, ActionID, Button};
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
		/// Id serves as the single primary key and also as the auto-increment key.
		/// </summary>
		public override SimpleColumn GetAutoIncreKey()
        {
			return Id;
        }

		public override DbColumns[] GetUniqueKeys()
        {
			// Null, not an empty array, means no unique keys, so code reading this must check for
			// null.
			return null;
		}
		
		public override string GetDbName()
        {
            return "S_PowerButton";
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
			// An Id of 0 returns null without a query; otherwise ToEntity fills a new Entity from
			// the selected row.
			if(Id == 0) return null;
			return dboSelect.SelectWhere(this, o => o.Id == Id).ToEntity(o => new Entity());
		}

		public int DeleteById(int Id)
		{
			// An Id of 0 returns 0 without issuing the delete.
			if(Id == 0) return 0;
			return dboRule.Delete(this, o => o.Id == Id).Execute();
		}

    	/// <summary>
    	/// Cloned columns replace the ones the new instance built in its constructor; the config
    	/// and the where clause are cloned only when present.
    	/// </summary>
    	public override object Clone()
        {
            PowerButtonRule result = new PowerButtonRule();
            if(_Config_ != null) result._Config_ = _Config_.Clone() as RuleRuntimeConfig;
            result._AsName = _AsName;
            result._ReConfig = _ReConfig;
            if(DataWhere != null)
            {
                result.DataWhere = ((MyOql.SqlClipBase)(DataWhere)).Clone() as WhereClip;
            }
            
            result.Id = ((MyOql.SqlClipBase)(Id)).Clone() as SimpleColumn;
            result.ActionID = ((MyOql.SqlClipBase)(ActionID)).Clone() as SimpleColumn;
            result.Button = ((MyOql.SqlClipBase)(Button)).Clone() as SimpleColumn;
            return result;
        }


        // 实体对象
        [IgnoreDataMember, ScriptIgnore]
        public Entity _
        {
            // Each read yields a fresh Entity.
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
			public int ActionID { get; set; }
			[DataMember]
			public string Button { get; set; }
			#endregion
    
            public object Clone()
            {
                return ValueProc.CloneEntity(this);
            }
		}

	}
}
