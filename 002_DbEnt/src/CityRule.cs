/*
 * Maps the City table, stored as S_City, for the MyOql data layer. Each column is a SimpleColumn
 * on the rule, and the nested Entity holds one row's values. FindById, FindNameById and DeleteById
 * run queries through dboSelect and dboRule. GetCityInfo, CityIsCapital and GetCityFullInfo read
 * rows from MyCache.GetCitys() instead. The Wbs column is a comma-separated chain of ancestor Ids,
 * and its length decides whether a row counts as a province, city, county or town.
 */
using MyOql;
using System;
using System.Data;
using System.Linq;
using MyCmn;
using System.Runtime.Serialization;
namespace DbEnt {
#region Entity

/// <summary>
/// City
/// </summary>
[Serializable]
[DataContract]
public sealed class CityRule : RuleBase, ITableRule, ICloneable {
	private SimpleColumn _Id;
	private SimpleColumn _Pid;
	private SimpleColumn _Wbs;
	private SimpleColumn _Name;
	private SimpleColumn _Sort;
	private SimpleColumn _Code;
	private SimpleColumn _Level;

	/// <summary>
	/// Every column is built here, so the column getters return non-null after construction. Clone
	/// also goes through this constructor and then replaces each column with a clone.
	/// </summary>
	public CityRule() : base("City")
	{
		Id=new SimpleColumn(this,DbType.Int32,10,0,"Id","Id",false);
		Pid=new SimpleColumn(this,DbType.Int32,10,0,"Pid","PID",false);
		Wbs=new SimpleColumn(this,DbType.AnsiString,2000,0,"Wbs","Wbs",false);
		Name=new SimpleColumn(this,DbType.AnsiString,100,0,"Name","Name",false);
		Sort=new SimpleColumn(this,DbType.String,10,0,"Sort","Sort",false);
		Code=new SimpleColumn(this,DbType.AnsiString,100,0,"Code","Code",true);
		Level=new SimpleColumn(this,DbType.Int32,10,0,"Level","Level",true);
	}
	
	/// <summary>
	///Id
	/// </summary>
	[DataMember]
	public SimpleColumn Id
	{
		get { return _Id; }
		private set { _Id = value; }
	}
	
	/// <summary>
	///PID
	/// </summary>
	[DataMember]
	public SimpleColumn Pid
	{
		get { return _Pid; }
		private set { _Pid = value; }
	}
	
	/// <summary>
	///Wbs
	/// </summary>
	[DataMember]
	public SimpleColumn Wbs
	{
		get { return _Wbs; }
		private set { _Wbs = value; }
	}
	
	/// <summary>
	///Name
	/// </summary>
	[DataMember]
	public SimpleColumn Name
	{
		get { return _Name; }
		private set { _Name = value; }
	}
	
	/// <summary>
	///Sort
	/// </summary>
	[DataMember]
	public SimpleColumn Sort
	{
		get { return _Sort; }
		private set { _Sort = value; }
	}
	
	/// <summary>
	///Code
	/// </summary>
	[DataMember]
	public SimpleColumn Code
	{
		get { return _Code; }
		private set { _Code = value; }
	}
	
	/// <summary>
	///Level
	/// </summary>
	[DataMember]
	public SimpleColumn Level
	{
		get { return _Level; }
		private set { _Level = value; }
	}

	public override SimpleColumn[] GetColumns()
	{
		// This list, Clone and Entity must stay in step: a column added to the class needs an
		// entry in all three.
		return new SimpleColumn[]{Id,Pid,Wbs,Name,Sort,Code,Level};
	}
	public override SimpleColumn[] GetPrimaryKeys()
	{
		// Only Id is a primary key. GetUniqueKeys and GetAutoIncreKey return null, while
		// GetComputeKeys returns an empty array.
		return new SimpleColumn[]{Id};
	}
	public override SimpleColumn[] GetComputeKeys()
	{
		return new SimpleColumn[]{};
	}
	public override SimpleColumn GetAutoIncreKey()
	{
		return null;
	}
	public override DbColumns[]  GetUniqueKeys()
	{
		return null;
	}
	public override string GetDbName()
	{
		return "S_City";
	}
	public override string GetGroupName()
	{
		return "";
	}
	/// <summary>
	/// 取得IsLeaf＝非权限容器/权限容器;IsValidate=合法非法的位域枚举定义
	/// </summary>
	/// <returns>位域枚举对应</returns>
	public override MyMyBitSummaryCollection GetBitSummarys()
	{
		return new MyMyBitSummaryCollection("IsLeaf=叶子,非叶子;IsValidate=合法,非法");
	}

public CityRule.Entity FindById(int Id)
{
// Id 0 returns null before any query is built, and FindNameById turns that null into an empty
// string.
if (Id==0) return null;
return dboSelect.SelectWhere<CityRule>(this,o=>o.Id==Id).ToEntity<CityRule.Entity>(o=> new CityRule.Entity());
}

/// <summary>
/// 根据  Id:Id 获取 Name
/// </summary>
public string FindNameById(int Id)
{
var obj = FindById(Id);
if (obj==null) return string.Empty;
return obj.Name;
}

	/// <summary>
	///根据  Id:Id 删除记录
	/// </summary>
	public int DeleteById(int Id)
	{
// Id 0 returns 0 without issuing a delete. Otherwise the result of Execute is returned.
if (Id==0) return 0;
		return dboRule.Delete<CityRule>(this,o=>o.Id==Id).Execute();
	}


	public override object Clone(){
		CityRule obj= new CityRule();
		// The config and the where clause are cloned only when they are set, while the alias and
		// _ReConfig are assigned as they are.
		if(this._Config_!=null)obj._Config_=_Config_.Clone() as RuleRuntimeConfig;
		obj._AsName=this._AsName;
		obj._ReConfig =this._ReConfig;
		if(this.DataWhere!=null){
			obj.DataWhere=this.DataWhere.Clone() as WhereClip;}
		obj.Id =_Id.Clone() as SimpleColumn;
		obj.Pid =_Pid.Clone() as SimpleColumn;
		obj.Wbs =_Wbs.Clone() as SimpleColumn;
		obj.Name =_Name.Clone() as SimpleColumn;
		obj.Sort =_Sort.Clone() as SimpleColumn;
		obj.Code =_Code.Clone() as SimpleColumn;
		obj.Level =_Level.Clone() as SimpleColumn;
		return obj;
	}
	
	///<summary>
	///取得表 Ent 的实体结果
	///</summary>
	[System.Web.Script.Serialization.ScriptIgnore,IgnoreDataMember]
	public Entity _ {
		// Each read returns a new empty Entity. ScriptIgnore and IgnoreDataMember keep serializers
		// from emitting this property.
		get{
			return new Entity();
		}
	}

	#region Entity
	/// <summary>
	/// City
	/// </summary>
	[Serializable]
	[DataContract]
	public class Entity{
		/// <summary>
		/// Entity mirrors the rule's columns as plain values. Var_ has only a private setter, so
		/// outside code cannot assign it.
		/// </summary>
		private string _Var_;
		private int _Id;
		private int _Pid;
		private string _Wbs;
		private string _Name;
		private string _Sort;
		private string _Code;
		private int _Level;
		/// <summary>
		/// 扩展属性
		/// </summary>
		[DataMember]
		public string Var_
		{
			get { return _Var_; }
			private set { _Var_ = value; }
		}
		/// <summary>
		///Id
		/// </summary>
		[DataMember]
		public int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
		/// <summary>
		///PID
		/// </summary>
		[DataMember]
		public int Pid
		{
			get { return _Pid; }
			set { _Pid = value; }
		}
		/// <summary>
		///Wbs
		/// </summary>
		[DataMember]
		public string Wbs
		{
			get { return _Wbs; }
			set { _Wbs = value; }
		}
		/// <summary>
		///Name
		/// </summary>
		[DataMember]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		/// <summary>
		///Sort
		/// </summary>
		[DataMember]
		public string Sort
		{
			get { return _Sort; }
			set { _Sort = value; }
		}
		/// <summary>
		///Code
		/// </summary>
		[DataMember]
		public string Code
		{
			get { return _Code; }
			set { _Code = value; }
		}
		/// <summary>
		///Level
		/// </summary>
		[DataMember]
		public int Level
		{
			get { return _Level; }
			set { _Level = value; }
		}
		public object Clone() {
			return ValueProc.CloneEntity(this);
		}
	}
	#endregion
	
	/// <summary>
	/// 获取指定城市的基础信息
	/// </summary>
	/// <param name="CityID"></param>
	/// <returns></returns>
	public CityInfo GetCityInfo(int CityID)
	{
		// An Id of 0 and an Id missing from the cache both yield a fresh CityInfo with default
		// field values.
		if (CityID == 0) return new CityInfo();

		// Cached rows are matched by their Id column converted with AsInt.
		var item = MyCache.GetCitys().FirstOrDefault((r, t) => r[t.Id].AsInt() == CityID);

		CityInfo info = new CityInfo();
		if (item == null)
		{
			return info;
		}
		info.Id = item[dbr.City.Id].AsInt();
		info.Name = item[dbr.City.Name].AsString("");
		info.Level = item[dbr.City.Level].AsInt();
		return info;
	}

	/// <summary>
	/// 判断给定的城市编号是否直辖市
	/// </summary>
	/// <param name="CityID"></param>
	/// <returns></returns>
	public bool CityIsCapital(int CityID)
	{
		var item = MyCache.GetCitys().FirstOrDefault((r, t) => r[t.Id].AsInt() == CityID);
		if (item == null)
		{
			return false;
		}
		// The row's Wbs ancestors and its own Id are joined with commas, and each part is tested
		// by dbr.CityIsCapital. All stops at the first false, which the lambda returns right after
		// setting ret, so ret is true when any ancestor or the city itself matches.
		bool ret = false;
		//查询wbs中还有没有直辖市城市
		(item[dbr.City.Wbs].AsString("") + "," + item[dbr.City.Id].AsString("")).MySplit(',').All(o =>
		{
			if (dbr.CityIsCapital(o.AsInt()))
			{
				ret = true;
				return false;
			}
			return true;
		});
		return ret;
	}

	/// <summary>
	/// 获取指定城市编号的出省，市，区，街道完整的信息
	/// </summary>
	/// <param name="CityID"></param>
	/// <returns></returns>
	public CityFullInfo GetCityFullInfo(int CityID)
	{
		if (CityID == 0) return new CityFullInfo();

		var item = MyCache.GetCitys().FirstOrDefault((r, t) => r[t.Id].AsInt() == CityID);

		CityFullInfo info = new CityFullInfo();
		if (item == null)
		{
			return info;
		}

		// Empty parts and "0" are dropped, so stray commas and a root 0 are not counted. For
		// example, Wbs "0,3,17" gives pids ["3","17"], length 2, so the row is a county in
		// province 3 and city 17.
		var pids = item["Wbs"].AsString("").Split(',').Where(o=>o!="" && o!="0").ToArray();
		// A row with no ancestors is itself a province.
		if (pids.Length == 0)
		{
			info.ProvinceID = item[dbr.City.Id].AsInt();
			info.ProvinceName = item[dbr.City.Name].AsString("");
			return info;
		}
		if (pids.Length == 1)
		{
			info.CityID = item[dbr.City.Id].AsInt();
			info.CityName = item[dbr.City.Name].AsString("");

			// The parent province is looked up in the cache by the single ancestor Id, and its
			// name is read from p directly.
			var p = MyCache.GetCitys().FirstOrDefault((r, t) => r[t.Id].AsInt() == pids.First().AsInt());

			info.ProvinceID = pids.First().AsInt();
			info.ProvinceName = p[dbr.City.Name].AsString("");
		}
		else if (pids.Length == 2)
		{
			info.CountyID = item[dbr.City.Id].AsInt();
			info.CountyName = item[dbr.City.Name].AsString("");

			info.ProvinceID = pids.First().AsInt();
			info.CityID = pids[1].AsInt();

			// Names are taken by position in the filtered rows. p[0] and p[1] are the province and
			// the city only when the cached rows come in that order.
			var p = MyCache.GetCitys().Where((r, t) => r[t.Id].AsString("").IsIn(pids)).Rows;
			info.ProvinceName = p[0][dbr.City.Name].AsString("");
			info.CityName = p[1][dbr.City.Name].AsString("");
		}
		else if (pids.Length == 3)
		{
			info.TownID = item[dbr.City.Id].AsInt();
			info.TownName = item[dbr.City.Name].AsString("");

			info.ProvinceID = pids[0].AsInt();
			info.CityID = pids[1].AsInt();
			info.CountyID = pids[2].AsInt();

			// As above, this assumes the cached rows appear in province, city, county order.
			var p = MyCache.GetCitys().Where((r, t) => r[t.Id].AsString("").IsIn(pids)).Rows;
			info.ProvinceName = p[0][dbr.City.Name].AsString("");
			info.CityName = p[1][dbr.City.Name].AsString("");
			info.CountyName = p[2][dbr.City.Name].AsString("");
		}
		// With more than three ancestors no branch runs, and info comes back with default field
		// values.
		return info;
	}

}
#endregion

}
