/*
 * Describes the PowerAction table to the MyOql query layer: its columns with their types and
 * lengths, its key, and its database name. PowerActionRule creates one SimpleColumn per column in
 * its constructor. The override methods hand those same objects to the query layer, so lambdas
 * such as o => o.Id == Id are translated against them. The find and delete helpers run single-row
 * queries keyed on Id; an Id of 0 returns null or 0 at once without a query, and FindNameById
 * returns string.Empty when no row is found. The nested Entity carries one row's values and loads
 * that row's buttons from the PowerButton table on demand.
 */
using System;
using System.Linq;
using MyCmn; using MyOql;
using System.Runtime.Serialization;
namespace DbEnt
{
    [Serializable]
    [DataContractAttribute]
    public     sealed class PowerActionRule :  RuleBase, ITableRule, ICloneable
    {

        [DataMemberAttribute]
         public SimpleColumn Id {get; private set;}
        [DataMemberAttribute]
         public SimpleColumn Remark {get; private set;}
        [DataMemberAttribute]
         public SimpleColumn Area {get; private set;}
        [DataMemberAttribute]
         public SimpleColumn Controller {get; private set;}
        [DataMemberAttribute]
         public SimpleColumn Action {get; private set;}
        [DataMemberAttribute]
         public SimpleColumn Name {get; private set;}



        /// <summary>
        /// Each column is bound to this rule instance along with its DbType and length; Id is the
        /// only one created with false as its last argument.
        /// </summary>
        public PowerActionRule():base("PowerAction")
        {

            Id = new SimpleColumn(this,System.Data.DbType.Int32, 10, 0, "Id", "Id", false);

            Remark = new SimpleColumn(this,System.Data.DbType.AnsiString, 150, 0, "Remark", "Remark", true);

            Area = new SimpleColumn(this,System.Data.DbType.AnsiString, 50, 0, "Area", "Area", true);

            Controller = new SimpleColumn(this,System.Data.DbType.AnsiString, 50, 0, "Controller", "Controller", true);

            Action = new SimpleColumn(this,System.Data.DbType.AnsiString, 50, 0, "Action", "Action", true);

            Name = new SimpleColumn(this,System.Data.DbType.AnsiString, 45, 0, "Name", "Name", true);

        }


        /// <summary>
        /// <para>DataBase表定义的 S_PowerAction 的列</para>
        ///</summary>
        /// <returns></returns>
        public override SimpleColumn[] GetColumns()
        {
            // The query layer reads the table's full column set from here, so a column added to
            // the constructor but left out of this array is not listed.
            return new SimpleColumn[]{Id,Remark,Area,Controller,Action,Name};
        }

        /// <summary>
        ///  S_PowerAction 表 的主键规则为:  Id
        ///</summary>
        /// <returns>根据主键规则获得 多列</returns>
        public override SimpleColumn[] GetPrimaryKeys()
        { return new SimpleColumn[] {Id}; }

        /// <summary>
        /// <para>S_PowerAction 表 的计算列必须通过 GetRealValue 计算结果</para>
        ///</summary>
        /// <returns></returns>
        public override SimpleColumn[] GetComputeKeys()
        { return new SimpleColumn[] { }; }

        /// <summary>
        /// <para>S_PowerAction 表是否含有自动生成主键</para>
        ///</summary>
        /// <returns></returns>
        public override SimpleColumn GetAutoIncreKey()
        {
            // Id is also reported as the automatically generated key, so the same column serves as
            // both primary key and auto-increment column.
            return Id;
        }

        /// <summary>
        /// <para>S_PowerAction 表的唯一键列组</para>
        ///</summary>
        /// <returns></returns>
        public override DbColumns[] GetUniqueKeys()
        {
            // Callers get null rather than an empty array, so they must check for null before
            // iterating.
            return null;   
        }


        /// <summary>
        /// 表名字 S_PowerAction
        /// </summary>
        /// <returns></returns>
        public override string GetDbName()
        {
            return "S_PowerAction";
        }

        /// <summary>
        /// 此表的所属数据库组名
        /// </summary>
        /// <returns></returns>
        public override string GetGroupName()
        {
            return "";
        }

        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            return new MyMyBitSummaryCollection("");
        }



        /// <summary>
        /// Id 查询唯一一个记录 的快速方法
        /// </summary>
        public Entity FindById(int Id) { if (Id == 0) return null; return dboSelect.SelectWhere<PowerActionRule>(this, o => o.Id == Id).ToEntity(o => new Entity()); }
        /// <summary>
        /// 如果 Id 为主键 通过Id 查询唯一一条记录 的名字列
        /// </summary>
        public string FindNameById(int Id) { var r = FindById(Id); if (r == null) return string.Empty; return r.Name; }


        /// <summary>
        /// 删除 符合条件 Id 的记录
        /// </summary>
        public int DeleteById(int Id) { if (Id == 0) return 0; return dboRule.Delete<PowerActionRule>(this, o => o.Id == Id).Execute(); }
        /// <summary>
        /// Builds a fresh rule, then copies this instance's state onto it: the runtime config and
        /// DataWhere are cloned only when non-null, while the alias and _ReConfig are assigned
        /// directly.
        /// </summary>
        public override object Clone()
        {
            var _dbr = new PowerActionRule();
            if (this._Config_ != null) _dbr._Config_ = this._Config_.Clone() as RuleRuntimeConfig;
            _dbr._AsName = this._AsName;
            _dbr._ReConfig = this._ReConfig;
            if (this.DataWhere != null)
            {
                _dbr.DataWhere = this.DataWhere.Clone() as WhereClip;
            }
            // Replaces the columns the new rule's constructor just created, so the copy keeps
            // whatever state this instance's columns carry.
            _dbr.Id = this.Id.Clone() as SimpleColumn;
            _dbr.Remark = this.Remark.Clone() as SimpleColumn;
            _dbr.Area = this.Area.Clone() as SimpleColumn;
            _dbr.Controller = this.Controller.Clone() as SimpleColumn;
            _dbr.Action = this.Action.Clone() as SimpleColumn;
            _dbr.Name = this.Name.Clone() as SimpleColumn;
            return _dbr;
        }

        /// <summary>
        /// Hidden from both JSON and data-contract serialization; every read returns a new, empty
        /// Entity.
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        [IgnoreDataMember]
        public Entity _
        {
            get
            { return new Entity(); }
        }

        /// <summary>
        /// Holds one row's values; FindById fills it through ToEntity with a new Entity per row.
        /// </summary>
        [Serializable]
        [DataContractAttribute]
        public  class Entity
        {
            [DataMemberAttribute]
            public string Var_ { get; private set; }

            /// <summary>
            /// Cache for GetPowerButtonsByActionID; it stays null until the first call.
            /// </summary>
            private PowerButtonRule.Entity[] _GetPowerButtonsByActionID = null;

            public Entity()
            {
            }
            [DataMemberAttribute]
            public int Id { get; set; }

            [DataMemberAttribute]
            public string Remark { get; set; }

            [DataMemberAttribute]
            public string Area { get; set; }

            [DataMemberAttribute]
            public string Controller { get; set; }

            [DataMemberAttribute]
            public string Action { get; set; }

            [DataMemberAttribute]
            public string Name { get; set; }
            public PowerButtonRule.Entity[] GetPowerButtonsByActionID()
            {
                // ToArray never returns null, so after the first call even an empty result is
                // cached and the query is not repeated. The cache ignores later changes to Id: if
                // Id is 7 on the first call, the buttons with ActionID 7 are returned on every
                // later call, even after Id is set to 8.
                if (_GetPowerButtonsByActionID != null) return _GetPowerButtonsByActionID;
                _GetPowerButtonsByActionID = dboSelect.SelectWhere<PowerButtonRule>(dbr.PowerButton, o => o.ActionID == this.Id).ToEntityList(o => new PowerButtonRule.Entity()).ToArray();
                return _GetPowerButtonsByActionID;
            }

            public object Clone()
            {
                // Copies this entity through ValueProc.CloneEntity rather than property by
                // property.
                return ValueProc.CloneEntity(this);
            }

        }
    }
}
