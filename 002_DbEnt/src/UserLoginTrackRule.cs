/*
 * Maps the P_UserLoginTrack table for the MyOql query layer. The constructor builds twelve
 * SimpleColumns owned by this rule, and the overrides report them with Id as the only primary and
 * auto-increment key and no unique keys. FindById, FindLoginNameById and DeleteById build Id
 * filters and pass them to dboSelect or dboRule, and FindLoginNameById is layered on FindById.
 * Results are the nested Entity, which mirrors the columns with typed properties plus display text
 * for ClientType and LoginAt. Because the class has a property named System, references to the
 * namespace are written as global::System.
 */
#pragma warning disable 1591
namespace DbEnt
{
	using System;
	using System.Linq.Expressions;
	using System.Runtime.Serialization;
    using MyOql;

	/// <summary>
	/// UserLoginTrack
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class UserLoginTrackRule : RuleBase, ITableRule
	{
        /// <summary>
        /// Column flags here: the trailing bool is false only for Id, LoginAt and IsSuccess.
        /// LoginAt is the only DateTime column and IsSuccess the only Boolean one.
        /// </summary>
        public UserLoginTrackRule() : base("UserLoginTrack") 
		{
			this.Id = new SimpleColumn(this, global::System.Data.DbType.Int32, 10,0,"Id","Id", false);
			this.LoginName = new SimpleColumn(this, global::System.Data.DbType.AnsiString, 50,0,"LoginName","LoginName", true);
			this.Password = new SimpleColumn(this, global::System.Data.DbType.AnsiString, 50,0,"Password","Password", true);
			this.System = new SimpleColumn(this, global::System.Data.DbType.AnsiString, 50,0,"System","System", true);
			this.LoginAt = new SimpleColumn(this, global::System.Data.DbType.DateTime, 8,3,"LoginAt","LoginAt", false);
			this.ClientIp = new SimpleColumn(this, global::System.Data.DbType.AnsiString, 32,0,"ClientIp","ClientIp", true);
			this.AppVersion = new SimpleColumn(this, global::System.Data.DbType.AnsiString, 32,0,"AppVersion","AppVersion", true);
			this.DeviceId = new SimpleColumn(this, global::System.Data.DbType.AnsiString, 32,0,"DeviceId","DeviceId", true);
			this.ClientType = new SimpleColumn(this, global::System.Data.DbType.AnsiString, 50,0,"ClientType","ClientType", true);
			this.ClientInfo = new SimpleColumn(this, global::System.Data.DbType.AnsiString, 200,0,"ClientInfo","ClientInfo", true);
			this.IsSuccess = new SimpleColumn(this, global::System.Data.DbType.Boolean, 1,0,"IsSuccess","IsSuccess", false);
			this.Imei = new SimpleColumn(this, global::System.Data.DbType.AnsiString, 45,0,"Imei","Imei", true);
        }

#region "Columns"		
			
		/// <summary>
		/// All twelve columns follow this pattern: a private setter, so only the constructor and
		/// Clone replace a column.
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
		
		private SimpleColumn _LoginName;
		/// <summary>			
		/// 登录名			
		/// </summary>
		[DataMember]
		public SimpleColumn LoginName
		{
			get { return _LoginName; }
			private set { _LoginName = value; }
		}
		
		private SimpleColumn _Password;
		/// <summary>			
		/// 密码			
		/// </summary>
		[DataMember]
		public SimpleColumn Password
		{
			get { return _Password; }
			private set { _Password = value; }
		}
		
		/// <summary>
		/// Inside this class, the name System resolves to this property rather than the namespace.
		/// That is why the constructor and attributes write global::System.
		/// </summary>
		private SimpleColumn _System;
		/// <summary>			
		/// 系统			
		/// </summary>
		[DataMember]
		public SimpleColumn System
		{
			get { return _System; }
			private set { _System = value; }
		}
		
		private SimpleColumn _LoginAt;
		/// <summary>			
		/// 登录时间			
		/// </summary>
		[DataMember]
		public SimpleColumn LoginAt
		{
			get { return _LoginAt; }
			private set { _LoginAt = value; }
		}
		
		private SimpleColumn _ClientIp;
		/// <summary>			
		/// ip地址			
		/// </summary>
		[DataMember]
		public SimpleColumn ClientIp
		{
			get { return _ClientIp; }
			private set { _ClientIp = value; }
		}
		
		private SimpleColumn _AppVersion;
		/// <summary>			
		/// 程序版本			
		/// </summary>
		[DataMember]
		public SimpleColumn AppVersion
		{
			get { return _AppVersion; }
			private set { _AppVersion = value; }
		}
		
		private SimpleColumn _DeviceId;
		/// <summary>			
		/// 设备标记,智能终端上报,为设备IMEI码,用于测试机器是否经常切换			
		/// </summary>
		[DataMember]
		public SimpleColumn DeviceId
		{
			get { return _DeviceId; }
			private set { _DeviceId = value; }
		}
		
		private SimpleColumn _ClientType;
		/// <summary>			
		/// 客户端类型			
		/// </summary>
		[DataMember]
		public SimpleColumn ClientType
		{
			get { return _ClientType; }
			private set { _ClientType = value; }
		}
		
		private SimpleColumn _ClientInfo;
		/// <summary>			
		/// 客户端信息(设备,系统信息)			
		/// </summary>
		[DataMember]
		public SimpleColumn ClientInfo
		{
			get { return _ClientInfo; }
			private set { _ClientInfo = value; }
		}
		
		private SimpleColumn _IsSuccess;
		/// <summary>			
		/// 是否登录成功			
		/// </summary>
		[DataMember]
		public SimpleColumn IsSuccess
		{
			get { return _IsSuccess; }
			private set { _IsSuccess = value; }
		}
		
		private SimpleColumn _Imei;
		/// <summary>			
		/// 手机号			
		/// </summary>
		[DataMember]
		public SimpleColumn Imei
		{
			get { return _Imei; }
			private set { _Imei = value; }
		}
		
#endregion

		/// <summary>
		/// Returns a new array on each call, in constructor order. A new column also has to be
		/// added to the constructor and to Clone.
		/// </summary>
		public override SimpleColumn[] GetColumns()
		{
			return new SimpleColumn[]{this.Id,this.LoginName,this.Password,this.System,this.LoginAt,this.ClientIp,this.AppVersion,this.DeviceId,this.ClientType,this.ClientInfo,this.IsSuccess,this.Imei};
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
		/// Id is both the only primary key and the auto-increment key.
		/// </summary>
		public override SimpleColumn GetAutoIncreKey()
		{
           return Id;
		}
		
		/// <summary>
		/// Returns null rather than an empty array. No unique-key lookups exist for this table,
		/// only the Id-based helpers below.
		/// </summary>
		public override DbColumns[] GetUniqueKeys()
		{
			return null;
		}
		
		public override string GetDbName()
		{
			// Returns the table name. The rule itself is constructed with "UserLoginTrack" without
			// the prefix.
			return "P_UserLoginTrack";
		}
		
		public override string GetGroupName()
		{
			return "";
		}
		
		public override MyMyBitSummaryCollection GetBitSummarys()
		{
			// The summary is built from text that names the IsSuccess column, the only Boolean
			// column in the table.
			return new MyMyBitSummaryCollection("IsSuccess=");
		}
		
		#region "Query"
		
		/// <summary>
		/// 按Id查询一行数据,无则返回null		
		/// </summary>
		public Entity FindById(int Id)
		{
			// An Id of 0 returns null with no query. Otherwise a select filtered on Id is mapped
			// into a new Entity by ToEntity.
			if(Id==0)return null;
			return dboSelect.SelectWhere(this, o=>o.Id==Id).ToEntity(o=>new Entity());
		}
		
		/// <summary>
		/// 按Id查询LoginName
		/// </summary>
		public string FindLoginNameById(int Id)
		{
			// Because this reuses FindById, both an Id of 0 and a missing row give string.Empty. A
			// found row whose LoginName is null gives null, so callers can see either value.
			Entity entity=FindById(Id);
			if (entity == null) return string.Empty;
			return entity.LoginName;
		}
		
	    #endregion //"Query"
	    
	    #region "Delete"
	    
		/// <summary>
		/// 按Id删除一行数据		
		/// </summary>
		public int DeleteById(int Id)
		{
			// An Id of 0 returns 0 without running a delete. Otherwise it returns what Execute
			// gives for the delete filtered on Id.
			if(Id==0)return 0;
			return dboRule.Delete(this, o=>o.Id==Id).Execute();
		}
		
		#endregion //"Delete"

		#region "Helper"
		
		public override object Clone()
		{
			// The constructor builds fresh columns, and the assignments below replace them with
			// clones of this instance's columns.
			var newrule=new UserLoginTrackRule();
			// Configuration and the where clause are cloned only when set. The alias and _ReConfig
			// are copied by assignment.
			if(_Config_ !=null) newrule._Config_=_Config_.Clone() as RuleRuntimeConfig;
			newrule._AsName =_AsName;
			newrule._ReConfig =_ReConfig;
			if(DataWhere !=null )
			{
				newrule.DataWhere =DataWhere.Clone() as WhereClip;
			}
			newrule.Id=Id.Clone() as SimpleColumn;
			newrule.LoginName=LoginName.Clone() as SimpleColumn;
			newrule.Password=Password.Clone() as SimpleColumn;
			// System here is this rule's column property, not the namespace.
			newrule.System=System.Clone() as SimpleColumn;
			newrule.LoginAt=LoginAt.Clone() as SimpleColumn;
			newrule.ClientIp=ClientIp.Clone() as SimpleColumn;
			newrule.AppVersion=AppVersion.Clone() as SimpleColumn;
			newrule.DeviceId=DeviceId.Clone() as SimpleColumn;
			newrule.ClientType=ClientType.Clone() as SimpleColumn;
			newrule.ClientInfo=ClientInfo.Clone() as SimpleColumn;
			newrule.IsSuccess=IsSuccess.Clone() as SimpleColumn;
			newrule.Imei=Imei.Clone() as SimpleColumn;
            return newrule;
		}
		
		/// <summary>
		/// 获取列引用,便于构建实体
		/// </summary>
		[IgnoreDataMember]
        [global::System.Web.Script.Serialization.ScriptIgnore]
		public Entity _ { get { return new Entity(); } }

		#endregion //"Helper"
		
		#region "Nested Type"
				/// <summary>
		/// 实体
		/// </summary>
		[Serializable]
		[DataContract]
		public class Entity
		{
			/// <summary>
			/// 变量名称
			/// </summary>
			[DataMember]
            public string Var_ { get; private set; }

			/// <summary>
			/// Parameterless so that ToEntity's factory and the rule's _ property can create
			/// instances. None of the properties are set here, so LoginAt starts as the default
			/// DateTime and IsSuccess as false.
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
			/// 登录名			
			/// </summary>			
			[DataMember]
			public string LoginName{get;set;}

			/// <summary>			
			/// 密码			
			/// </summary>			
			[DataMember]
			public string Password{get;set;}

			/// <summary>			
			/// 系统			
			/// </summary>			
			[DataMember]
			public string System{get;set;}

			/// <summary>			
			/// 登录时间			
			/// </summary>			
			[DataMember]
			public DateTime LoginAt{get;set;}

			/// <summary>			
			/// ip地址			
			/// </summary>			
			[DataMember]
			public string ClientIp{get;set;}

			/// <summary>			
			/// 程序版本			
			/// </summary>			
			[DataMember]
			public string AppVersion{get;set;}

			/// <summary>			
			/// 设备标记,智能终端上报,为设备IMEI码,用于测试机器是否经常切换			
			/// </summary>			
			[DataMember]
			public string DeviceId{get;set;}

			/// <summary>			
			/// 客户端类型			
			/// </summary>			
			[DataMember]
			public LoginClientType ClientType{get;set;}

			/// <summary>			
			/// 客户端信息(设备,系统信息)			
			/// </summary>			
			[DataMember]
			public string ClientInfo{get;set;}

			/// <summary>			
			/// 是否登录成功			
			/// </summary>			
			[DataMember]
			public bool IsSuccess{get;set;}

			/// <summary>			
			/// 手机号			
			/// </summary>			
			[DataMember]
			public string Imei{get;set;}

			#region other
			
			/// <summary>
			/// ClientType的显示值
			/// </summary>
			[IgnoreDataMember]
			public string ClientType_Res
			{
				// Looks up display text through DbRes.GetRes on each read. Without ScriptIgnore,
				// JavaScriptSerializer still includes it, while DataContract serialization skips
				// it.
				get { return DbRes.GetRes(ClientType); }
			}

			/// <summary>
			/// LoginAt的文本值
			/// </summary>
			[IgnoreDataMember]
            [global::System.Web.Script.Serialization.ScriptIgnore]
			public string LoginAt_Res
			{
				// Formats LoginAt through MyCmn.MyDate. It is excluded from both DataContract and
				// JavaScriptSerializer output.
				get { return new MyCmn.MyDate(LoginAt).ToString(); }
			}

			public object Clone()
			{
			    // Hands the copy to MyCmn.ValueProc.CloneEntity. The result is typed object and
			    // needs a cast back to Entity.
			    return MyCmn.ValueProc.CloneEntity(this);
			}
			
			#endregion //other
        }

        #endregion //"Nested Type"

	}
}
#pragma warning restore 1591
