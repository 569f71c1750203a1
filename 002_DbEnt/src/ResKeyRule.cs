/*
 * Maps the ResKey table, with Id and Key columns, for MyOql, following the same shape as the other
 * table rules. The constructor builds the columns, and the Get* overrides report the keys.
 * FindById and DeleteById query by Id, Clone copies the config, alias, where clause and columns,
 * and Entity holds one row.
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
	// 资源键表
	[Serializable()]
	[DataContract()]
	public sealed class ResKeyRule : RuleBase, ITableRule
    {
		SimpleColumn id;
		SimpleColumn key;
        
        public ResKeyRule() : base("ResKey")
        {
			Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
			// Key is a non-Unicode AnsiString column of length 250.
			Key = new SimpleColumn(this, DbType.AnsiString, 250, 0, "Key", "Key", true);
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
		public SimpleColumn Key
        {
            get { return key; }
            private set { key = value; }
        }

		public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[] {Id, Key};
        }

		public override SimpleColumn[] GetPrimaryKeys()
        {
            return new SimpleColumn[]{Id};
        }

		public override SimpleColumn[] GetComputeKeys()
        {
			return new SimpleColumn[0];
        }
		
		public override SimpleColumn GetAutoIncreKey()
        {
			// Id is the only primary key and the auto-increment key.
			return Id;
        }

		public override DbColumns[] GetUniqueKeys()
        {
			// Null signals that there are no unique keys, so this rule declares no uniqueness for
			// Key.
			return null;
		}
		
		public override string GetDbName()
        {
            return "S_ResKey";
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
			// An Id of 0 short-circuits to null with no query.
			if(Id == 0) return null;
			return dboSelect.SelectWhere(this, o => o.Id == Id).ToEntity(o => new Entity());
		}

		public int DeleteById(int Id)
		{
			// An Id of 0 short-circuits to 0 with no delete.
			if(Id == 0) return 0;
			return dboRule.Delete(this, o => o.Id == Id).Execute();
		}

    	/// <summary>
    	/// The new instance's own columns are replaced with clones of this rule's columns, and
    	/// _AsName and _ReConfig are assigned unchanged.
    	/// </summary>
    	public override object Clone()
        {
            ResKeyRule result = new ResKeyRule();
            if(_Config_ != null) result._Config_ = _Config_.Clone() as RuleRuntimeConfig;
            result._AsName = _AsName;
            result._ReConfig = _ReConfig;
            if(DataWhere != null)
            {
                result.DataWhere = ((MyOql.SqlClipBase)(DataWhere)).Clone() as WhereClip;
            }
            
            result.Id = ((MyOql.SqlClipBase)(Id)).Clone() as SimpleColumn;
            result.Key = ((MyOql.SqlClipBase)(Key)).Clone() as SimpleColumn;
            return result;
        }


        // 实体对象
        [IgnoreDataMember, ScriptIgnore]
        public Entity _
        {
            // Returns a new Entity on each read.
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
			public string Key { get; set; }
			#endregion
    
            public object Clone()
            {
                return ValueProc.CloneEntity(this);
            }
		}

	}
}
