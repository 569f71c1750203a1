/*
 * Maps the ResValue table for MyOql, with Id, KeyID, Lang and Value columns. Construction, key
 * reporting, lookup and deletion by Id, cloning and the Entity row holder follow the same pattern
 * as the other table rules.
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
	// 资源值表
	[Serializable()]
	[DataContract()]
	public sealed class ResValueRule : RuleBase, ITableRule
    {
		SimpleColumn id;
		SimpleColumn keyID;
		SimpleColumn lang;
		/// <summary>
		/// A field named value would be hidden inside the setter by its implicit value parameter,
		/// so the field carries a leading underscore.
		/// </summary>
		SimpleColumn _value;
        
        public ResValueRule() : base("ResValue")
        {
			Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
			KeyID = new SimpleColumn(this, DbType.Int32, 10, 0, "KeyID", "KeyID", true);
			// Lang is declared as an Int32 column, while Entity.Lang exposes it as LangEnum.
			Lang = new SimpleColumn(this, DbType.Int32, 10, 0, "Lang", "Lang", true);
			// Value is a Unicode String column of length 500, unlike the AnsiString Key in
			// ResKeyRule.
			Value = new SimpleColumn(this, DbType.String, 500, 0, "Value", "Value", true);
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
		public SimpleColumn KeyID
        {
            get { return keyID; }
            private set { keyID = value; }
        }

		// LangEnum
		[DataMember]
		public SimpleColumn Lang
        {
            get { return lang; }
            private set { lang = value; }
        }

		// string
		[DataMember]
		public SimpleColumn Value
        {
            get { return _value; }
            private set { _value = value; }
        }

		public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[] {Id, KeyID, Lang, Value};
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
			// Id is both the primary key and the auto-increment key; KeyID and Lang have no key
			// role here.
			return Id;
        }

		public override DbColumns[] GetUniqueKeys()
        {
			// Null, not an empty array; this rule declares no uniqueness for KeyID and Lang
			// together.
			return null;
		}
		
		public override string GetDbName()
        {
            return "S_ResValue";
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
			// An Id of 0 returns null without a query.
			if(Id == 0) return null;
			return dboSelect.SelectWhere(this, o => o.Id == Id).ToEntity(o => new Entity());
		}

		public int DeleteById(int Id)
		{
			// An Id of 0 returns 0 without a delete.
			if(Id == 0) return 0;
			return dboRule.Delete(this, o => o.Id == Id).Execute();
		}

    	/// <summary>
    	/// All four columns are cloned into the new rule, replacing the ones its constructor made.
    	/// </summary>
    	public override object Clone()
        {
            ResValueRule result = new ResValueRule();
            if(_Config_ != null) result._Config_ = _Config_.Clone() as RuleRuntimeConfig;
            result._AsName = _AsName;
            result._ReConfig = _ReConfig;
            if(DataWhere != null)
            {
                result.DataWhere = ((MyOql.SqlClipBase)(DataWhere)).Clone() as WhereClip;
            }
            
            result.Id = ((MyOql.SqlClipBase)(Id)).Clone() as SimpleColumn;
            result.KeyID = ((MyOql.SqlClipBase)(KeyID)).Clone() as SimpleColumn;
            result.Lang = ((MyOql.SqlClipBase)(Lang)).Clone() as SimpleColumn;
            result.Value = ((MyOql.SqlClipBase)(Value)).Clone() as SimpleColumn;
            return result;
        }


        // 实体对象
        [IgnoreDataMember, ScriptIgnore]
        public Entity _
        {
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
			public int KeyID { get; set; }
			[DataMember]
			public LangEnum Lang { get; set; }
			[DataMember]
			public string Value { get; set; }
			#endregion
    
            public object Clone()
            {
                return ValueProc.CloneEntity(this);
            }
		}

	}
}
