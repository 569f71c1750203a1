/*
 * Describes the P_PointChange table, grouped under PlatForm, as a MyOql rule with eight columns.
 * The constructor builds the columns against this rule, and GetColumns lists them in declaration
 * order. The key overrides mark Id as both primary key and auto-increment key. FindById and
 * DeleteById filter on Id, and reads come back as the nested Entity.
 */
using System;
using System.Web.UI.WebControls;
using MyOql;
using System.Data;
using MyOql.Core;
using System.Runtime.Serialization;
namespace DbEnt
{
	[Serializable,DataContract]
	public sealed class PointChangeRule: RuleBase, ITableRule,ICloneable
	{
		public PointChangeRule():base("PointChange")
		{
			Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
			UserId = new SimpleColumn(this, DbType.Int32, 10, 0, "UserId", "UserId", false);
			ChangeCount = new SimpleColumn(this, DbType.Int32, 10, 0, "ChangeCount", "ChangeCount", false);
			ChangeAt = new SimpleColumn(this, DbType.DateTime, 8, 3, "ChangeAt", "ChangeAt", false);
			ChangeType = new SimpleColumn(this, DbType.Int32, 10, 0, "ChangeType", "ChangeType", true);
			// ChangeMsg is the one text column, declared as AnsiString with 100 as its size
			// argument.
			ChangeMsg = new SimpleColumn(this, DbType.AnsiString, 100, 0, "ChangeMsg", "ChangeMsg", true);
			PointCount = new SimpleColumn(this, DbType.Int32, 10, 0, "PointCount", "PointCount", false);
			OriginalPoint = new SimpleColumn(this, DbType.Int32, 10, 0, "OriginalPoint", "OriginalPoint", true);
		}
		[DataMember]
		public SimpleColumn Id { get; private set; }
		[DataMember]
		public SimpleColumn UserId { get; private set; }
		[DataMember]
		public SimpleColumn ChangeCount { get; private set; }
		[DataMember]
		public SimpleColumn ChangeAt { get; private set; }
		[DataMember]
		public SimpleColumn ChangeType { get; private set; }
		[DataMember]
		public SimpleColumn ChangeMsg { get; private set; }
		[DataMember]
		public SimpleColumn PointCount { get; private set; }
		[DataMember]
		public SimpleColumn OriginalPoint { get; private set; }
		/// <summary>
		/// A fresh array is built on each call, in the same order as the properties are declared.
		/// </summary>
		public override SimpleColumn[] GetColumns()
		{
			return new[] { Id, UserId, ChangeCount, ChangeAt, ChangeType, ChangeMsg, PointCount, OriginalPoint };
		}
		public override SimpleColumn[] GetPrimaryKeys()
		{
			return new SimpleColumn[] { Id };
		}
		/// <summary>
		/// There are no computed columns, and this returns an empty array, not null, unlike
		/// GetUniqueKeys.
		/// </summary>
		public override SimpleColumn[] GetComputeKeys()
		{
			return new SimpleColumn[] { };
		}
		public override SimpleColumn GetAutoIncreKey()
		{
			return Id;
		}
		public override DbColumns[] GetUniqueKeys()
		{
			return null;
		}
		public override string GetDbName()
		{
			return "P_PointChange";
		}
		public override string GetGroupName()
		{
			return "PlatForm";
		}
		public override MyMyBitSummaryCollection GetBitSummarys()
		{
			return new MyMyBitSummaryCollection("");
		}
		public Entity FindById(int Id)
		{
			if (Id == default(int)) { return null; }
			// ToEntity is given a factory that creates a fresh Entity for the selected result.
			return this.SelectWhere(o => o.Id == Id).ToEntity(o=>new Entity());
		}
		public int DeleteById(int Id)
		{
			if (Id == default(int)) { return 0; }
			// Delete builds the statement and Execute runs it; its integer result is returned
			// unchanged.
			return this.Delete(o => o.Id == Id).Execute();
		}
		public override object Clone()
		{
			PointChangeRule o = new PointChangeRule();
			// A null config stays null on the copy; otherwise the copy gets its own clone of it.
			if (base._Config_ != null) o._Config_ = base._Config_.Clone() as RuleRuntimeConfig;
			o._AsName = this._AsName;
			o._ReConfig = this._ReConfig;
			if (this.DataWhere != null)
			{
				o.DataWhere = this.DataWhere.Clone() as WhereClip;
			}
			o.Id = this.Id.Clone() as SimpleColumn;
			o.UserId = this.UserId.Clone() as SimpleColumn;
			o.ChangeCount = this.ChangeCount.Clone() as SimpleColumn;
			o.ChangeAt = this.ChangeAt.Clone() as SimpleColumn;
			o.ChangeType = this.ChangeType.Clone() as SimpleColumn;
			o.ChangeMsg = this.ChangeMsg.Clone() as SimpleColumn;
			o.PointCount = this.PointCount.Clone() as SimpleColumn;
			// All eight columns must be cloned here; a column added to the constructor but not
			// listed here would keep the new instance's own column on the copy.
			o.OriginalPoint = this.OriginalPoint.Clone() as SimpleColumn;
			return o;
		}
		/// <summary>
		/// Creates a new Entity on every read and is excluded from data-contract and script
		/// serialization.
		/// </summary>
		[System.Web.Script.Serialization.ScriptIgnore,IgnoreDataMember]
		public Entity _ { get { return new Entity(); } }
		#region class Entity
		[Serializable,DataContract]
		public class Entity
		{
			[DataMember]
			public string Var_ { get; private set; }
			public Entity()
			{
			}

			[DataMember]
			public int Id { get; set; }
			[DataMember]
			public int UserId { get; set; }
			[DataMember]
			public int ChangeCount { get; set; }
			[DataMember]
			public DateTime ChangeAt { get; set; }
			[DataMember]
			public int ChangeType { get; set; }
			[DataMember]
			public string ChangeMsg { get; set; }
			[DataMember]
			public int PointCount { get; set; }
			[DataMember]
			public int OriginalPoint { get; set; }

			[IgnoreDataMember,System.Web.Script.Serialization.ScriptIgnore]
			public string ChangeAt_Res {
				get{
					// Formats ChangeAt through MyCmn.MyDate on every read; the result is neither
					// stored nor serialized.
					return new MyCmn.MyDate(this.ChangeAt).ToString();
				}
			}
			public object Clone()
			{
				// Copying is delegated entirely to MyCmn.ValueProc.CloneEntity.
				return MyCmn.ValueProc.CloneEntity(this);
			}
		}
		#endregion
	}
}
