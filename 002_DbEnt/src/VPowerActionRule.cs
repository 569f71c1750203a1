/*
 * Maps the VPowerAction view for MyOql, with Id, Controller, Action and Button columns. Unlike the
 * table rules, it does not implement ITableRule, declares no primary, unique or auto-increment
 * key, and offers no FindById or DeleteById. The Get* overrides report this to the base rule,
 * Clone copies the configuration, alias, where clause and columns, and Entity holds one row.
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
	// 权限视图
	[Serializable()]
	[DataContract()]
	public sealed class VPowerActionRule : RuleBase
    {
		SimpleColumn id;
		SimpleColumn controller;
		SimpleColumn action;
		SimpleColumn button;
        
        public VPowerActionRule() : base("VPowerAction")
        {
			// Id is still a column but is not a key here, because GetPrimaryKeys returns an empty
			// array.
			Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
			Controller = new SimpleColumn(this, DbType.AnsiString, 50, 0, "Controller", "Controller", true);
			Action = new SimpleColumn(this, DbType.AnsiString, 50, 0, "Action", "Action", true);
			Button = new SimpleColumn(this, DbType.AnsiString, 50, 0, "Button", "Button", true);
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
		public SimpleColumn Controller
        {
            get { return controller; }
            private set { controller = value; }
        }

		// string
		[DataMember]
		public SimpleColumn Action
        {
            get { return action; }
            private set { action = value; }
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
            return new SimpleColumn[] {Id, Controller, Action, Button};
        }

		public override SimpleColumn[] GetPrimaryKeys()
        {
            return new SimpleColumn[0];
        }

		public override SimpleColumn[] GetComputeKeys()
        {
			return new SimpleColumn[0];
        }
		
		public override SimpleColumn GetAutoIncreKey()
        {
			// There is no auto-increment column, matching the empty primary key list.
			return null;
        }

		public override DbColumns[] GetUniqueKeys()
        {
			// Null for no unique keys sits next to an empty array for no primary keys, so callers
			// must handle both forms of none.
			return null;
		}
		
		public override string GetDbName()
        {
            // The database name equals the rule name given to the base constructor, with no
            // prefix.
            return "VPowerAction";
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
    	/// Builds a new VPowerActionRule, then swaps in clones of all four columns; _AsName and
    	/// _ReConfig are assigned directly.
    	/// </summary>
    	public override object Clone()
        {
            VPowerActionRule result = new VPowerActionRule();
            if(_Config_ != null) result._Config_ = _Config_.Clone() as RuleRuntimeConfig;
            result._AsName = _AsName;
            result._ReConfig = _ReConfig;
            if(DataWhere != null)
            {
                result.DataWhere = ((MyOql.SqlClipBase)(DataWhere)).Clone() as WhereClip;
            }
            
            result.Id = ((MyOql.SqlClipBase)(Id)).Clone() as SimpleColumn;
            result.Controller = ((MyOql.SqlClipBase)(Controller)).Clone() as SimpleColumn;
            result.Action = ((MyOql.SqlClipBase)(Action)).Clone() as SimpleColumn;
            result.Button = ((MyOql.SqlClipBase)(Button)).Clone() as SimpleColumn;
            return result;
        }


        // 实体对象
        [IgnoreDataMember, ScriptIgnore]
        public Entity _
        {
            // Returns a new Entity on every read.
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
			public string Controller { get; set; }
			[DataMember]
			public string Action { get; set; }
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
