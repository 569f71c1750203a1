/*
 * Describes one database table to the MyOql query layer and supplies a row type for query results.
 * The constructor builds one SimpleColumn per table column. The RuleBase overrides report the full
 * column list, the primary and auto-increment key, and the physical table name. FindById and
 * DeleteById build queries against the rule itself through dboSelect and dboRule, and FindById
 * maps the returned row into the nested Entity. Clone produces a separate rule whose columns and
 * filter come from Clone calls on this one.
 */
using System;
using System.Runtime.Serialization;
using System.Web.Mvc;
using MyOql;
using MyCmn;

namespace DbEnt
{
    [DataContract]
    [Serializable]
    public sealed class SSystemTrackRule : RuleBase, ITableRule, ICloneable
    {
        /// <summary>
        /// The name passed to the base constructor differs from the table name returned by
        /// GetDbName, so the rule carries both a logical name and a database name.
        /// </summary>
        public SSystemTrackRule()  : base("SSystemTrack")
        {
            // Every column is created with this rule as its owner. Clone calls this constructor
            // and then replaces each of these columns with a clone of the source rule's column.
            this.Id = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "Id", "Id", false);
            this.ClientIp = new SimpleColumn(this, System.Data.DbType.AnsiString, 50, 0, "ClientIp", "ClientIp", true);
            this.Url = new SimpleColumn(this, System.Data.DbType.AnsiString, 1024, 0, "Url", "Url", true);
            this.Title = new SimpleColumn(this, System.Data.DbType.AnsiString, 200, 0, "Title", "Title", true);
            this.Doer = new SimpleColumn(this, System.Data.DbType.AnsiString, 200, 0, "Doer", "Doer", true);
            this.Request = new SimpleColumn(this, System.Data.DbType.AnsiString, 65535, 0, "Request", "Request", true);
            this.Remark = new SimpleColumn(this, System.Data.DbType.AnsiString, 65535, 0, "Remark", "Remark", true);
            this.CreateAt = new SimpleColumn(this, System.Data.DbType.DateTime, 8, 3, "CreateAt", "CreateAt", true);
            this.CreateBy = new SimpleColumn(this, System.Data.DbType.AnsiString, 50, 0, "CreateBy", "CreateBy", true);
            this.Method = new SimpleColumn(this, System.Data.DbType.AnsiString, 50, 0, "Method", "Method", false);
        }



        [DataMember]
        public SimpleColumn Id { get; private set; }
        [DataMember]
        public SimpleColumn ClientIp { get; private set; }
        [DataMember]
        public SimpleColumn Url { get; private set; }
        [DataMember]
        public SimpleColumn Title { get; private set; }
        [DataMember]
        public SimpleColumn Doer { get; private set; }
        [DataMember]
        public SimpleColumn Request { get; private set; }
        [DataMember]
        public SimpleColumn Remark { get; private set; }
        [DataMember]
        public SimpleColumn CreateAt { get; private set; }
        [DataMember]
        public SimpleColumn CreateBy { get; private set; }
        [DataMember]
        public SimpleColumn Method { get; private set; }
        /// <summary>
        /// Returns a new array on every call, in the same order the constructor creates the
        /// columns. A column added to the class has to be added here and in Clone as well, or it
        /// will not be listed or copied.
        /// </summary>
        public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[]{ this.Id,this.ClientIp,this.Url,this.Title,this.Doer,this.Request,this.Remark,this.CreateAt,this.CreateBy,this.Method};
        }

        /// <summary>
        /// Id is the single primary-key column and is also returned by GetAutoIncreKey as the
        /// auto-increment key.
        /// </summary>
        public override SimpleColumn[] GetPrimaryKeys()
        {
            return new SimpleColumn[] { this.Id};
        }
        
        public override SimpleColumn[] GetComputeKeys()
        {
            return new SimpleColumn[0];
        }
        
        public override SimpleColumn GetAutoIncreKey()
        {
            return this.Id;
        }
        /// <summary>
        /// Returns null rather than an empty array, unlike GetComputeKeys, so callers reading
        /// unique keys have to handle null.
        /// </summary>
        public override DbColumns[] GetUniqueKeys()
        {
            return null;
        }
        public override string GetDbName()
        {
            return "S_System_Track";
        }
        
        public override string GetGroupName()
        {
            return "";
        }
        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            return new MyMyBitSummaryCollection("");
        }
        public Entity FindById(int Id)
        {
            // An Id of 0 returns null without touching the database. Any other value runs a select
            // filtered on the Id column, and ToEntity maps the row into a fresh Entity.
            if (Id == 0)
                return null;
            return dboSelect.SelectWhere(this, o => o.Id == Id).ToEntity(o=>new Entity());
        }


        public int DeleteById(int Id)
        {
            // As in FindById, an Id of 0 returns 0 without executing anything. Otherwise a delete
            // filtered on Id is built against this rule, and the result of Execute is returned.
            if (Id == 0)
                return 0;
            return dboRule.Delete(this, o => o.Id == Id).Execute();
        }
        /// <summary>
        /// The new rule's freshly built columns are overwritten below with the results of Clone on
        /// this rule's columns.
        /// </summary>
        public override object Clone()
        {
            var result = new SSystemTrackRule();
            // Config and the DataWhere filter are cloned only when present. The alias and
            // _ReConfig are assigned directly rather than cloned.
            if (null != this._Config_)
                result._Config_ = this._Config_.Clone() as RuleRuntimeConfig;
            result._AsName = this._AsName;
            result._ReConfig = this._ReConfig;
            if (null != this.DataWhere)
            {
                result.DataWhere = this.DataWhere.Clone() as WhereClip;
            }
            // Each cast uses `as`, so a column Clone that returned another type would leave that
            // property null.
            result.Id = this.Id.Clone() as SimpleColumn;
            result.ClientIp = this.ClientIp.Clone() as SimpleColumn;
            result.Url = this.Url.Clone() as SimpleColumn;
            result.Title = this.Title.Clone() as SimpleColumn;
            result.Doer = this.Doer.Clone() as SimpleColumn;
            result.Request = this.Request.Clone() as SimpleColumn;
            result.Remark = this.Remark.Clone() as SimpleColumn;
            result.CreateAt = this.CreateAt.Clone() as SimpleColumn;
            result.CreateBy = this.CreateBy.Clone() as SimpleColumn;
            result.Method = this.Method.Clone() as SimpleColumn;
            return result;
        }
        
        /// <summary>
        /// Each read returns a new empty Entity. The property is excluded from both
        /// JavaScriptSerializer output and data-contract serialization.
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
        [DataContract]
        [Serializable]
        
        public class Entity
        {
            public Entity()
            {
            }
            /// <summary>
		    /// 字段虚拟名（用于查询）
		    /// </summary>
		    [DataMember]
            public string Var_
            {
                get;
                private set;
            }
		    /// <summary>
		    /// Id：
		    /// </summary>
		    [DataMember]
		    public int Id {  get;  set; }
		    /// <summary>
		    /// ClientIp：
		    /// </summary>
		    [DataMember]
		    public string ClientIp {  get;  set; }
		    /// <summary>
		    /// Url：
		    /// </summary>
		    [DataMember]
		    public string Url {  get;  set; }
		    /// <summary>
		    /// Title：
		    /// </summary>
		    [DataMember]
		    public string Title {  get;  set; }
		    /// <summary>
		    /// Doer：
		    /// </summary>
		    [DataMember]
		    public string Doer {  get;  set; }
		    /// <summary>
		    /// Request：
		    /// </summary>
		    [DataMember]
		    public string Request {  get;  set; }
		    /// <summary>
		    /// Remark：
		    /// </summary>
		    [DataMember]
		    public string Remark {  get;  set; }
		    /// <summary>
		    /// CreateAt：
		    /// </summary>
		    [DataMember]
		    public DateTime CreateAt {  get;  set; }
		    /// <summary>
		    /// CreateBy：
		    /// </summary>
		    [DataMember]
		    public string CreateBy {  get;  set; }
		    /// <summary>
		    /// Method：
		    /// </summary>
		    [DataMember]
		    public HttpVerbs Method {  get;  set; }
            /// <summary>
            /// Method效验器
            /// </summary>
            [IgnoreDataMember]
		    public string Method_Res
		    {
		        // Passes the HttpVerbs value to DbRes.GetRes and returns its string. Unlike
		        // CreateAt_Res it has no ScriptIgnore, so JavaScriptSerializer still includes it.
		        get
		        {
		            return DbRes.GetRes(this.Method);
		        }
		    }
            [System.Web.Script.Serialization.ScriptIgnore]
            [IgnoreDataMember]
            public string CreateAt_Res
            {
                get
                {
                    // Wraps CreateAt in MyDate and returns its ToString text, so the formatting
                    // follows MyDate rather than DateTime.
                    return new MyDate(this.CreateAt).ToString();
                }
            }
		    /// <summary>
		    /// Entity does not declare ICloneable; the copy is delegated to ValueProc.CloneEntity.
		    /// </summary>
		    public object Clone()
            {
               return ValueProc.CloneEntity<Entity>(this);
            }
        }
    }
}
