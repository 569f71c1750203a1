/*
 * Describes the P_RegisteMobileInfo table to the MyOql query layer, covering an Id plus IP
 * address, mobile, creation time and validation code columns. The constructor creates the column
 * descriptors, and the Get* overrides expose them with Id as both the primary key and the
 * auto-increment key. FindById and DeleteById filter on Id, and results map into the nested
 * Entity, which also offers a formatted creation time. Clone copies runtime state and every
 * column.
 */
using System;
using System.Data;

namespace DbEnt
{
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	public sealed class RegisteMobileInfoRule : MyOql.RuleBase, MyOql.ITableRule, ICloneable 
	{
		/// <summary>
		/// Unlike Id, every other column passes true as its last constructor argument. CreateAt is
		/// the only DateTime column and passes 8 and 3 as its numeric arguments. A column added
		/// here also needs entries in GetColumns and Clone.
		/// </summary>
		public RegisteMobileInfoRule() : base("RegisteMobileInfo")
		{
			Id = new MyOql.SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false );
			IpAddress = new MyOql.SimpleColumn(this, DbType.AnsiString, 20, 0, "IpAddress", "IpAddress", true );
			Mobile = new MyOql.SimpleColumn(this, DbType.AnsiString, 20, 0, "Mobile", "Mobile", true );
			CreateAt = new MyOql.SimpleColumn(this, DbType.DateTime, 8, 3, "CreateAt", "CreateAt", true );
			ValidateCode = new MyOql.SimpleColumn(this, DbType.AnsiString, 45, 0, "ValidateCode", "ValidateCode", true );
		}

		[System.Runtime.Serialization.DataMember]
		public MyOql.SimpleColumn Id { get; private set; }

		[System.Runtime.Serialization.DataMember]
		public MyOql.SimpleColumn IpAddress { get; private set; }

		[System.Runtime.Serialization.DataMember]
		public MyOql.SimpleColumn Mobile { get; private set; }

		[System.Runtime.Serialization.DataMember]
		public MyOql.SimpleColumn CreateAt { get; private set; }

		[System.Runtime.Serialization.DataMember]
		public MyOql.SimpleColumn ValidateCode { get; private set; }

		public override MyOql.SimpleColumn[] GetColumns()
		{
			return new MyOql.SimpleColumn[] { Id, IpAddress, Mobile, CreateAt, ValidateCode };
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
		/// Id doubles as the auto-increment key, so it is also the single primary key.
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
			return "P_RegisteMobileInfo";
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
		/// Id 0 returns null at once. Other values select the row whose Id matches and map it into
		/// a new Entity; this rule has no FindNameById.
		/// </summary>
		public Entity FindById(int Id)
		{
			if(Id==0) return null;
			return MyOql.dboSelect.SelectWhere<RegisteMobileInfoRule>(this, o => (MyOql.ColumnClip)(o.Id) == Id).ToEntity<Entity>(o => new Entity());
		}

		public int DeleteById(int Id)
		{
			// Id 0 returns 0 without issuing a delete; other values return the count from the
			// executed delete.
			if(Id==0) return 0;
			return MyOql.dboRule.Delete<RegisteMobileInfoRule>(this, o => (MyOql.ColumnClip)(o.Id) == Id).Execute();
		}

		#region ICloneable 成员

		public override object Clone()
		{
			// Starts from a constructed rule, then replaces all five columns with clones of this
			// instance's columns. Config and DataWhere are cloned only when non-null, and the
			// alias and re-config values are copied directly.
			RegisteMobileInfoRule res = new RegisteMobileInfoRule();
			if (this._Config_ != null) res._Config_ = this._Config_.Clone() as MyOql.RuleRuntimeConfig;
			res._AsName = this._AsName;
			res._ReConfig = this._ReConfig;
			if (this.DataWhere != null)
			{
				res.DataWhere = ((MyOql.SqlClipBase)(this.DataWhere)).Clone() as MyOql.WhereClip;
			}

			res.Id =  ((MyOql.SqlClipBase)(this.Id)).Clone() as MyOql.SimpleColumn;
			res.IpAddress =  ((MyOql.SqlClipBase)(this.IpAddress)).Clone() as MyOql.SimpleColumn;
			res.Mobile =  ((MyOql.SqlClipBase)(this.Mobile)).Clone() as MyOql.SimpleColumn;
			res.CreateAt =  ((MyOql.SqlClipBase)(this.CreateAt)).Clone() as MyOql.SimpleColumn;
			res.ValidateCode =  ((MyOql.SqlClipBase)(this.ValidateCode)).Clone() as MyOql.SimpleColumn;
			return res;
		}

		#endregion 

		  /// <summary>
		  /// Returns a fresh empty Entity each time; the attributes keep it out of DataContract and
		  /// JavaScriptSerializer output.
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
			public string IpAddress { get; set; }
			[System.Runtime.Serialization.DataMember]
			public string Mobile { get; set; }
			/// <summary>
			/// CreateAt is a non-nullable DateTime here, so an entity never assigned a value holds
			/// DateTime's default.
			/// </summary>
			[System.Runtime.Serialization.DataMember]
			public DateTime CreateAt { get; set; }
			/// <summary>
			/// Computed on every read by wrapping CreateAt in MyCmn.MyDate and calling its
			/// ToString. It is excluded from both serializers, so only the raw CreateAt is
			/// serialized.
			/// </summary>
			[System.Runtime.Serialization.IgnoreDataMember]
			[System.Web.Script.Serialization.ScriptIgnore]
			public string CreateAt_Res
			{
				get
				{
					return new MyCmn.MyDate(this.CreateAt).ToString();
				}
			}
			[System.Runtime.Serialization.DataMember]
			public string ValidateCode { get; set; }

			public object Clone()
			{
				return MyCmn.ValueProc.CloneEntity(this);
			}
		}
    }
}
