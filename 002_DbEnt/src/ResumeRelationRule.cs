/*
 * Describes the HR_ResumeRelation table to the MyOql layer. The constructor creates the column
 * descriptors, and the Get* overrides expose them as the column list, primary key and
 * auto-increment key. FindById and DeleteById use that description to read or remove a row by Id.
 * The nested Entity carries a row, turns its Type into a resource string, and lazily loads the
 * user named by Hrid through dbr.User. Clone copies config, filter and columns into a separate
 * rule.
 */
using System;
using System.Data;
using MyCmn;
using System.Web.Script.Serialization;
using System.Runtime.Serialization;

using MyOql;
using System.Data.SqlClient;
using System.Data.Common;

namespace DbEnt
{
    /// <summary>
    /// 简历从属关系规则
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class ResumeRelationRule : RuleBase, ITableRule
    {
        public ResumeRelationRule()
            : base("ResumeRelation")
        {
            // Columns are bound to this instance through the owner argument; Clone replaces all
            // six with clones from the source rule.
            Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
            Hrid = new SimpleColumn(this, DbType.Int32, 10, 0, "Hrid", "HRID", true);
            ResumeID = new SimpleColumn(this, DbType.AnsiStringFixedLength, 32, 0, "ResumeID", "ResumeID", true);
            Type = new SimpleColumn(this, DbType.Int32, 10, 0, "Type", "Type", false);
            CreateAt = new SimpleColumn(this, DbType.DateTime, 8, 3, "CreateAt", "CreateAt", true);
            NetID = new SimpleColumn(this, DbType.AnsiString, 32, 0, "NetID", "NetID", true);

        }

        [DataMember]
        public SimpleColumn Id { get; private set; }

        [DataMember]
        public SimpleColumn Hrid { get; private set; }

        [DataMember]
        public SimpleColumn ResumeID { get; private set; }

        [DataMember]
        public SimpleColumn Type { get; private set; }

        [DataMember]
        public SimpleColumn CreateAt { get; private set; }

        [DataMember]
        public SimpleColumn NetID { get; private set; }

        /// <summary>
        /// A fresh array is built on each call, so it always matches the current column properties.
        /// </summary>
        public override SimpleColumn[] GetColumns()
        {
            return new[] { Id, Hrid, ResumeID, Type, CreateAt, NetID };
        }

        public override SimpleColumn[] GetPrimaryKeys()
        {
            return new[] { Id };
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
        /// Null is returned here, not an empty array as GetComputeKeys returns.
        /// </summary>
        public override DbColumns[] GetUniqueKeys()
        {
            return null;
        }

        public override string GetDbName()
        {
            return "HR_ResumeRelation";
        }

        public override string GetGroupName()
        {
            return "Hr";
        }

        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            return new MyMyBitSummaryCollection("");
        }

        /// <summary>
        /// Id 0 short-circuits to null with no query; every other value is selected by Id and
        /// mapped to Entity.
        /// </summary>
        public Entity FindById(int Id)
        {
            if (Id == 0) return null;
            return dboSelect.SelectWhere(this, o => o.Id == Id).ToEntity<Entity>(o => new Entity());
        }

        /// <summary>
        /// Returns 0 for Id 0 without a database call; otherwise returns what the executed delete
        /// reports.
        /// </summary>
        public int DeleteById(int Id)
        {
            if (Id == 0) return 0;
            return dboRule.Delete(this, o => o.Id == Id).Execute();
        }


        [Serializable]
        [DataContract]
        public class Entity
        {
            [DataMember]
            public string Var_ { get; private set; }

            /// <summary>
            /// Cache for GetUserByHrid; it has no DataMember attribute, so DataContract
            /// serialization leaves it out.
            /// </summary>
            UserRule.Entity _GetUserByHrid = null;

            [DataMember]
            public int Id { get; set; }

            [DataMember]
            public int Hrid { get; set; }

            [DataMember]
            public string ResumeID { get; set; }

            [DataMember]
            public ResumeOwnerTypeEnum Type { get; set; }

            /// <summary>
            /// Only IgnoreDataMember is applied, so JavaScriptSerializer still emits this value,
            /// unlike CreateAt_Res below, which also carries ScriptIgnore.
            /// </summary>
            [IgnoreDataMember]
            public string Type_Res
            {
                get
                {
                    return DbRes.GetRes(Type);
                }
            }

            [DataMember]
            public DateTime CreateAt { get; set; }

            [IgnoreDataMember]
            [ScriptIgnore]
            public string CreateAt_Res
            {
                get
                {
                    return new MyDate(CreateAt).ToString();
                }
            }

            [DataMember]
            public string NetID { get; set; }

            /// <summary>
            /// The first call looks the user up by Hrid and caches it. A null result is not cached,
            /// so each later call repeats the lookup until a user is found. A Hrid changed after a
            /// successful load still returns the cached user.
            /// </summary>
            public UserRule.Entity GetUserByHrid()
            {
                if (null != _GetUserByHrid) return _GetUserByHrid;
                _GetUserByHrid = dbr.User.FindById(Hrid);
                return _GetUserByHrid;
            }

            /// <summary>
            /// Returns an empty string when no user is found, otherwise that user's Name.
            /// </summary>
            public string GetUserNameByHrid()
            {
                var _User = GetUserByHrid();
                if (null == _User) return string.Empty;
                return _User.Name;
            }

            public object Clone()
            {
                return ValueProc.CloneEntity(this);
            }

        }

        /// <summary>
        /// The constructor's fresh columns are overwritten with clones of this rule's columns, and
        /// config and DataWhere are cloned only when present.
        /// </summary>
        public override object Clone()
        {
            var rule = new ResumeRelationRule();
            if (null != _Config_) rule._Config_ = _Config_.Clone() as RuleRuntimeConfig;
            rule._AsName = _AsName;
            rule._ReConfig = _ReConfig;
            if (null != DataWhere)
            {
                rule.DataWhere = DataWhere.Clone() as WhereClip;
            }
            rule.Id = Id.Clone() as SimpleColumn;
            rule.Hrid = Hrid.Clone() as SimpleColumn;
            rule.ResumeID = ResumeID.Clone() as SimpleColumn;
            rule.Type = Type.Clone() as SimpleColumn;
            rule.CreateAt = CreateAt.Clone() as SimpleColumn;
            rule.NetID = NetID.Clone() as SimpleColumn;
            return rule;
        }
        /// <summary>
        /// Returns a new Entity on each access and is hidden from both serializers.
        /// </summary>
        [IgnoreDataMember, ScriptIgnore]
        public Entity _
        {
            get
            {
                return new Entity();
            }
        }

    }
}
