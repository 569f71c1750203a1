/*
 * Describes the F_Split table-valued function for MyOql, with one Value output column and one
 * input parameter, Val, reported through GetParameters and GetParameterValue. The public
 * constructor stores Val and sets the alias to the rule's name. The private constructor only
 * builds the column and serves Clone, which then copies the alias, configuration, where clause,
 * column and parameter value.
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
	// 分隔字符串的表值函数
	[Serializable()]
	[DataContract()]
	public sealed class SplitRule : RuleBase, IFunctionRule
    {
		SimpleColumn _value;
		/// <summary>
		/// The parameter value is a data member, so it survives serialization along with the
		/// columns.
		/// </summary>
		[DataMember]
		string _Val;
        
        private SplitRule() : base("Split")
        {
			Value = new SimpleColumn(this, DbType.String, 500, 0, "Value", "Value", false);
		}

        public SplitRule(string Val) : this()
        {
			_Val = Val;
			// Only this constructor sets the alias; Clone gets it by copying _AsName instead.
			SetAlias(GetName());
		}

		public string[] GetParameters()
        {
            return new string[] { "Val" };
        }

		public object GetParameterValue(string Parameter)
        {
			// Names are compared with ==, an ordinal, case-sensitive match, so "val" returns null
			// just like any unknown name.
			if (Parameter == "Val") return _Val;
			return null;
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
            return new SimpleColumn[] {Value};
        }

		public override SimpleColumn[] GetPrimaryKeys()
        {
            // No primary key is declared, and GetAutoIncreKey returns null as well.
            return new SimpleColumn[0];
        }

		public override SimpleColumn[] GetComputeKeys()
        {
			return new SimpleColumn[0];
        }
		
		public override SimpleColumn GetAutoIncreKey()
        {
			return null;
        }

		public override DbColumns[] GetUniqueKeys()
        {
			return null;
		}
		
		public override string GetDbName()
        {
            return "F_Split";
        }

		public override string GetGroupName()
        {
            return "";
        }
        
        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            return new MyMyBitSummaryCollection("");
        }

    	public override object Clone()
        {
            SplitRule result = new SplitRule();
            if(_Config_ != null) result._Config_ = _Config_.Clone() as RuleRuntimeConfig;
            result._AsName = _AsName;
            result._ReConfig = _ReConfig;
            if(DataWhere != null)
            {
                result.DataWhere = ((MyOql.SqlClipBase)(DataWhere)).Clone() as WhereClip;
            }
            
            result.Value = ((MyOql.SqlClipBase)(Value)).Clone() as SimpleColumn;
            // The string is shared by reference, and because strings are immutable the copy cannot
            // change it.
            result._Val = _Val;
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
			public string Value { get; set; }
			#endregion
    
            public object Clone()
            {
                return ValueProc.CloneEntity(this);
            }
		}

	}
}
