/*
 * Describes the S_Industry table to the MyOql query layer as a rule object. The constructor builds
 * one column descriptor per field, and the Get* overrides report the columns, keys and table name
 * from those descriptors. FindById, FindNameById and DeleteById build queries filtered on the Id
 * column. Matching rows are mapped into the nested Entity type. Clone copies the rule's runtime
 * state and columns so the copy can be configured on its own.
 */
using System;
using System.Data;

namespace DbEnt
{
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	public sealed class IndustryRule : MyOql.RuleBase, MyOql.ITableRule, ICloneable 
	{
		/// <summary>
		/// The base receives "Industry" while GetDbName reports "S_Industry". Each column is bound
		/// to this instance, so a column added here must also be added to GetColumns and Clone.
		/// </summary>
		public IndustryRule() : base("Industry")
		{
			Id = new MyOql.SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false );
			Pid = new MyOql.SimpleColumn(this, DbType.Int32, 10, 0, "Pid", "Pid", false );
			Name = new MyOql.SimpleColumn(this, DbType.AnsiStringFixedLength, 200, 0, "Name", "Name", false );
			Level = new MyOql.SimpleColumn(this, DbType.Int32, 10, 0, "Level", "Level", false );
		}

		[System.Runtime.Serialization.DataMember]
		public MyOql.SimpleColumn Id { get; private set; }

		[System.Runtime.Serialization.DataMember]
		public MyOql.SimpleColumn Pid { get; private set; }

		[System.Runtime.Serialization.DataMember]
		public MyOql.SimpleColumn Name { get; private set; }

		[System.Runtime.Serialization.DataMember]
		public MyOql.SimpleColumn Level { get; private set; }

		public override MyOql.SimpleColumn[] GetColumns()
		{
			return new MyOql.SimpleColumn[] { Id, Pid, Name, Level };
		}

		public override MyOql.SimpleColumn[] GetPrimaryKeys()
		{
			return new MyOql.SimpleColumn[] { Id };
		}

		public override MyOql.SimpleColumn[] GetComputeKeys()
		{
			return new MyOql.SimpleColumn[] { };
		}

		/// <summary>
		/// Id is reported both as the auto-increment key and as the only primary key.
		/// </summary>
		public override MyOql.SimpleColumn GetAutoIncreKey()
		{
			return (Id);
		}

		public override MyOql.DbColumns[] GetUniqueKeys()
		{
			return null;
		}

		public override string GetDbName()
		{
			return "S_Industry";
		}

		public override string GetGroupName()
		{
			return "PlatForm";
		}

		public override MyOql.MyMyBitSummaryCollection GetBitSummarys()
		{
			return new MyOql.MyMyBitSummaryCollection("");
		}

		/// <summary>
		/// Id 0 returns null without querying. Otherwise it selects where Id equals the argument
		/// and maps the result into a new Entity made by the factory lambda.
		/// </summary>
		public Entity FindById(int Id)
		{
			if(Id==0) return null;
			return MyOql.dboSelect.SelectWhere<IndustryRule>(this, o => (MyOql.ColumnClip)(o.Id) == Id).ToEntity<Entity>(o => new Entity());
		}

		/// <summary>
		/// Example: with Id 0, FindById returns null, so this returns string.Empty. An empty result
		/// therefore cannot be told apart from a row whose Name is empty.
		/// </summary>
		public string FindNameById(int Id)
		{
			Entity ent = FindById(Id);
			if (ent == null) return string.Empty;
			return ent.Name;
		}

		public int DeleteById(int Id)
		{
			// Id 0 returns 0 without running any delete; otherwise the count comes from executing
			// the delete.
			if(Id==0) return 0;
			return MyOql.dboRule.Delete<IndustryRule>(this, o => (MyOql.ColumnClip)(o.Id) == Id).Execute();
		}

		#region ICloneable 成员

		public override object Clone()
		{
			// The constructor builds fresh columns, which are then replaced below by clones of
			// this instance's columns. Config and DataWhere are cloned only when non-null, while
			// the alias and re-config values are assigned directly.
			IndustryRule res = new IndustryRule();
			if (this._Config_ != null) res._Config_ = this._Config_.Clone() as MyOql.RuleRuntimeConfig;
			res._AsName = this._AsName;
			res._ReConfig = this._ReConfig;
			if (this.DataWhere != null)
			{
				res.DataWhere = ((MyOql.SqlClipBase)(this.DataWhere)).Clone() as MyOql.WhereClip;
			}

			res.Id =  ((MyOql.SqlClipBase)(this.Id)).Clone() as MyOql.SimpleColumn;
			res.Pid =  ((MyOql.SqlClipBase)(this.Pid)).Clone() as MyOql.SimpleColumn;
			res.Name =  ((MyOql.SqlClipBase)(this.Name)).Clone() as MyOql.SimpleColumn;
			res.Level =  ((MyOql.SqlClipBase)(this.Level)).Clone() as MyOql.SimpleColumn;
			return res;
		}

		#endregion 

		  /// <summary>
		  /// A new, empty Entity is created on each read, and both attributes keep it out of
		  /// DataContract and JavaScriptSerializer output.
		  /// </summary>
		  [System.Web.Script.Serialization.ScriptIgnore]
		   [System.Runtime.Serialization.IgnoreDataMember]
			public Entity _
			{
			    get
			    {
			        return new Entity();
			    }
			}

		[Serializable]
		[System.Runtime.Serialization.DataContract]
		public class Entity
	    {
			[System.Runtime.Serialization.DataMember]
			public string Var_ { get; private set; }
			[System.Runtime.Serialization.DataMember]
			public int Id { get; set; }
			[System.Runtime.Serialization.DataMember]
			public int Pid { get; set; }
			[System.Runtime.Serialization.DataMember]
			public string Name { get; set; }
			[System.Runtime.Serialization.DataMember]
			public int Level { get; set; }

			public object Clone()
			{
				return MyCmn.ValueProc.CloneEntity(this);
			}
		}
    }
}
