/*
 * Describes the P_Corporation table for the MyOql query layer. CorporationRule holds one
 * SimpleColumn per table column, and the nested Entity holds one row's values. The constructor
 * builds the columns. The Get* overrides tell RuleBase which columns, keys and names to use.
 * FindById, FindNameById and DeleteById build lambda conditions over the Id column and run them
 * through dboSelect or dboRule. Clone copies the runtime config, filter and every column object,
 * so a copy can be aliased or filtered on its own.
 */
using System;
using MyOql;
using System.Data;
using System.Web;
using System.Runtime.Serialization;
using System.Data.SqlClient;
using System.Linq.Expressions;
using MyCmn;
using System.Web.Script.Serialization;
using DbRes = System;

namespace DbEnt
{
    #region B_Corporation 企业信息表
    /// <summary>
    /// Rule object for one table; each instance owns its own set of column objects, which Clone
    /// replaces with copies.
    /// </summary>
    [Serializable, DataContract]
    public sealed class CorporationRule : RuleBase, ITableRule, ICloneable
    {
        /// <summary>
        /// The name given to the base is "Corporation", while GetDbName reports "P_Corporation".
        /// </summary>
        public CorporationRule() : base("Corporation")
        {
            // Column order here matches GetColumns and Clone, so a new column must be added in all
            // three places. Id alone passes false as the final argument, and every other column
            // passes true.
            Id = new SimpleColumn(this, DbType.Int32,10, 0,"Id","Id",false);Name = new SimpleColumn(this, DbType.AnsiString,100, 0,"Name","Name",true);WebName = new SimpleColumn(this, DbType.AnsiString,50, 0,"WebName","WebName",true);Address = new SimpleColumn(this, DbType.AnsiString,100, 0,"Address","Address",true);Phone = new SimpleColumn(this, DbType.AnsiString,50, 0,"Phone","Phone",true);CreateAt = new SimpleColumn(this, DbType.DateTime,8, 3,"CreateAt","CreateAt",true);Type = new SimpleColumn(this, DbType.Int32,10, 0,"Type","Type",true);CityID = new SimpleColumn(this, DbType.Int32,10, 0,"CityID","CityID",true);PYCode = new SimpleColumn(this, DbType.AnsiString,50, 0,"PYCode","PYCode",true);Logo = new SimpleColumn(this, DbType.Int32,10, 0,"Logo","Logo",true);RegAmount = new SimpleColumn(this, DbType.Decimal,18, 2,"RegAmount","RegAmount",true);TaxNum = new SimpleColumn(this, DbType.AnsiString,30, 0,"TaxNum","TaxNum",true);Detail = new SimpleColumn(this, DbType.AnsiString,4000, 0,"Detail","Detail",true);Remark = new SimpleColumn(this, DbType.AnsiString,500, 0,"Remark","Remark",true);ZipCode = new SimpleColumn(this, DbType.AnsiString,50, 0,"ZipCode","ZipCode",true);ValidateStatus = new SimpleColumn(this, DbType.Int32,10, 0,"ValidateStatus","ValidateStatus",true);Industry = new SimpleColumn(this, DbType.AnsiString,200, 0,"Industry","Industry",true);BusinessLicence = new SimpleColumn(this, DbType.Int32,10, 0,"BusinessLicence","BusinessLicence",true);Scope = new SimpleColumn(this, DbType.AnsiString,100, 0,"Scope","Scope",true);Contractor = new SimpleColumn(this, DbType.AnsiString,50, 0,"Contractor","Contractor",true);ContractorSex = new SimpleColumn(this, DbType.AnsiString,10, 0,"ContractorSex","ContractorSex",true);Nature = new SimpleColumn(this, DbType.AnsiString,30, 0,"Nature","Nature",true);
		}
		/// <summary>
		/// Setters are private, so only the constructor and Clone assign the column objects.
		/// </summary>
		[DataMember]public SimpleColumn Id{ get; private set; }
		[DataMember]public SimpleColumn Name{ get; private set; }
		[DataMember]public SimpleColumn WebName{ get; private set; }
		[DataMember]public SimpleColumn Address{ get; private set; }
		[DataMember]public SimpleColumn Phone{ get; private set; }
		[DataMember]public SimpleColumn CreateAt{ get; private set; }
		[DataMember]public SimpleColumn Type{ get; private set; }
		[DataMember]public SimpleColumn CityID{ get; private set; }
		[DataMember]public SimpleColumn PYCode{ get; private set; }
		[DataMember]public SimpleColumn Logo{ get; private set; }
		[DataMember]public SimpleColumn RegAmount{ get; private set; }
		[DataMember]public SimpleColumn TaxNum{ get; private set; }
		[DataMember]public SimpleColumn Detail{ get; private set; }
		[DataMember]public SimpleColumn Remark{ get; private set; }
		[DataMember]public SimpleColumn ZipCode{ get; private set; }
		[DataMember]public SimpleColumn ValidateStatus{ get; private set; }
		[DataMember]public SimpleColumn Industry{ get; private set; }
		[DataMember]public SimpleColumn BusinessLicence{ get; private set; }
		[DataMember]public SimpleColumn Scope{ get; private set; }
		[DataMember]public SimpleColumn Contractor{ get; private set; }
		[DataMember]public SimpleColumn ContractorSex{ get; private set; }
		[DataMember]public SimpleColumn Nature{ get; private set; }
		/// <summary>
		/// Builds a new array on every call, so callers may change it without affecting the rule.
		/// </summary>
		public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[]{Id,Name,WebName,Address,Phone,CreateAt,Type,CityID,PYCode,Logo,RegAmount,TaxNum,Detail,Remark,ZipCode,ValidateStatus,Industry,BusinessLicence,Scope,Contractor,ContractorSex,Nature};
        }
        /// <summary>
        /// Id is the only primary key column.
        /// </summary>
        public override SimpleColumn[] GetPrimaryKeys()
        {
            return new SimpleColumn[]{Id};
        }
        /// <summary>
        /// Returns an empty array rather than null, unlike GetUniqueKeys.
        /// </summary>
        public override SimpleColumn[] GetComputeKeys()
        {
            return new SimpleColumn[]{};
        }
		/// <summary>
		/// Id is both the primary key and the auto-increment column.
		/// </summary>
		public override SimpleColumn GetAutoIncreKey()
		{
			 return Id;
		}
        /// <summary>
        /// Returns null rather than an empty array, so callers must handle null here.
        /// </summary>
        public override DbColumns[] GetUniqueKeys()
        {
            return null;
        }
        public override string GetDbName()
        {
            return "P_Corporation";
        }
        public override string GetGroupName()
        {
           return "";
        }
        /// <summary>
        /// Creates a new collection from a single definition string on every call.
        /// </summary>
        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            return new MyMyBitSummaryCollection("IsValidate=合法,非法");
        }
        /// <summary>
        /// Loads the row whose Id equals the argument and maps it to an Entity with the supplied
        /// factory.
        /// </summary>
        public Entity FindById(int Id)
        {
            // An Id of 0 returns null without running a query. FindNameById then turns that null
            // into an empty string.
            if(Id==0) return null;
            return dboSelect.SelectWhere(this,o => o.Id == Id).ToEntity<Entity>(o=>new Entity());
        }
        public string FindNameById(int Id)
        {
            // Returns string.Empty when no entity comes back. A found entity's Name is returned as
            // is and may itself be null.
            Entity entity = FindById(Id);
            if (entity == null)
                return string.Empty;
            return entity.Name;
        }
        public int DeleteById(int Id)
        {
            // An Id of 0 deletes nothing and returns 0 without touching the database. Otherwise
            // the result is whatever Execute returns for the delete.
            if(Id==0) return 0;
            return dboRule.Delete(this,o => o.Id == Id).Execute();
        }
        public override object Clone()
        {
            // The constructor first builds fresh columns, and those are overwritten further down
            // with clones of this rule's columns.
            CorporationRule rule = new CorporationRule();
            // The runtime config is cloned only when present; otherwise the copy keeps whatever
            // the constructor left.
            if (_Config_ != null)
                rule._Config_ = _Config_.Clone() as RuleRuntimeConfig;
            rule._AsName = _AsName;
            // _ReConfig is assigned directly, so both rules refer to the same value.
            rule._ReConfig = _ReConfig;
            // The filter is cloned so that adding conditions to the copy's DataWhere does not
            // change this rule's filter.
            if (DataWhere != null)
            {
                rule.DataWhere = (DataWhere as SqlClipBase).Clone() as WhereClip;
            }
            // Each column is cloned through SqlClipBase and cast back to SimpleColumn, so settings
            // made on this rule's columns carry over to the copy.
            rule.Id = (Id as SqlClipBase).Clone() as SimpleColumn;rule.Name = (Name as SqlClipBase).Clone() as SimpleColumn;rule.WebName = (WebName as SqlClipBase).Clone() as SimpleColumn;rule.Address = (Address as SqlClipBase).Clone() as SimpleColumn;rule.Phone = (Phone as SqlClipBase).Clone() as SimpleColumn;rule.CreateAt = (CreateAt as SqlClipBase).Clone() as SimpleColumn;rule.Type = (Type as SqlClipBase).Clone() as SimpleColumn;rule.CityID = (CityID as SqlClipBase).Clone() as SimpleColumn;rule.PYCode = (PYCode as SqlClipBase).Clone() as SimpleColumn;rule.Logo = (Logo as SqlClipBase).Clone() as SimpleColumn;rule.RegAmount = (RegAmount as SqlClipBase).Clone() as SimpleColumn;rule.TaxNum = (TaxNum as SqlClipBase).Clone() as SimpleColumn;rule.Detail = (Detail as SqlClipBase).Clone() as SimpleColumn;rule.Remark = (Remark as SqlClipBase).Clone() as SimpleColumn;rule.ZipCode = (ZipCode as SqlClipBase).Clone() as SimpleColumn;rule.ValidateStatus = (ValidateStatus as SqlClipBase).Clone() as SimpleColumn;rule.Industry = (Industry as SqlClipBase).Clone() as SimpleColumn;rule.BusinessLicence = (BusinessLicence as SqlClipBase).Clone() as SimpleColumn;rule.Scope = (Scope as SqlClipBase).Clone() as SimpleColumn;rule.Contractor = (Contractor as SqlClipBase).Clone() as SimpleColumn;rule.ContractorSex = (ContractorSex as SqlClipBase).Clone() as SimpleColumn;rule.Nature = (Nature as SqlClipBase).Clone() as SimpleColumn;
			return rule;
        }
        /// <summary>
        /// Returns a new empty Entity on each read, and both JSON and data-contract serialization
        /// skip it.
        /// </summary>
        [IgnoreDataMember, ScriptIgnore]
        public Entity _ { get { return new Entity(); } }
        [Serializable, DataContract]
        public class Entity
        {
            [DataMember]
            public String Var_ { get; private set; }
            public Entity()
            {
            }
            [DataMember]
            public int Id { get; set; }
            [DataMember]
            public String Name { get; set; }
            [DataMember]
            public String WebName { get; set; }
            [DataMember]
            public String Address { get; set; }
            [DataMember]
            public String Phone { get; set; }
            [DataMember]
            public DateTime CreateAt { get; set; }
            /// <summary>
            /// Typed as CorpTypeEnum although the Type column is declared as Int32.
            /// </summary>
            [DataMember]
            public CorpTypeEnum Type { get; set; }
            [DataMember]
            public int CityID { get; set; }
            [DataMember]
            public String PYCode { get; set; }
            [DataMember]
            public int Logo { get; set; }
            [DataMember]
            public decimal RegAmount { get; set; }
            [DataMember]
            public String TaxNum { get; set; }
            [DataMember]
            public String Detail { get; set; }
            [DataMember]
            public String Remark { get; set; }
            [DataMember]
            public String ZipCode { get; set; }
            /// <summary>
            /// Typed as CorpValidateStatusEnum although the ValidateStatus column is declared as
            /// Int32.
            /// </summary>
            [DataMember]
            public CorpValidateStatusEnum ValidateStatus { get; set; }
            [DataMember]
            public String Industry { get; set; }
            [DataMember]
            public int BusinessLicence { get; set; }
            [DataMember]
            public String Scope { get; set; }
            [DataMember]
            public String Contractor { get; set; }
            [DataMember]
            public String ContractorSex { get; set; }
            [DataMember]
            public String Nature { get; set; }
            /// <summary>
            /// Looks up display text for the current Type through DbRes.GetRes on every read. It is
            /// excluded from data-contract serialization, but a JavaScriptSerializer would still
            /// emit it.
            /// </summary>
            [IgnoreDataMember]
            public String Type_Res { get { return DbRes.DbRes.GetRes<CorpTypeEnum>(Type); } }
            /// <summary>
            /// Same lookup as Type_Res, but for ValidateStatus with its own enum type.
            /// </summary>
            [IgnoreDataMember]
            public String ValidateStatus_Res { get { return DbRes.DbRes.GetRes<CorpValidateStatusEnum>(ValidateStatus); } }
            /// <summary>
            /// Formats CreateAt through MyDate on every read. Both serializers skip it, so only the
            /// raw DateTime travels.
            /// </summary>
            [ScriptIgnore, IgnoreDataMember]
            public String CreateAt_Res { get { return new MyDate(this.CreateAt).ToString(); } }
            /// <summary>
            /// Delegates to the CloneEntity extension. Entity does not declare ICloneable, so this
            /// Clone is reached only through the Entity type itself.
            /// </summary>
            public Object Clone()
            {
                return this.CloneEntity();
            }
        }
    }
    #endregion
}
