/*
 * Exposes the PS_UserResumeLink table, grouped under Person, as a MyOql rule over four columns,
 * including a fixed-length ResumeID and a Boolean IsDefault. Columns are created in the
 * constructor and deep-copied by Clone. The key overrides report Id as both primary key and
 * auto-increment key. FindById and DeleteById run queries filtered on Id that return or remove an
 * Entity row.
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
	public sealed class UserResumeLinkRule: RuleBase, ITableRule,ICloneable
	{
		public UserResumeLinkRule():base("UserResumeLink")
		{
			Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
			PersonID = new SimpleColumn(this, DbType.Int32, 10, 0, "PersonID", "PersonID", true);
			// ResumeID is AnsiStringFixedLength with 32 as its size argument, while the entity
			// carries it as a plain string.
			ResumeID = new SimpleColumn(this, DbType.AnsiStringFixedLength, 32, 0, "ResumeID", "ResumeID", true);
			IsDefault = new SimpleColumn(this, DbType.Boolean, 1, 0, "IsDefault", "IsDefault", true);
		}
		[DataMember]
		public SimpleColumn Id { get; private set; }
		[DataMember]
		public SimpleColumn PersonID { get; private set; }
		[DataMember]
		public SimpleColumn ResumeID { get; private set; }
		[DataMember]
		public SimpleColumn IsDefault { get; private set; }
		public override SimpleColumn[] GetColumns()
		{
			return new[] { Id, PersonID, ResumeID, IsDefault };
		}
		public override SimpleColumn[] GetPrimaryKeys()
		{
			return new SimpleColumn[] { Id };
		}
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
			return "PS_UserResumeLink";
		}
		public override string GetGroupName()
		{
			return "Person";
		}
		public override MyMyBitSummaryCollection GetBitSummarys()
		{
			// IsDefault, the table's one Boolean column, is named in the bit summary string.
			return new MyMyBitSummaryCollection("IsDefault=");
		}
		public Entity FindById(int Id)
		{
			// Zero is treated as no id: null comes back and no query runs.
			if (Id == default(int)) { return null; }
			return this.SelectWhere(o => o.Id == Id).ToEntity(o=>new Entity());
		}
		public int DeleteById(int Id)
		{
			// Zero returns 0 without any delete being issued.
			if (Id == default(int)) { return 0; }
			return this.Delete(o => o.Id == Id).Execute();
		}
		public override object Clone()
		{
			UserResumeLinkRule o = new UserResumeLinkRule();
			if (base._Config_ != null) o._Config_ = base._Config_.Clone() as RuleRuntimeConfig;
			o._AsName = this._AsName;
			o._ReConfig = this._ReConfig;
			if (this.DataWhere != null)
			{
				// Only a non-null filter is cloned; otherwise DataWhere is left as the new
				// instance has it.
				o.DataWhere = this.DataWhere.Clone() as WhereClip;
			}
			o.Id = this.Id.Clone() as SimpleColumn;
			o.PersonID = this.PersonID.Clone() as SimpleColumn;
			o.ResumeID = this.ResumeID.Clone() as SimpleColumn;
			o.IsDefault = this.IsDefault.Clone() as SimpleColumn;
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
			public int PersonID { get; set; }
			[DataMember]
			public string ResumeID { get; set; }
			[DataMember]
			public bool IsDefault { get; set; }
			public object Clone()
			{
				// Delegates to MyCmn.ValueProc.CloneEntity; Entity itself keeps no clone logic.
				return MyCmn.ValueProc.CloneEntity(this);
			}
		}
		#endregion
	}
}
