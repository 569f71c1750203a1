/*
 * Describes the login-account table to the MyOql query layer and offers typed lookups and deletes
 * against it. The constructor builds one SimpleColumn per field, and the Get* overrides report
 * those columns, the UserID primary key, the LoginName unique group and the table name to
 * RuleBase. The Find and Delete helpers pass this rule and a lambda over its columns to dboSelect
 * or dboRule. Lookups return rows as the nested Entity class. Clone rebuilds the rule and swaps in
 * copies of its config, filter and columns, so a copy can be changed on its own.
 */
using System.Linq;
using System.Data;
using MyOql;
using MyCmn;
namespace DbEnt
{
	[System.Serializable]
	[System.Runtime.Serialization.DataContract]
	public sealed class LoginUserRule : RuleBase,ITableRule,System.ICloneable
	{
		/// <summary>
		/// 登录帐号
		/// </summary>
		public LoginUserRule():base("LoginUser")
		{
			// Each column is bound to this rule instance by the first argument. UserID and
			// ErrorLoginTimes are Int32 and LastLoginAt is DateTime. The rest are AnsiString, 50
			// long, except SysTempPwd at 45.
			UserID = new SimpleColumn(this, DbType.Int32, 10, 0, "UserID", "UserID", false);
			LoginName = new SimpleColumn(this, DbType.AnsiString, 50, 0, "LoginName", "LoginName", true);
			Password = new SimpleColumn(this, DbType.AnsiString, 50, 0, "Password", "Password", true);
			LastLoginAt = new SimpleColumn(this, DbType.DateTime, 8, 3, "LastLoginAt", "LastLoginAt", true);
			ErrorLoginTimes = new SimpleColumn(this, DbType.Int32, 10, 0, "ErrorLoginTimes", "ErrorLoginTimes", false);
			SysTempPwd = new SimpleColumn(this, DbType.AnsiString, 45, 0, "SysTempPwd", "SysTempPwd", true);
		}
		#region 輸出欄位屬性
		[System.Runtime.Serialization.DataMember]
		public SimpleColumn UserID { get; private set; }
		[System.Runtime.Serialization.DataMember]
		public SimpleColumn LoginName { get; private set; }
		[System.Runtime.Serialization.DataMember]
		public SimpleColumn Password { get; private set; }
		[System.Runtime.Serialization.DataMember]
		public SimpleColumn LastLoginAt { get; private set; }
		[System.Runtime.Serialization.DataMember]
		public SimpleColumn ErrorLoginTimes { get; private set; }
		[System.Runtime.Serialization.DataMember]
		public SimpleColumn SysTempPwd { get; private set; }
		/// <summary>
		/// A column added in the constructor must also be added here and in Clone, or it is left
		/// out of this list and of copies.
		/// </summary>
		public override SimpleColumn[] GetColumns()
		{
			 return new SimpleColumn[]{UserID,LoginName,Password,LastLoginAt,ErrorLoginTimes,SysTempPwd};
		}
		#endregion
		#region 自身主鍵處理區
		public override SimpleColumn[] GetPrimaryKeys()
		{
			return new SimpleColumn[]{UserID};
		}
		#endregion
		#region 計算鍵處理區
		public override SimpleColumn[] GetComputeKeys()
		{
			return new SimpleColumn[0];
		}
		#endregion
		#region 自動增值列
		/// <summary>
		/// Returns null, so no column is reported as auto-incrementing for this table.
		/// </summary>
		public override SimpleColumn GetAutoIncreKey()
		{
			return null;
		}
		#endregion
		#region 唯一列群 
		public override DbColumns[] GetUniqueKeys()
		{
			// LoginName on its own forms the single unique column group.
			return new DbColumns[]{new DbColumns(this.LoginName)};
		}
		#endregion
		#region 實體名稱
		/// <summary>
		/// The base constructor receives "LoginName"'s table alias "LoginUser", while this reports
		/// the physical name P_LoginUser.
		/// </summary>
		public override string GetDbName()
		{
			 return "P_LoginUser";
		}
		#endregion
		#region 群組名
		public override string GetGroupName()
		{
			return "";
		}
		#endregion
		#region 布林描述對應
		public override MyMyBitSummaryCollection GetBitSummarys()
		{
			return new MyMyBitSummaryCollection("");
		}
		#endregion
		#region 主鍵索引
			#region 依主鍵查詢
		public Entity FindByUserID(int UserID) {
			// An id of 0 returns null without building a query. Any other id filters the UserID
			// column against the argument, and ToEntity gets a factory that makes a fresh Entity.
			if( UserID==0) return null;
			return MyOql.dboSelect.SelectWhere<LoginUserRule>(this,o=>o.UserID==UserID).ToEntity(o => new Entity());
		}
		public string FindLoginNameByUserID(int UserID)
		{
			// Returns string.Empty both for id 0 and for an id with no row, so callers can't tell
			// those apart. A found row whose LoginName is null yields null.
			var rtEnt = FindByUserID(UserID);
			if (rtEnt == null) return string.Empty;
			return rtEnt.LoginName;
		}
			#endregion
			#region 依主鍵刪除資料
		public int DeleteByUserID(int UserID) {
			// An id of 0 deletes nothing and returns 0 at once. Otherwise the result is whatever
			// Execute reports for the delete filtered on UserID.
			if( UserID==0) return 0;
			return MyOql.dboRule.Delete(this,o=>o.UserID==UserID).Execute();
		}
			#endregion
		#endregion
		#region 快取索引鍵 {@LoginName}

		public Entity FindByLoginName(string LoginName) {
			// Only null short-circuits; an empty string is still sent as a filter value.
			if(LoginName==null) return null;
			return MyOql.dboSelect.SelectWhere<LoginUserRule>(this,o=>o.LoginName==LoginName).ToEntity(o=> new Entity());
		}
		public int DeleteByLoginName(string LoginName) {
			// Same guard as FindByLoginName: null returns 0, while an empty string still runs the
			// delete.
			if(LoginName==null) return 0;
			return MyOql.dboRule.Delete(this,o=>o.LoginName==LoginName).Execute();
		}
		#endregion


		#region 複製屬性集合
		public override object Clone()
		{
			// Starts from a fresh rule, then overwrites its constructor-made columns with clones
			// of this instance's columns. _Config_ and DataWhere are cloned only when non-null;
			// otherwise the new rule keeps its own defaults. _AsName and _ReConfig are copied by
			// plain assignment.
			var rt=new LoginUserRule(); 
			if(this._Config_ != null) rt._Config_ =this._Config_.Clone() as RuleRuntimeConfig;rt._AsName=this._AsName;rt._ReConfig=this._ReConfig;
			if(this.DataWhere != null) {
				rt.DataWhere=this.DataWhere.Clone() as WhereClip;
			}
			rt.UserID=UserID.Clone() as SimpleColumn;
			rt.LoginName=LoginName.Clone() as SimpleColumn;
			rt.Password=Password.Clone() as SimpleColumn;
			rt.LastLoginAt=LastLoginAt.Clone() as SimpleColumn;
			rt.ErrorLoginTimes=ErrorLoginTimes.Clone() as SimpleColumn;
			rt.SysTempPwd=SysTempPwd.Clone() as SimpleColumn;
			return rt;
		}
		#endregion
		#region 回傳新的實例
		/// <summary>
		/// [禁止使用] dbo語法的取得廠內模式,DA程式請使用 entEmp=new EmpRule(); MyOql.dboSelect.SelectWhere(entEmp).ToList(o=> o ); 
		/// </summary>
		[System.Web.Script.Serialization.ScriptIgnore]
		[System.Runtime.Serialization.IgnoreDataMember]
		public Entity _
		{
			get
			{
				// Every read returns a new, empty Entity; nothing is loaded or cached.
				return new Entity();
			}
		}
		#endregion
		/// <summary>
		/// [禁止使用] dbo語法的取得廠內模式User資料實體
		/// </summary>
		[System.Serializable]
		[System.Runtime.Serialization.DataContract]
		public class Entity
		{
			/// <summary>
			/// 請勿使用
			/// </summary>
			[System.Runtime.Serialization.DataMember]
			public string Var_ { get; private set; }
			public Entity() { }
			#region 輸出欄位屬性
			/// <summary>
			/// [PK] [UserID] User PK
			/// </summary>
			[System.Runtime.Serialization.DataMember]
			public int UserID{get;set;}
			/// <summary>
			/// [LoginName] 
			/// </summary>
			[System.Runtime.Serialization.DataMember]
			public string LoginName{get;set;}
			/// <summary>
			/// [Password] 
			/// </summary>
			[System.Runtime.Serialization.DataMember]
			public string Password{get;set;}
			/// <summary>
			/// [LastLoginAt] 
			/// </summary>
			[System.Runtime.Serialization.DataMember]
			public System.DateTime LastLoginAt{get;set;}
			/// <summary>
			/// [密碼錯誤次數] 
			/// </summary>
			[System.Runtime.Serialization.DataMember]
			public int ErrorLoginTimes{get;set;}
			/// <summary>
			/// [SysTempPwd] 系統暫存密碼
			/// </summary>
			[System.Runtime.Serialization.DataMember]
			public string SysTempPwd{get;set;}
			[System.Runtime.Serialization.IgnoreDataMember]
			[System.Web.Script.Serialization.ScriptIgnore]
			public string LastLoginAt_Res  
			{
				 get
				{
					// Formatted through MyDate on each read. Being excluded from data-contract and
					// script serialization, it is never written out.
					return new MyDate(this.LastLoginAt).ToString();
				}
			}
			#endregion
			#region 複製功能
			public object Clone()
			{
				return MyCmn.ValueProc.CloneEntity<Entity>(this);
			}
			#endregion
		}
	}
}
