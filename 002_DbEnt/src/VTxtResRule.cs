/*
 * Maps the VTxtRes view, with Key, Lang and Value columns, for MyOql, and adds a static
 * text-resource lookup on top of it. LoadRes reads every row of the view, folds the rows into a
 * key-to-value dictionary and caches it under "VTxtRes_LoadRes". GetRes answers single lookups
 * from that dictionary, so it depends on LoadRes and the cache. The rule itself declares no keys,
 * and Clone and Entity follow the pattern of the other rules.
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
	// 文本资源视图
	[Serializable()]
	[DataContract()]
	public sealed class VTxtResRule : RuleBase
    {
		SimpleColumn key;
		SimpleColumn lang;
		SimpleColumn _value;
        
        public VTxtResRule() : base("VTxtRes")
        {
			// Key is a column but not a key of the rule, since GetPrimaryKeys returns an empty
			// array.
			Key = new SimpleColumn(this, DbType.AnsiString, 250, 0, "Key", "Key", false);
			Lang = new SimpleColumn(this, DbType.Int32, 10, 0, "Lang", "Lang", true);
			Value = new SimpleColumn(this, DbType.String, 500, 0, "Value", "Value", true);
		}

		// string
		[DataMember]
		public SimpleColumn Key
        {
            get { return key; }
            private set { key = value; }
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
            return new SimpleColumn[] {Key, Lang, Value};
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
			return null;
        }

		public override DbColumns[] GetUniqueKeys()
        {
			return null;
		}
		
		public override string GetDbName()
        {
            return "VTxtRes";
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
            VTxtResRule result = new VTxtResRule();
            if(_Config_ != null) result._Config_ = _Config_.Clone() as RuleRuntimeConfig;
            result._AsName = _AsName;
            result._ReConfig = _ReConfig;
            if(DataWhere != null)
            {
                result.DataWhere = ((MyOql.SqlClipBase)(DataWhere)).Clone() as WhereClip;
            }
            
            result.Key = ((MyOql.SqlClipBase)(Key)).Clone() as SimpleColumn;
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
			public string Key { get; set; }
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

        #region 资源
        /// <summary>
        /// 资源键的文字, 没有时为资源键本身
        /// </summary>
        public static string GetRes(string Key)
        {
            string ret;
            // A key missing from the dictionary returns the key itself, so GetRes("x") gives "x"
            // when no row has Key "x"; a null Key makes TryGetValue throw ArgumentNullException.
            return LoadRes().TryGetValue(Key, out ret) ? ret : Key;
        }

        /// <summary>
        /// 全部资源: 资源键 -> 文字, 缓存一小时
        /// </summary>
        public static Dictionary<string, string> LoadRes()
        {
            // The factory lambda runs only when the cache entry is absent, so changes to the
            // view's rows appear only once the entry is rebuilt.
            return CacheHelper.Get("VTxtRes_LoadRes", 3600, null, () =>
            {
                var dict = new Dictionary<string, string>();
                var rule = dbr.View.VTxtRes;
                // All serves as a loop here: the lambda always returns true, so every row is
                // visited, because All stops at the first false.
                dboSelect.Select(rule).ToEntityList(o => new Entity()).All(o =>
                {
                    // Rows with an empty Key are skipped, and Lang is ignored, so when a key has
                    // rows in several languages the row read last overwrites the others.
                    if (o.Key.HasValue()) dict[o.Key] = o.Value;
                    return true;
                });
                return dict;
            });
        }
        #endregion

	}
}
