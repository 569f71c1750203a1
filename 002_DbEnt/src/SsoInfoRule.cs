/*
 * Maps the login-token records table for MyOql, with Id as both primary key and auto-increment
 * column. The constructor creates the columns bound to this rule, and the Get* overrides expose
 * them, the keys and the table name to RuleBase. FindById and DeleteById reject id 0 before
 * handing a lambda filter over Id to dboSelect or dboRule. FindLoginNameById builds on FindById.
 * Clone copies config, filter and every column onto a new instance, so work on the copy leaves the
 * original untouched.
 */
using System.Linq;
using System.Data;
using MyOql;
using MyCmn;
namespace DbEnt
{
	[System.Serializable]
	[System.Runtime.Serialization.DataContract]
	public sealed class SsoInfoRule : RuleBase,ITableRule,System.ICloneable
	{
		/// <summary>
		/// 登陆记录
		/// </summary>
		public SsoInfoRule():base("SsoInfo")
		{
			// Columns are bound to this rule instance. IsLost is Boolean, CityID Int32 and
			// CreateAt DateTime; the remaining columns are AnsiString.
			Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
			LoginName = new SimpleColumn(this, DbType.AnsiString, 45, 0, "LoginName", "LoginName", true);
			Imei = new SimpleColumn(this, DbType.AnsiString, 50, 0, "Imei", "Imei", true);
			TokenID = new SimpleColumn(this, DbType.AnsiString, 50, 0, "TokenID", "TokenID", true);
			CreateAt = new SimpleColumn(this, DbType.DateTime, 8, 3, "CreateAt", "CreateAt", true);
			OpVersion = new SimpleColumn(this, DbType.AnsiString, 50, 0, "OpVersion", "OpVersion", true);
			IsLost = new SimpleColumn(this, DbType.Boolean, 1, 0, "IsLost", "IsLost", true);
			CityID = new SimpleColumn(this, DbType.Int32, 10, 0, "CityID", "CityID", true);
		}
		#region 輸出欄位屬性
		[System.Runtime.Serialization.DataMember]
		public SimpleColumn Id { get; private set; }
		[System.Runtime.Serialization.DataMember]
		public SimpleColumn LoginName { get; private set; }
		[System.Runtime.Serialization.DataMember]
		public SimpleColumn Imei { get; private set; }
		[System.Runtime.Serialization.DataMember]
		public SimpleColumn TokenID { get; private set; }
		[System.Runtime.Serialization.DataMember]
		public SimpleColumn CreateAt { get; private set; }
		[System.Runtime.Serialization.DataMember]
		public SimpleColumn OpVersion { get; private set; }
		[System.Runtime.Serialization.DataMember]
		public SimpleColumn IsLost { get; private set; }
		[System.Runtime.Serialization.DataMember]
		public SimpleColumn CityID { get; private set; }
		public override SimpleColumn[] GetColumns()
		{
			 // A column added in the constructor must also be listed here and cloned in Clone.
			 return new SimpleColumn[]{Id,LoginName,Imei,TokenID,CreateAt,OpVersion,IsLost,CityID};
		}
		#endregion
		#region 自身主鍵處理區
		public override SimpleColumn[] GetPrimaryKeys()
		{
			return new SimpleColumn[]{Id};
		}
		#endregion
		#region 計算鍵處理區
		public override SimpleColumn[] GetComputeKeys()
		{
			return new SimpleColumn[0];
		}
		#endregion
		#region 自動增值列
		public override SimpleColumn GetAutoIncreKey()
		{
			// Id is reported as auto-incrementing, so the same column appears both here and in
			// GetPrimaryKeys.
			return Id;
		}
		#endregion
		#region 唯一列群 
		public override DbColumns[] GetUniqueKeys()
		{
			// No unique column groups are declared; the result is null, not an empty array.
			return null;
		}
		#endregion
		#region 實體名稱
		public override string GetDbName()
		{
			 // The base constructor receives "SsoInfo", while this reports the physical name
			 // P_AppLoginToken.
			 return "P_AppLoginToken";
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
			// Supplies a description string keyed to the IsLost column, carrying two
			// comma-separated labels.
			return new MyMyBitSummaryCollection("IsLost=过期,正常");
		}
		#endregion
		#region 主鍵索引
			#region 依主鍵查詢
		public Entity FindById(int Id) {
			// An id of 0 returns null with no query. Otherwise the row is filtered on Id and
			// mapped through a factory that makes a fresh Entity.
			if( Id==0) return null;
			return MyOql.dboSelect.SelectWhere<SsoInfoRule>(this,o=>o.Id==Id).ToEntity(o => new Entity());
		}
			#endregion
			#region 取得指定資料欄位
		public string FindLoginNameById(int Id)
		{
			// Both id 0 and a missing row give string.Empty. A row with a null LoginName gives
			// null.
			var rtEnt = FindById(Id);
			if (rtEnt == null) return string.Empty;
			return rtEnt.LoginName;
		}
			#endregion
			#region 依主鍵刪除資料
		public int DeleteById(int Id) {
			// An id of 0 returns 0 without deleting; any other id returns the count Execute
			// reports.
			if( Id==0) return 0;
			return MyOql.dboRule.Delete(this,o=>o.Id==Id).Execute();
		}
			#endregion
		#endregion


		#region 複製屬性集合
		public override object Clone()
		{
			// The fresh rule's columns are replaced by clones of this instance's columns. _Config_
			// and DataWhere are cloned only when present, while _AsName and _ReConfig are assigned
			// directly.
			var rt=new SsoInfoRule(); 
			if(this._Config_ != null) rt._Config_ =this._Config_.Clone() as RuleRuntimeConfig;rt._AsName=this._AsName;rt._ReConfig=this._ReConfig;
			if(this.DataWhere != null) {
				rt.DataWhere=this.DataWhere.Clone() as WhereClip;
			}
			rt.Id=Id.Clone() as SimpleColumn;
			rt.LoginName=LoginName.Clone() as SimpleColumn;
			rt.Imei=Imei.Clone() as SimpleColumn;
			rt.TokenID=TokenID.Clone() as SimpleColumn;
			rt.CreateAt=CreateAt.Clone() as SimpleColumn;
			rt.OpVersion=OpVersion.Clone() as SimpleColumn;
			rt.IsLost=IsLost.Clone() as SimpleColumn;
			rt.CityID=CityID.Clone() as SimpleColumn;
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
				// Each read creates a new, empty Entity.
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
			/// [PK] [Id] 
			/// </summary>
			[System.Runtime.Serialization.DataMember]
			public int Id{get;set;}
			/// <summary>
			/// [LoginName] 
			/// </summary>
			[System.Runtime.Serialization.DataMember]
			public string LoginName{get;set;}
			/// <summary>
			/// [Imei] 
			/// </summary>
			[System.Runtime.Serialization.DataMember]
			public string Imei{get;set;}
			/// <summary>
			/// [TokenID] 
			/// </summary>
			[System.Runtime.Serialization.DataMember]
			public string TokenID{get;set;}
			/// <summary>
			/// [登录时间] 
			/// </summary>
			[System.Runtime.Serialization.DataMember]
			public System.DateTime CreateAt{get;set;}
			/// <summary>
			/// [version] 
			/// </summary>
			[System.Runtime.Serialization.DataMember]
			public string OpVersion{get;set;}
			/// <summary>
			/// [IsLost] 
			/// </summary>
			[System.Runtime.Serialization.DataMember]
			public bool IsLost{get;set;}
			/// <summary>
			/// [CityID] 
			/// </summary>
			[System.Runtime.Serialization.DataMember]
			public int CityID{get;set;}
			[System.Runtime.Serialization.IgnoreDataMember]
			[System.Web.Script.Serialization.ScriptIgnore]
			public string CreateAt_Res  
			{
				 get
				{
					// Computed from CreateAt via MyDate on each read and kept out of both
					// serializers.
					return new MyDate(this.CreateAt).ToString();
				}
			}
			#endregion
			#region 複製功能
			public object Clone()
			{
				// The copy is produced by ValueProc.CloneEntity rather than by copying fields
				// here.
				return MyCmn.ValueProc.CloneEntity<Entity>(this);
			}
			#endregion
		}
	}
}
