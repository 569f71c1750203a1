/*
 * Maps the PS_CollectPosition table, grouped under Person, onto a MyOql rule. The constructor
 * binds one SimpleColumn per table column to this rule, and the overrides tell the framework which
 * of those columns are keys. FindById and DeleteById issue queries filtered on Id. Query results
 * come back as the nested Entity, which holds one row as plain serializable properties.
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
	public sealed class CollectPositionRule: RuleBase, ITableRule,ICloneable
	{
		/// <summary>
		/// Every column is created against this rule instance; Clone later overwrites all five with
		/// copies of the source rule's columns.
		/// </summary>
		public CollectPositionRule():base("CollectPosition")
		{
			Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
			CreateBy = new SimpleColumn(this, DbType.Int32, 10, 0, "CreateBy", "CreateBy", true);
			PositionID = new SimpleColumn(this, DbType.Int32, 10, 0, "PositionID", "PositionID", true);
			CreateAt = new SimpleColumn(this, DbType.DateTime, 8, 3, "CreateAt", "CreateAt", true);
			Status = new SimpleColumn(this, DbType.Int32, 10, 0, "Status", "Status", true);
		}
		[DataMember]
		public SimpleColumn Id { get; private set; }
		[DataMember]
		public SimpleColumn CreateBy { get; private set; }
		[DataMember]
		public SimpleColumn PositionID { get; private set; }
		[DataMember]
		public SimpleColumn CreateAt { get; private set; }
		[DataMember]
		public SimpleColumn Status { get; private set; }
		public override SimpleColumn[] GetColumns()
		{
			return new[] { Id, CreateBy, PositionID, CreateAt, Status };
		}
		public override SimpleColumn[] GetPrimaryKeys()
		{
			return new SimpleColumn[] { Id };
		}
		public override SimpleColumn[] GetComputeKeys()
		{
			return new SimpleColumn[] { };
		}
		/// <summary>
		/// Id serves as both the sole primary key and the auto-increment key.
		/// </summary>
		public override SimpleColumn GetAutoIncreKey()
		{
			return Id;
		}
		/// <summary>
		/// Returns null rather than an empty array, so callers asking for unique keys get no array
		/// at all.
		/// </summary>
		public override DbColumns[] GetUniqueKeys()
		{
			return null;
		}
		public override string GetDbName()
		{
			return "PS_CollectPosition";
		}
		public override string GetGroupName()
		{
			return "Person";
		}
		public override MyMyBitSummaryCollection GetBitSummarys()
		{
			return new MyMyBitSummaryCollection("");
		}
		public Entity FindById(int Id)
		{
			// An Id of 0 returns null at once without touching the database.
			if (Id == default(int)) { return null; }
			return this.SelectWhere(o => o.Id == Id).ToEntity(o=>new Entity());
		}
		public int DeleteById(int Id)
		{
			// Likewise an Id of 0 returns 0 without running the delete.
			if (Id == default(int)) { return 0; }
			return this.Delete(o => o.Id == Id).Execute();
		}
		public override object Clone()
		{
			CollectPositionRule o = new CollectPositionRule();
			// The runtime config and the where filter are cloned, while the alias and _ReConfig
			// are assigned as they are.
			if (base._Config_ != null) o._Config_ = base._Config_.Clone() as RuleRuntimeConfig;
			o._AsName = this._AsName;
			o._ReConfig = this._ReConfig;
			if (this.DataWhere != null)
			{
				o.DataWhere = this.DataWhere.Clone() as WhereClip;
			}
			// These replace the columns that the new instance's constructor just created.
			o.Id = this.Id.Clone() as SimpleColumn;
			o.CreateBy = this.CreateBy.Clone() as SimpleColumn;
			o.PositionID = this.PositionID.Clone() as SimpleColumn;
			o.CreateAt = this.CreateAt.Clone() as SimpleColumn;
			o.Status = this.Status.Clone() as SimpleColumn;
			return o;
		}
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
			public int CreateBy { get; set; }
			[DataMember]
			public int PositionID { get; set; }
			[DataMember]
			public DateTime CreateAt { get; set; }
			[DataMember]
			public int Status { get; set; }

			[IgnoreDataMember,System.Web.Script.Serialization.ScriptIgnore]
			public string CreateAt_Res {
				get{
					// Computed on each read from CreateAt and excluded from both serializers, so
					// it never travels with the entity.
					return new MyCmn.MyDate(this.CreateAt).ToString();
				}
			}
			public object Clone()
			{
				return MyCmn.ValueProc.CloneEntity(this);
			}
		}
		#endregion
	}
}
