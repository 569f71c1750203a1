/*
 * Describes a role table to the MyOql layer. The constructor builds the columns, and the overrides
 * report the column list, the primary and auto-increment key, and the physical table name.
 * FindById, FindNameById and DeleteById query through dboSelect and dboRule, and FindNameById
 * builds on FindById. Both the rule and its Entity declare a member named System, which hides the
 * System namespace inside them, so namespace references there are written with global::.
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
    public sealed class SystemRoleRule : RuleBase, ITableRule, ICloneable
    {
        public SystemRoleRule()  : base("SystemRole")
        {
            // Inside this class the identifier System resolves to the System column property, so
            // the DbType enum has to be reached through global::System.
            this.Id = new SimpleColumn(this, global::System.Data.DbType.Int32, 10, 0, "Id", "Id", false);
            this.Pid = new SimpleColumn(this, global::System.Data.DbType.Int32, 10, 0, "Pid", "Pid", true);
            this.Wbs = new SimpleColumn(this, global::System.Data.DbType.AnsiString, 45, 0, "Wbs", "Wbs", true);
            this.CorpID = new SimpleColumn(this, global::System.Data.DbType.Int32, 10, 0, "CorpID", "CorpID", true);
            // The System column is created as Int32, while the Entity exposes it as SystemEnum.
            this.System = new SimpleColumn(this, global::System.Data.DbType.Int32, 10, 0, "System", "System", true);
            this.Name = new SimpleColumn(this, global::System.Data.DbType.AnsiString, 45, 0, "Name", "Name", true);
            this.Position = new SimpleColumn(this, global::System.Data.DbType.Int32, 10, 0, "Position", "Position", true);
            this.Power = new SimpleColumn(this, global::System.Data.DbType.AnsiString, 200, 0, "Power", "Power", true);
            this.NotPower = new SimpleColumn(this, global::System.Data.DbType.AnsiString, 200, 0, "NotPower", "NotPower", true);
        }



        [DataMember]
        public SimpleColumn Id { get; private set; }
        [DataMember]
        public SimpleColumn Pid { get; private set; }
        [DataMember]
        public SimpleColumn Wbs { get; private set; }
        [DataMember]
        public SimpleColumn CorpID { get; private set; }
        [DataMember]
        public SimpleColumn System { get; private set; }
        [DataMember]
        public SimpleColumn Name { get; private set; }
        [DataMember]
        public SimpleColumn Position { get; private set; }
        [DataMember]
        public SimpleColumn Power { get; private set; }
        [DataMember]
        public SimpleColumn NotPower { get; private set; }
        /// <summary>
        /// Returns a new array on each call, in constructor order. Clone copies the same nine
        /// columns one by one.
        /// </summary>
        public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[]{ this.Id,this.Pid,this.Wbs,this.CorpID,this.System,this.Name,this.Position,this.Power,this.NotPower};
        }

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
        /// Returns null, not an empty array like GetComputeKeys, so callers must allow for null.
        /// </summary>
        public override DbColumns[] GetUniqueKeys()
        {
            return null;
        }
        /// <summary>
        /// This is the database table name, which differs from the logical name passed to the base
        /// constructor.
        /// </summary>
        public override string GetDbName()
        {
            return "P_SystemRole";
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
            // An Id of 0 returns null with no query. Otherwise the method selects by Id and maps
            // the row through ToEntity into a new Entity.
            if (Id == 0)
                return null;
            return dboSelect.SelectWhere(this, o => o.Id == Id).ToEntity(o=>new Entity());
        }

        /// <summary>
        /// FindNameById(0) gets null back from FindById without a query and returns string.Empty.
        /// For a found row it returns the entity's Name.
        /// </summary>
        public string FindNameById(int Id)
        {
            var entity = FindById(Id);
            if (null == entity)
                return string.Empty;
            return entity.Name;
        }
        public int DeleteById(int Id)
        {
            // An Id of 0 returns 0 without executing anything. Otherwise the method returns
            // Execute's result for a delete filtered on Id.
            if (Id == 0)
                return 0;
            return dboRule.Delete(this, o => o.Id == Id).Execute();
        }
        /// <summary>
        /// The constructor gives the copy its own columns, which the steps below replace with
        /// clones of this rule's columns. Config and DataWhere are cloned only when non-null, while
        /// the alias and _ReConfig are assigned directly.
        /// </summary>
        public override object Clone()
        {
            var result = new SystemRoleRule();
            if (null != this._Config_)
                result._Config_ = this._Config_.Clone() as RuleRuntimeConfig;
            result._AsName = this._AsName;
            result._ReConfig = this._ReConfig;
            if (null != this.DataWhere)
            {
                result.DataWhere = this.DataWhere.Clone() as WhereClip;
            }
            result.Id = this.Id.Clone() as SimpleColumn;
            result.Pid = this.Pid.Clone() as SimpleColumn;
            result.Wbs = this.Wbs.Clone() as SimpleColumn;
            result.CorpID = this.CorpID.Clone() as SimpleColumn;
            result.System = this.System.Clone() as SimpleColumn;
            result.Name = this.Name.Clone() as SimpleColumn;
            result.Position = this.Position.Clone() as SimpleColumn;
            result.Power = this.Power.Clone() as SimpleColumn;
            result.NotPower = this.NotPower.Clone() as SimpleColumn;
            return result;
        }
        
        /// <summary>
        /// Each read yields a new empty Entity, which is hidden from JavaScriptSerializer and from
        /// data-contract serialization.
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
		    /// Id：角色id
		    /// </summary>
		    [DataMember]
		    public int Id {  get;  set; }
		    /// <summary>
		    /// Pid：父id
		    /// </summary>
		    [DataMember]
		    public int Pid {  get;  set; }
		    /// <summary>
		    /// Wbs：wbs码
		    /// </summary>
		    [DataMember]
		    public string Wbs {  get;  set; }
		    /// <summary>
		    /// CorpID：所属机构
		    /// </summary>
		    [DataMember]
		    public int CorpID {  get;  set; }
		    /// <summary>
		    /// System：系统模块
		    /// </summary>
		    [DataMember]
		    public SystemEnum System {  get;  set; }
		    /// <summary>
		    /// Name：角色名
		    /// </summary>
		    [DataMember]
		    public string Name {  get;  set; }
		    /// <summary>
		    /// Position：角色排序
		    /// </summary>
		    [DataMember]
		    public int Position {  get;  set; }
		    /// <summary>
		    /// Power：拥有权限
		    /// </summary>
		    [DataMember]
		    public string Power {  get;  set; }
		    /// <summary>
		    /// NotPower：不含权限
		    /// </summary>
		    [DataMember]
		    public string NotPower {  get;  set; }
            /// <summary>
            /// System效验器
            /// </summary>
            [IgnoreDataMember]
		    public string System_Res
		    {
		        // Inside Entity, System names the SystemEnum property, so DbRes is reached through
		        // global::System. The getter returns the text that GetRes gives for the current
		        // value.
		        get
		        {
		            return global::System.DbRes.GetRes(this.System);
		        }
		    }
		    /// <summary>
		    /// Copies through ValueProc.CloneEntity; Entity itself does not declare ICloneable.
		    /// </summary>
		    public object Clone()
            {
               return ValueProc.CloneEntity<Entity>(this);
            }
        }
    }
}
