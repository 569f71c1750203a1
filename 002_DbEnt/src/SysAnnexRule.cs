/*
 * Maps the SysAnnex rule, stored as S_SysAnnex, to five column descriptors and an Entity row class
 * whose Type property is a FileTypeEnum. The Get* overrides describe the columns and keys, with Id
 * as both primary and auto-increment key. FindById, FindNameById, DeleteById and FindFullUrlById
 * all work on the Id filter, and Clone builds a new rule that carries over configuration, alias,
 * filter and columns.
 */
using System;
using MyOql;
using System.Data;
using MyCmn;
using System.Runtime.Serialization;
using System.Web.Script.Serialization;

namespace DbEnt
{   
	// 系统附件
	[Serializable()]
	[DataContract()]
	public sealed class SysAnnexRule : RuleBase, ITableRule
    {
		SimpleColumn id;
		SimpleColumn name;
		SimpleColumn ext;
		SimpleColumn url;
		SimpleColumn type;
        
        public SysAnnexRule() : base("SysAnnex")
        {
			// Every column must be assigned here, since GetColumns and Clone read all five
			// properties and Clone would throw on a null one.
			Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
			Name = new SimpleColumn(this, DbType.AnsiString, 128, 0, "Name", "Name", true);
			Ext = new SimpleColumn(this, DbType.AnsiString, 50, 0, "Ext", "Ext", true);
			Url = new SimpleColumn(this, DbType.AnsiString, 250, 0, "Url", "Url", true);
			Type = new SimpleColumn(this, DbType.Int32, 10, 0, "Type", "Type", false);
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
		public SimpleColumn Name
        {
            get { return name; }
            private set { name = value; }
        }

		// string
		[DataMember]
		public SimpleColumn Ext
        {
            get { return ext; }
            private set { ext = value; }
        }

		// string
		[DataMember]
		public SimpleColumn Url
        {
            get { return url; }
            private set { url = value; }
        }

		// 类型
		[DataMember]
		public SimpleColumn Type
        {
            get { return type; }
            private set { type = value; }
        }

		/// <summary>
		/// Lists the five columns in constructor order; a new column also needs a field, a
		/// constructor line and a Clone line.
		/// </summary>
		public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[] {Id, Name, Ext, Url, Type};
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
			return Id;
        }

		/// <summary>
		/// Null, not an empty array, signals that no unique keys are declared.
		/// </summary>
		public override DbColumns[] GetUniqueKeys()
        {
			return null;
		}
		
		public override string GetDbName()
        {
            return "S_SysAnnex";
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
			// Zero short-circuits to null with no query; negative Ids are still sent to the
			// database.
			if(Id == 0) return null;
			return dboSelect.SelectWhere(this, o => o.Id == Id).ToEntity(o => new Entity());
		}

		public string FindNameById(int Id)
		{
			Entity entity = FindById(Id);
			// Returns an empty string when FindById finds nothing or was given a zero Id.
			if(entity == null) return string.Empty;
			return entity.Name;
		}

		public int DeleteById(int Id)
		{
			// Returns 0 without deleting for a zero Id, and otherwise whatever Execute returns.
			if(Id == 0) return 0;
			return dboRule.Delete(this, o => o.Id == Id).Execute();
		}

    	public override object Clone()
        {
            // The constructor's fresh columns are replaced below by clones of this instance's
            // columns, and _ReConfig is assigned without cloning.
            SysAnnexRule result = new SysAnnexRule();
            if(_Config_ != null) result._Config_ = _Config_.Clone() as RuleRuntimeConfig;
            result._AsName = _AsName;
            result._ReConfig = _ReConfig;
            if(DataWhere != null)
            {
                result.DataWhere = ((MyOql.SqlClipBase)(DataWhere)).Clone() as WhereClip;
            }
            
            result.Id = ((MyOql.SqlClipBase)(Id)).Clone() as SimpleColumn;
            result.Name = ((MyOql.SqlClipBase)(Name)).Clone() as SimpleColumn;
            result.Ext = ((MyOql.SqlClipBase)(Ext)).Clone() as SimpleColumn;
            result.Url = ((MyOql.SqlClipBase)(Url)).Clone() as SimpleColumn;
            result.Type = ((MyOql.SqlClipBase)(Type)).Clone() as SimpleColumn;
            return result;
        }


        // 实体对象
        [IgnoreDataMember, ScriptIgnore]
        public Entity _
        {
            // Builds a new Entity on each read and is excluded from both serializers.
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
			public string Name { get; set; }
			[DataMember]
			public string Ext { get; set; }
			[DataMember]
			public string Url { get; set; }
			/// <summary>
			/// The Type column is declared as DbType.Int32, but this property is typed as
			/// FileTypeEnum.
			/// </summary>
			[DataMember]
			public FileTypeEnum Type { get; set; }
			#endregion

			#region 字符串属性
			/// <summary>
			/// Fetches the display text for Type from DbRes on each read; only data contract
			/// serialization ignores it, so JavaScriptSerializer still writes it.
			/// </summary>
			[IgnoreDataMember]
			public string Type_Res
			{
				get { return DbRes.GetRes<FileTypeEnum>(Type); }
			}
			#endregion
    
            public object Clone()
            {
                return ValueProc.CloneEntity(this);
            }

            /// <summary>
            /// Applies MyNet.ResolveUrl to the stored Url, as FindFullUrlById does after its
            /// lookup.
            /// </summary>
            public string GetUrlFull()
            {
                return MyNet.ResolveUrl(this.Url);
            }
		}
        #region 其它

        // 根据Id获取文件的完整Url
        public string FindFullUrlById(int Id)
        {
            // Rejects zero and negative Ids with an empty string, and also returns one when no
            // record is found.
            if (Id <= 0) return string.Empty;
            Entity file = dbr.SysAnnex.FindById(Id);
            if (file == null) return string.Empty;
            return MyNet.ResolveUrl(file.Url);
        }
        #endregion
	}
}
