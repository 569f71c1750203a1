/*
 * Maps the P_UserImg table for the MyOql query layer. The constructor builds one SimpleColumn per
 * table column, and the overrides report those columns, Id as both primary and auto-increment key,
 * and the (Type, UserID) pair as the only unique key. The Find and Delete helpers turn lambdas
 * over these columns into filters for dboSelect or dboRule. Rows come back as the nested Entity,
 * whose typed properties mirror the columns and add display-text properties. Clone copies runtime
 * configuration, alias, filter and columns into a fresh rule.
 */
#pragma warning disable 1591
namespace DbEnt
{
	using System;
	using System.Linq.Expressions;
	using System.Runtime.Serialization;
    using MyOql;

	/// <summary>
	/// 用户营业执照(目前仅有一张)
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class UserImgRule : RuleBase, ITableRule
	{
        /// <summary>
        /// Each column is created with this rule as its owner, so every new rule gets its own seven
        /// columns. The two names in each call are the same here. The trailing flag is false for
        /// Id, Type and Status and true for the other four.
        /// </summary>
        public UserImgRule() : base("UserImg") 
		{
			this.Id = new SimpleColumn(this, System.Data.DbType.Int32, 10,0,"Id","Id", false);
			this.UserID = new SimpleColumn(this, System.Data.DbType.AnsiStringFixedLength, 32,0,"UserID","UserID", true);
			this.Type = new SimpleColumn(this, System.Data.DbType.Int32, 10,0,"Type","Type", false);
			this.AnnexID = new SimpleColumn(this, System.Data.DbType.Int32, 10,0,"AnnexID","AnnexID", true);
			this.Status = new SimpleColumn(this, System.Data.DbType.Int32, 10,0,"Status","Status", false);
			this.CreateAt = new SimpleColumn(this, System.Data.DbType.DateTime, 8,3,"CreateAt","CreateAt", true);
			this.ApproveMsg = new SimpleColumn(this, System.Data.DbType.AnsiString, 50,0,"ApproveMsg","ApproveMsg", true);
        }

#region "Columns"		
			
		/// <summary>
		/// Each column has a private setter, so only the constructor and Clone can replace a column
		/// object.
		/// </summary>
		private SimpleColumn _Id;
		/// <summary>			
		/// Id			
		/// </summary>
		[DataMember]
		public SimpleColumn Id
		{
			get { return _Id; }
			private set { _Id = value; }
		}
		
		private SimpleColumn _UserID;
		/// <summary>			
		/// 用户ID			
		/// </summary>
		[DataMember]
		public SimpleColumn UserID
		{
			get { return _UserID; }
			private set { _UserID = value; }
		}
		
		private SimpleColumn _Type;
		/// <summary>			
		/// 图片类型			
		/// </summary>
		[DataMember]
		public SimpleColumn Type
		{
			get { return _Type; }
			private set { _Type = value; }
		}
		
		private SimpleColumn _AnnexID;
		/// <summary>			
		/// 附件ID			
		/// </summary>
		[DataMember]
		public SimpleColumn AnnexID
		{
			get { return _AnnexID; }
			private set { _AnnexID = value; }
		}
		
		private SimpleColumn _Status;
		/// <summary>			
		/// 审核状态			
		/// </summary>
		[DataMember]
		public SimpleColumn Status
		{
			get { return _Status; }
			private set { _Status = value; }
		}
		
		private SimpleColumn _CreateAt;
		/// <summary>			
		/// 创建时间			
		/// </summary>
		[DataMember]
		public SimpleColumn CreateAt
		{
			get { return _CreateAt; }
			private set { _CreateAt = value; }
		}
		
		private SimpleColumn _ApproveMsg;
		/// <summary>			
		/// 审核信息			
		/// </summary>
		[DataMember]
		public SimpleColumn ApproveMsg
		{
			get { return _ApproveMsg; }
			private set { _ApproveMsg = value; }
		}
		
#endregion

		/// <summary>
		/// Returns a new array on each call, in constructor order. A new column has to be added
		/// here, in the constructor and in Clone.
		/// </summary>
		public override SimpleColumn[] GetColumns()
		{
			return new SimpleColumn[]{this.Id,this.UserID,this.Type,this.AnnexID,this.Status,this.CreateAt,this.ApproveMsg};
		}
		
		public override SimpleColumn[] GetPrimaryKeys()
		{
			return new SimpleColumn[]{this.Id};
		}
		
		public override SimpleColumn[] GetComputeKeys()
		{
			return new SimpleColumn[]{};
		}
		
		/// <summary>
		/// Id serves as both the only primary key and the auto-increment key.
		/// </summary>
		public override SimpleColumn GetAutoIncreKey()
		{
           return Id;
		}
		
		/// <summary>
		/// Type and UserID together form the one unique key, the same pair that FindByUniqueKeys
		/// and DeleteByUniqueKeys filter on.
		/// </summary>
		public override DbColumns[] GetUniqueKeys()
		{
			return new DbColumns[] {
			        new DbColumns(this.Type,this.UserID)
			    };
		}
		
		public override string GetDbName()
		{
			return "P_UserImg";
		}
		
		public override string GetGroupName()
		{
			return "";
		}
		
		public override MyMyBitSummaryCollection GetBitSummarys()
		{
			return new MyMyBitSummaryCollection("");
		}
		
		#region "Query"
		
		/// <summary>
		/// 按Id查询一行数据,无则返回null		
		/// </summary>
		public Entity FindById(int Id)
		{
			// An Id of 0 returns null without querying. Any other Id runs a select filtered on Id,
			// and ToEntity maps the result into a new Entity.
			if(Id==0)return null;
			return dboSelect.SelectWhere(this, o=>o.Id==Id).ToEntity(o=>new Entity());
		}
		
	    #endregion //"Query"
	    
	    #region "Delete"
	    
		/// <summary>
		/// 按Id删除一行数据		
		/// </summary>
		public int DeleteById(int Id)
		{
			if(Id==0)return 0;
			return dboRule.Delete(this, o=>o.Id==Id).Execute();
		}
		
		/// <summary>
		/// 按Type,UserID查询一行数据,无则返回null		
		/// </summary>
		public Entity FindByUniqueKeys(UserImgTypeEnum Type,string UserID)
		{
			// The guard skips the query only when Type is 0 and UserID is null at the same time.
			// For example, Type 0 with UserID "abc" still queries for rows with Type 0 and UserID
			// "abc".
			if(Type==0 && UserID==null)return null;
			return dboSelect.SelectWhere(this, o=>o.Type==Type & o.UserID==UserID).ToEntity(o=>new Entity());
		}
		
		/// <summary>
		/// 按Type,UserID删除一行数据		
		/// </summary>
		public int DeleteByUniqueKeys(UserImgTypeEnum Type,string UserID)
		{
			// Uses the same guard as FindByUniqueKeys but returns 0. Otherwise it returns what
			// Execute gives for a delete filtered on both columns.
			if(Type==0 && UserID==null)return 0;
			return dboRule.Delete(this, o=>o.Type==Type & o.UserID==UserID).Execute();
		}
		
		#endregion //"Delete"

		#region "Helper"
		
		public override object Clone()
		{
			// The constructor already builds fresh columns, and the lines below overwrite them
			// with clones of this instance's columns.
			var newrule=new UserImgRule();
			// Configuration and the where clause are cloned only when set. The alias and _ReConfig
			// are assigned directly.
			if(_Config_ !=null) newrule._Config_=_Config_.Clone() as RuleRuntimeConfig;
			newrule._AsName =_AsName;
			newrule._ReConfig =_ReConfig;
			if(DataWhere !=null )
			{
				newrule.DataWhere =DataWhere.Clone() as WhereClip;
			}
			newrule.Id=Id.Clone() as SimpleColumn;
			newrule.UserID=UserID.Clone() as SimpleColumn;
			newrule.Type=Type.Clone() as SimpleColumn;
			newrule.AnnexID=AnnexID.Clone() as SimpleColumn;
			newrule.Status=Status.Clone() as SimpleColumn;
			newrule.CreateAt=CreateAt.Clone() as SimpleColumn;
			newrule.ApproveMsg=ApproveMsg.Clone() as SimpleColumn;
            return newrule;
		}
		
		/// <summary>
		/// 获取列引用,便于构建实体
		/// </summary>
		[System.Runtime.Serialization.IgnoreDataMember]
        [System.Web.Script.Serialization.ScriptIgnore]
		public Entity _ { get { return new Entity(); } }

		#endregion //"Helper"
		
		#region "Nested Type"
				/// <summary>
		/// 实体
		/// </summary>
		[System.Serializable]
		[DataContract]
		public class Entity
		{
			/// <summary>
			/// 变量名称
			/// </summary>
			[DataMember]
            public string Var_ { get; private set; }

			/// <summary>
			/// Parameterless so that ToEntity's factory o=&gt;new Entity() and the rule's _
			/// property can create instances.
			/// </summary>
			public Entity()
			{
			}
            
            /// <summary>			
            /// Id			
            /// </summary>			
			[DataMember]
			public int Id{get;set;}

			/// <summary>			
			/// 用户ID			
			/// </summary>			
			[DataMember]
			public string UserID{get;set;}

			/// <summary>			
			/// 图片类型			
			/// </summary>			
			[DataMember]
			public UserImgTypeEnum Type{get;set;}

			/// <summary>			
			/// 附件ID			
			/// </summary>			
			[DataMember]
			public int AnnexID{get;set;}

			/// <summary>			
			/// 审核状态			
			/// </summary>			
			[DataMember]
			public ApproveStatusEnum Status{get;set;}

			/// <summary>			
			/// 创建时间			
			/// </summary>			
			[DataMember]
			public DateTime CreateAt{get;set;}

			/// <summary>			
			/// 审核信息			
			/// </summary>			
			[DataMember]
			public string ApproveMsg{get;set;}

			#region other
			
			/// <summary>
			/// Type的显示值
			/// </summary>
			[IgnoreDataMember]
			public string Type_Res
			{
				// Looks up text through DbRes.GetRes on every read. It carries only
				// IgnoreDataMember, so unlike CreateAt_Res it is not marked ScriptIgnore.
				get { return DbRes.GetRes(Type); }
			}

			/// <summary>
			/// Status的显示值
			/// </summary>
			[IgnoreDataMember]
			public string Status_Res
			{
				get { return DbRes.GetRes(Status); }
			}

			/// <summary>
			/// CreateAt的文本值
			/// </summary>
			[System.Runtime.Serialization.IgnoreDataMember]
            [System.Web.Script.Serialization.ScriptIgnore]
			public string CreateAt_Res
			{
				// Wraps CreateAt in MyCmn.MyDate and returns its ToString. A default DateTime is
				// passed in unchanged.
				get { return new MyCmn.MyDate(CreateAt).ToString(); }
			}

			public object Clone()
			{
			    // Hands the copy to MyCmn.ValueProc.CloneEntity. The return type is object, so
			    // callers cast back to Entity.
			    return MyCmn.ValueProc.CloneEntity(this);
			}
			
			#endregion //other
        }

        #endregion //"Nested Type"

	}
}
#pragma warning restore 1591
