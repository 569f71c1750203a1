/*
 * Maps the P_UserRole table, which pairs a user number with a role number under an Id, as a MyOql
 * rule. The constructor builds the three column descriptors that the key and column overrides hand
 * to the query layer. FindById and DeleteById build queries on Id, and the nested Entity carries
 * one row's values.
 */
using System;
using MyOql;
using System.Linq.Expressions;
using MyCmn;

namespace DbEnt
{
    /// <summary>
    /// dbo.p_UserRole
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public sealed class UserRoleRule : RuleBase, ITableRule, ICloneable
    {
        public UserRoleRule()
            : base("UserRole")
        {
            // The overrides below return Id as both the sole primary key and the auto-increment
            // key.
            Id = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "Id", "Id", false);
            UserID = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "UserID", "UserID", true);
            RoleID = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "RoleID", "RoleID", true);
        }

        [System.Runtime.Serialization.DataMember]
        public SimpleColumn Id { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn UserID { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn RoleID { get; private set; }

        public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[] { Id, UserID, RoleID };
        }
        public override SimpleColumn[] GetPrimaryKeys()
        {
            return new SimpleColumn[] { Id };
        }
        public override SimpleColumn[] GetComputeKeys()
        {
            return new SimpleColumn[] { };
        }
        public override SimpleColumn GetAutoIncreKey()
        {
            return Id;
        }
        /// <summary>
        /// Returns null when there are no unique keys, unlike GetComputeKeys, which returns an
        /// empty array.
        /// </summary>
        public override DbColumns[] GetUniqueKeys()
        {
            return null;
        }
        /// <summary>
        /// The physical table name differs from the rule name UserRole passed to the base
        /// constructor.
        /// </summary>
        public override string GetDbName()
        {
            return "P_UserRole";
        }
        public override string GetGroupName()
        {
            return "";
        }
        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            return new MyMyBitSummaryCollection("");
        }

        /// <summary>
        /// An Id of 0 returns null without running a query; otherwise it selects the row with that
        /// Id and maps it to a new Entity.
        /// </summary>
        public UserRoleRule.Entity FindById(int Id)
        {
            if (Id == 0) return null;
            return dboSelect.SelectWhere(this, o => o.Id == Id).ToEntity<UserRoleRule.Entity>(o => new UserRoleRule.Entity());
        }

        /// <summary>
        /// An Id of 0 returns 0 without touching the database; otherwise the delete runs at once
        /// and returns its Execute result.
        /// </summary>
        public int DeleteById(int Id)
        {
            if (Id == 0) return 0;
            return dboRule.Delete(this, o => o.Id == Id).Execute();
        }

        /// <summary>
        /// The constructor's fresh columns are replaced by clones of this rule's columns. Config
        /// and the where clause are cloned only when not null, while the alias and _ReConfig are
        /// assigned as they are.
        /// </summary>
        public override object Clone()
        {
            UserRoleRule summary = new UserRoleRule();
            if (this._Config_ != null) summary._Config_ = this._Config_.Clone() as RuleRuntimeConfig;
            summary._AsName = this._AsName;
            summary._ReConfig = this._ReConfig;
            if (this.DataWhere != null) summary.DataWhere = this.DataWhere.Clone() as WhereClip;
            summary.Id = this.Id.Clone() as SimpleColumn;
            summary.UserID = this.UserID.Clone() as SimpleColumn;
            summary.RoleID = this.RoleID.Clone() as SimpleColumn;
            return summary;
        }

        /// <summary>
        /// Each read creates a new empty Entity, which is excluded from data-contract and script
        /// serialization.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        [System.Web.Script.Serialization.ScriptIgnore]
        public Entity _ { get { return new Entity(); } }


        #region Entity
        /// <summary>
        /// UserRole:DataObject
        /// </summary>
        [Serializable]
        [System.Runtime.Serialization.DataContract]
        public class Entity
        {
            [System.Runtime.Serialization.DataMember]
            public string Var_ { get; private set; }

            public Entity()
            {
            }

            [System.Runtime.Serialization.DataMember]
            public int Id { get; set; }
            [System.Runtime.Serialization.DataMember]
            public int UserID { get; set; }
            [System.Runtime.Serialization.DataMember]
            public int RoleID { get; set; }

            public object Clone()
            {
                var rsp = MyCmn.ValueProc.CloneEntity<UserRoleRule.Entity>(this);
                return rsp;
            }
        }
        #endregion
    }
}
