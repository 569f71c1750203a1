/*
 * Maps the HR_Annex table for the MyOql query layer. The rule class holds one SimpleColumn per
 * table column, built in the constructor, and reports its column list, primary key, auto-increment
 * key and group name to the base class. FindById and DeleteById turn an Id into a lambda
 * where-clause and run it through dboSelect or dboRule. Clone gives an independent rule copy with
 * its own columns, and the nested Entity class is the row object that query results are filled
 * into.
 */
using System;
using System.Data;
using MyOql;
using System.Runtime.Serialization;
using System.Web.Script.Serialization;

namespace DbEnt
{
	// 附件地址配置
	[Serializable]
	[DataContract]
	public sealed class HrAnnexRule : RuleBase, ITableRule, System.ICloneable
	{
		/// <summary>
		/// The base receives "HrAnnex", while GetDbName returns "HR_Annex"; both names are kept.
		/// </summary>
		public HrAnnexRule()
			: base("HrAnnex")
		{
			Id = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "Id", "Id", false);
			Path = new SimpleColumn(this, System.Data.DbType.AnsiString, 250, 0, "Path", "Path", true);
			Name = new SimpleColumn(this, System.Data.DbType.AnsiString, 128, 0, "Name", "Name", true);
			Ext = new SimpleColumn(this, System.Data.DbType.AnsiString, 50, 0, "Ext", "Ext", true);
			Url = new SimpleColumn(this, System.Data.DbType.AnsiString, 250, 0, "Url", "Url", true);
			Size = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "Size", "Size", true);
			CreateAt = new SimpleColumn(this, System.Data.DbType.DateTime, 8, 3, "CreateAt", "CreateAt", true);
			CreateBy = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "CreateBy", "CreateBy", true);
			CheckCode = new SimpleColumn(this, System.Data.DbType.AnsiString, 100, 0, "CheckCode", "CheckCode", true);
			Msg = new SimpleColumn(this, System.Data.DbType.AnsiString, 65535, 0, "Msg", "Msg", true);
			FileCount = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "FileCount", "FileCount", true);
			EffectiveCount = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "EffectiveCount", "EffectiveCount", true);
			ShareCount = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "ShareCount", "ShareCount", true);
			FileStatus = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "FileStatus", "FileStatus", true);

		}
		[DataMember]
		public SimpleColumn Id { get; private set; }

		[DataMember]
		public SimpleColumn Path { get; private set; }

		[DataMember]
		public SimpleColumn Name { get; private set; }

		[DataMember]
		public SimpleColumn Ext { get; private set; }

		[DataMember]
		public SimpleColumn Url { get; private set; }

		[DataMember]
		public SimpleColumn Size { get; private set; }

		[DataMember]
		public SimpleColumn CreateAt { get; private set; }

		[DataMember]
		public SimpleColumn CreateBy { get; private set; }

		[DataMember]
		public SimpleColumn CheckCode { get; private set; }

		[DataMember]
		public SimpleColumn Msg { get; private set; }

		[DataMember]
		public SimpleColumn FileCount { get; private set; }

		[DataMember]
		public SimpleColumn EffectiveCount { get; private set; }

		[DataMember]
		public SimpleColumn ShareCount { get; private set; }

		[DataMember]
		public SimpleColumn FileStatus { get; private set; }
		/// <summary>
		/// A new array is built on each call, in the same order the constructor creates the
		/// columns.
		/// </summary>
		public override SimpleColumn[] GetColumns() { return new SimpleColumn[] { Id, Path, Name, Ext, Url, Size, CreateAt, CreateBy, CheckCode, Msg, FileCount, EffectiveCount, ShareCount, FileStatus }; }
		public override SimpleColumn[] GetPrimaryKeys() { return new SimpleColumn[] { Id }; }
		/// <summary>
		/// Returns an empty array rather than null, unlike GetUniqueKeys below, which returns null,
		/// so callers must handle both shapes.
		/// </summary>
		public override SimpleColumn[] GetComputeKeys() { return new SimpleColumn[0] { }; }
		/// <summary>
		/// Id serves as both the only primary key and the auto-increment key.
		/// </summary>
		public override SimpleColumn GetAutoIncreKey() { return Id; }
		public override DbColumns[] GetUniqueKeys() { return null; }
		public override string GetDbName() { return @"HR_Annex"; }
		public override string GetGroupName() { return @"Hr"; }

		public override MyMyBitSummaryCollection GetBitSummarys()
		{
			return new MyMyBitSummaryCollection(@"");
		}
		#region CURD 

		/// <summary>
		/// 根据Id查找一个实体对象
		/// </summary>
		public HrAnnexRule.Entity FindById(int Id)
		{
			// An Id of 0 returns null at once, so no query is sent; FindById(0) yields null just
			// like a missing row.
			if (Id == 0) return null;
			// ToEntity fills the row into the Entity created by the factory lambda.
			return dboSelect.SelectWhere<HrAnnexRule>(this, o => o.Id == Id).ToEntity(o => new HrAnnexRule.Entity());
		}
		/// <summary>
		/// 按照主键Id，来查找返回Name
		/// </summary>
		public string FindNameById(int Id)
		{
			var res = FindById(Id);
			// A missing row, or an Id of 0, gives an empty string rather than null.
			if (res == null) return string.Empty;
			return res.Name;
		}
		/// <summary>
		/// 根据Id删除一个实体对象
		/// </summary>
		public int DeleteById(int Id)
		{
			// An Id of 0 returns 0 without running a delete; any other Id returns whatever Execute
			// reports.
			if (Id == 0) return 0;
			return dboRule.Delete<HrAnnexRule>(this, o => o.Id == Id).Execute();
		}

		#endregion
		#region ICloneable 成员

		public override object Clone()
		{
			HrAnnexRule result = new HrAnnexRule();
			// The config is cloned only when one is set; otherwise the copy keeps the value its
			// constructor left.
			if (_Config_ != null) result._Config_ = _Config_.Clone() as RuleRuntimeConfig;
			result._AsName = _AsName;
			// Unlike the config and where clause, _ReConfig is assigned directly rather than
			// cloned.
			result._ReConfig = this._ReConfig;
			if (DataWhere != null) { result.DataWhere = DataWhere.Clone() as WhereClip; }
			// The constructor call above already built fresh columns bound to the copy; they are
			// replaced here with clones of this rule's columns.
			result.Id = Id.Clone() as SimpleColumn;
			result.Path = Path.Clone() as SimpleColumn;
			result.Name = Name.Clone() as SimpleColumn;
			result.Ext = Ext.Clone() as SimpleColumn;
			result.Url = Url.Clone() as SimpleColumn;
			result.Size = Size.Clone() as SimpleColumn;
			result.CreateAt = CreateAt.Clone() as SimpleColumn;
			result.CreateBy = CreateBy.Clone() as SimpleColumn;
			result.CheckCode = CheckCode.Clone() as SimpleColumn;
			result.Msg = Msg.Clone() as SimpleColumn;
			result.FileCount = FileCount.Clone() as SimpleColumn;
			result.EffectiveCount = EffectiveCount.Clone() as SimpleColumn;
			result.ShareCount = ShareCount.Clone() as SimpleColumn;
			result.FileStatus = FileStatus.Clone() as SimpleColumn;
			return result;
		}

		#endregion
		/// <summary>
		/// Each read returns a new, empty Entity, and the property is skipped by both the script
		/// and data-contract serializers.
		/// </summary>
		[ScriptIgnore]
		[IgnoreDataMember]
		public HrAnnexRule.Entity _ { get { return new HrAnnexRule.Entity(); } }
		[Serializable]
		[DataContract]
		public class Entity
		{
			[DataMember]
			public string Var_ { get; private set; }
			[DataMember]
			public int Id { get; set; }

			[DataMember]
			public string Path { get; set; }

			[DataMember]
			public string Name { get; set; }

			[DataMember]
			public string Ext { get; set; }

			[DataMember]
			public string Url { get; set; }

			[DataMember]
			public int Size { get; set; }

			/// <summary>
			/// When never set, this holds DateTime.MinValue.
			/// </summary>
			[DataMember]
			public DateTime CreateAt { get; set; }

			[DataMember]
			public int CreateBy { get; set; }

			[DataMember]
			public string CheckCode { get; set; }

			[DataMember]
			public string Msg { get; set; }

			[DataMember]
			public int FileCount { get; set; }

			[DataMember]
			public int EffectiveCount { get; set; }

			[DataMember]
			public int ShareCount { get; set; }

			[DataMember]
			public int FileStatus { get; set; }
			/// <summary>
			/// CreateAt formatted through MyDate, recomputed on each read and left out of
			/// serialization.
			/// </summary>
			[ScriptIgnore]
			[IgnoreDataMember]
			public string CreateAt_Res
			{
				get
				{
					var res = new MyCmn.MyDate(CreateAt).ToString();
					return res;
				}
			}

			public object Clone()
			{
				// Entity does not declare ICloneable, so this method is reached only through the
				// Entity type itself.
				return MyCmn.ValueProc.CloneEntity(this);
			}
		}
	}
}
