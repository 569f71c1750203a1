/*
 * Maps the P_User table for the MyOql query library. UserRule holds a SimpleColumn per column,
 * reports keys and table metadata through RuleBase overrides, and offers find and delete helpers
 * built on dboSelect and dboRule. Query rows are materialized into the nested Entity class, whose
 * properties mirror the columns, use enum types for coded fields, and add display strings and
 * lazily cached lookups of related rows. Columns are created in the constructor and replaced by
 * copies in Clone, so adding a column means updating the constructor, its property, GetColumns,
 * Clone and Entity together.
 */
using System;
using MyCmn;
using MyOql;
using _TableRuleBase = MyOql.RuleBase;
using System.Linq;
using System.Data;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace DbEnt
{
    /// <summary>
    /// Table rule for users; the base receives "User" as its name, while GetDbName reports "P_User"
    /// as the database table.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class UserRule : _TableRuleBase , ITableRule, ICloneable
    {
        public UserRule () : base("User")
        {
                            // Each column gets its owner, DbType, a length and a scale, then two
                            // names and a flag; the two names differ only for Qq, which is given
                            // "Qq" and then "QQ".
                            this.Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
            this.LoginName = new SimpleColumn(this, DbType.AnsiString, 50, 0, "LoginName", "LoginName", true);
            this.Name = new SimpleColumn(this, DbType.AnsiString, 50, 0, "Name", "Name", true);
            this.QQOpenID = new SimpleColumn(this, DbType.AnsiString, 50, 0, "QQOpenID", "QQOpenID", true);
            this.Logo = new SimpleColumn(this, DbType.Int32, 10, 0, "Logo", "Logo", false);
            this.BirthDay = new SimpleColumn(this, DbType.Date, 3, 0, "BirthDay", "BirthDay", true);
            this.Email = new SimpleColumn(this, DbType.AnsiString, 50, 0, "Email", "Email", true);
            this.Sex = new SimpleColumn(this, DbType.Int32, 10, 0, "Sex", "Sex", false);
            this.Mobile = new SimpleColumn(this, DbType.AnsiString, 30, 0, "Mobile", "Mobile", true);
            this.ValidateStatus = new SimpleColumn(this, DbType.Byte, 3, 0, "ValidateStatus", "ValidateStatus", false);
            this.CreateAt = new SimpleColumn(this, DbType.DateTime, 8, 3, "CreateAt", "CreateAt", true);
            this.WorkType = new SimpleColumn(this, DbType.Int32, 10, 0, "WorkType", "WorkType", false);
            this.MaritalStatus = new SimpleColumn(this, DbType.Byte, 3, 0, "MaritalStatus", "MaritalStatus", false);
            this.CorpID = new SimpleColumn(this, DbType.Int32, 10, 0, "CorpID", "CorpID", false);
            this.IsCorpAdmin = new SimpleColumn(this, DbType.Boolean, 1, 0, "IsCorpAdmin", "IsCorpAdmin", false);
            this.WorkPosition = new SimpleColumn(this, DbType.AnsiString, 100, 0, "WorkPosition", "WorkPosition", true);
            this.Company = new SimpleColumn(this, DbType.AnsiString, 200, 0, "Company", "Company", true);
            this.CompanyAddr = new SimpleColumn(this, DbType.AnsiString, 300, 0, "CompanyAddr", "CompanyAddr", true);
            this.Qq = new SimpleColumn(this, DbType.Int64, 19, 0, "Qq", "QQ", true);
            this.WeChat = new SimpleColumn(this, DbType.AnsiString, 150, 0, "WeChat", "WeChat", true);
            this.CityID = new SimpleColumn(this, DbType.Int32, 10, 0, "CityID", "CityID", true);
            this.PointCount = new SimpleColumn(this, DbType.Int32, 10, 0, "PointCount", "PointCount", true);
            this.Nickname = new SimpleColumn(this, DbType.AnsiString, 32, 0, "Nickname", "Nickname", true);

        }
        [DataMember]
        public SimpleColumn Id { get; private set; }
        [DataMember]
        public SimpleColumn LoginName { get; private set; }
        [DataMember]
        public SimpleColumn Name { get; private set; }
        [DataMember]
        public SimpleColumn QQOpenID { get; private set; }
        [DataMember]
        public SimpleColumn Logo { get; private set; }
        [DataMember]
        public SimpleColumn BirthDay { get; private set; }
        [DataMember]
        public SimpleColumn Email { get; private set; }
        [DataMember]
        public SimpleColumn Sex { get; private set; }
        [DataMember]
        public SimpleColumn Mobile { get; private set; }
        [DataMember]
        public SimpleColumn ValidateStatus { get; private set; }
        [DataMember]
        public SimpleColumn CreateAt { get; private set; }
        [DataMember]
        public SimpleColumn WorkType { get; private set; }
        [DataMember]
        public SimpleColumn MaritalStatus { get; private set; }
        [DataMember]
        public SimpleColumn CorpID { get; private set; }
        [DataMember]
        public SimpleColumn IsCorpAdmin { get; private set; }
        [DataMember]
        public SimpleColumn WorkPosition { get; private set; }
        [DataMember]
        public SimpleColumn Company { get; private set; }
        [DataMember]
        public SimpleColumn CompanyAddr { get; private set; }
        [DataMember]
        public SimpleColumn Qq { get; private set; }
        [DataMember]
        public SimpleColumn WeChat { get; private set; }
        [DataMember]
        public SimpleColumn CityID { get; private set; }
        [DataMember]
        public SimpleColumn PointCount { get; private set; }
        [DataMember]
        public SimpleColumn Nickname { get; private set; }

        /// <summary>
        /// Builds a new array on each call, in the same order as the constructor, so callers may
        /// modify the result without affecting the rule.
        /// </summary>
        public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[]{Id,LoginName,Name,QQOpenID,Logo,BirthDay,Email,Sex,Mobile,ValidateStatus,CreateAt,WorkType,MaritalStatus,CorpID,IsCorpAdmin,WorkPosition,Company,CompanyAddr,Qq,WeChat,CityID,PointCount,Nickname};
        }
        /// <summary>
        /// Id is the only primary key, and GetAutoIncreKey below also returns Id, so the key value
        /// comes from the database rather than from the entity.
        /// </summary>
        public override SimpleColumn[] GetPrimaryKeys()
        {
            return new SimpleColumn[]{Id};
        }
        /// <summary>
        /// No computed columns, so every column in GetColumns is a stored column.
        /// </summary>
        override public SimpleColumn[] GetComputeKeys()
        {
            return new SimpleColumn[]{};
        }
        public override SimpleColumn GetAutoIncreKey()
        {
            return Id;
        }
        /// <summary>
        /// LoginName alone forms the single unique key, which FindByLoginName and DeleteByLoginName
        /// rely on to match at most one row.
        /// </summary>
        public override DbColumns[] GetUniqueKeys()
        {
            return new DbColumns[] { new DbColumns(LoginName)};
        }
        public override string GetDbName()
        {
            return "P_User";
        }
        /// <summary>
        /// An empty group name places the table in no named group.
        /// </summary>
        public override string GetGroupName()
        {
            return "";
        }

        /// <summary>
        /// Flag summaries are passed as one string: entries are separated by semicolons, a name is
        /// followed by "=", and the two labels after it are separated by a comma.
        /// </summary>
        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            return new MyMyBitSummaryCollection
            (
                "IsCorpAdmin=是,否;IsLoginUser=是,否"
            );

        }

        /// <summary>
        ///根据主键查找
        /// </summary>
        public Entity FindById(int Id)
        {
            // Zero is treated as "no user" and returns null without querying, so a default int
            // never reaches the database.
            if(Id==0)return null;
            return dboSelect.SelectWhere(this, o =>o.Id==Id).ToEntity(o=>new Entity());
        }

        /// <summary>
        /// Returns an empty string rather than null when the id is 0 or no row matches, so callers
        /// can display the result directly.
        /// </summary>
        public string FindNameById(int Id)
        {
            var res=FindById(Id);
            if(res==null)
            return string.Empty;
            return res.Name;
        }
        /// <summary>
        ///根据主键删除
        /// </summary>
        public int DeleteById(int Id)
        {
            // Id 0 deletes nothing and reports 0 affected rows without running a statement.
            if(Id==0)return 0;
            return dboRule.Delete(this, o =>o.Id==Id).Execute();
        }

        /// <summary>
        ///根据唯一键查找
        /// </summary>
        public Entity FindByLoginName(string LoginName)
        {
            // Only null is rejected here; an empty string still runs the query and simply matches
            // whatever rows have an empty login name.
            if(LoginName==null)return null;
            return dboSelect.SelectWhere(this, o =>o.LoginName==LoginName).ToEntity(o=>new Entity());
        }

        /// <summary>
        ///根据唯一键删除
        /// </summary>
        public int DeleteByLoginName(string LoginName)
        {
            if(LoginName==null)return 0;
            return dboRule.Delete(this, o =>o.LoginName==LoginName).Execute();
        }

        /// <summary>
        ///根据条件查找名称
        /// </summary>
        public string FindNameByLoginName(string LoginName)
        {
            // Same empty-string fallback as FindNameById: a null login name or a missing row both
            // yield string.Empty.
            var res=FindByLoginName(LoginName);
            if(res==null)
            return string.Empty;
            return res.Name;
        }
        public override object Clone()
        {
            // The constructor builds fresh columns first; the lines below then overwrite each one
            // with a copy of this instance's column, so any per-column state carries over.
            var obj = new UserRule ();
            // The runtime config is deep-copied only when present, so a clone of an unconfigured
            // rule stays unconfigured instead of sharing a null-derived object.
            if (_Config_ != null)
                obj._Config_ = _Config_.Clone() as MyOql.RuleRuntimeConfig;
            // Alias and re-config are copied by assignment, unlike the config and the where
            // clause, which are cloned.
            obj._AsName = _AsName;
            obj._ReConfig = _ReConfig;
            // The where clause is cloned so that narrowing the copy's filter does not change this
            // rule's filter.
            if (this.DataWhere != null) {
                obj.DataWhere = (DataWhere as SqlClipBase).Clone() as MyOql.WhereClip;
            }obj.Id = (this.Id as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.LoginName = (this.LoginName as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.Name = (this.Name as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.QQOpenID = (this.QQOpenID as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.Logo = (this.Logo as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.BirthDay = (this.BirthDay as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.Email = (this.Email as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.Sex = (this.Sex as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.Mobile = (this.Mobile as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.ValidateStatus = (this.ValidateStatus as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.CreateAt = (this.CreateAt as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.WorkType = (this.WorkType as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.MaritalStatus = (this.MaritalStatus as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.CorpID = (this.CorpID as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.IsCorpAdmin = (this.IsCorpAdmin as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.WorkPosition = (this.WorkPosition as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.Company = (this.Company as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.CompanyAddr = (this.CompanyAddr as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.Qq = (this.Qq as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.WeChat = (this.WeChat as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.CityID = (this.CityID as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.PointCount = (this.PointCount as SqlClipBase).Clone() as MyOql.SimpleColumn;
obj.Nickname = (this.Nickname as SqlClipBase).Clone() as MyOql.SimpleColumn;
            return obj;
        }
        /// <summary>
        /// 自动返回新实体的只读扩展
        /// </summary>
        [IgnoreDataMember]
        [System.Web.Script.Serialization.ScriptIgnore]
        public Entity _ { get { return new Entity(); } }

        /// <summary>
        ///按手机号码查找
        /// </summary>
        public JsonMsg<Entity> FindByMobile(string Mobile)
        {
            // An empty or missing number returns null, not a JsonMsg, so callers must check for
            // null before reading the message.
            if (!Mobile.HasValue()) return null;
            // First pass requires both the mobile-verified bit in ValidateStatus and a matching
            // number, so a verified account wins even if other rows share the number.
            Entity Result=dboSelect.SelectWhere(dbr.User, o => o.ValidateStatus.BitContains(ValidateStatusEnum.MobileActive) & o.Mobile==Mobile).ToEntity(o => o._);

            if (Result != null)
            {
                return new JsonMsg<Entity> { value = Result };

            }
            // Fallback ignores verification; taking at most 2 rows is enough to tell none, one and
            // several apart. For example, two unverified accounts with the same number give Count
            // 2 and the "several found" message.
            var userList = dboSelect.SelectWhere(dbr.User, o =>o.Mobile==Mobile).Take(2).ToEntityList(o => o._);
            // A single unverified match is accepted as the user.
            if (userList.Count == 1)
            {
                return new JsonMsg<Entity> { value = userList.First() };
            }
            if (userList.Count == 0)
            {
                return new JsonMsg<Entity>("找不到该手机号");
            }
            return new JsonMsg<Entity>("找到多个手机号！");
        }

        /// <summary>
        /// Row object filled from query results; property names match the rule's columns so the
        /// mapping lines up by name.
        /// </summary>
        [Serializable]
        [DataContract]
        public class Entity
        {
            [DataMember]
            public string Var_ { get; private set; }
            public Entity()
            {
            }

            [DataMember]
            public int Id { get; set; }
            [DataMember]
            public string LoginName { get; set; }
            [DataMember]
            public string Name { get; set; }
            [DataMember]
            public string QQOpenID { get; set; }
            [DataMember]
            public int Logo { get; set; }
            [DataMember]
            public DateTime BirthDay { get; set; }
            [DataMember]
            public string Email { get; set; }
            /// <summary>
            /// Coded integer and byte columns surface as enums here, and the *_Res properties below
            /// turn them into display text.
            /// </summary>
            [DataMember]
            public OrgSexEnum Sex { get; set; }
            [DataMember]
            public string Mobile { get; set; }
            [DataMember]
            public ValidateStatusEnum ValidateStatus { get; set; }
            [DataMember]
            public DateTime CreateAt { get; set; }
            [DataMember]
            public WorkTypeEnum WorkType { get; set; }
            [DataMember]
            public MaritalStatusEnum MaritalStatus { get; set; }
            [DataMember]
            public int CorpID { get; set; }
            [DataMember]
            public bool IsCorpAdmin { get; set; }
            [DataMember]
            public string WorkPosition { get; set; }
            [DataMember]
            public string Company { get; set; }
            [DataMember]
            public string CompanyAddr { get; set; }
            [DataMember]
            public long Qq { get; set; }
            [DataMember]
            public string WeChat { get; set; }
            [DataMember]
            public int CityID { get; set; }
            [DataMember]
            public int PointCount { get; set; }
            [DataMember]
            public string Nickname { get; set; }
            /// <summary>
            /// Marked IgnoreDataMember but not ScriptIgnore, so these text properties are left out
            /// of DataContract output yet still appear in JavaScriptSerializer output.
            /// </summary>
            [IgnoreDataMember]
            public string WorkType_Res
            {
                get
                {
                    return DbRes.GetRes(WorkType);
                }
            }
            [IgnoreDataMember]
            public string ValidateStatus_Res
            {
                get
                {
                    return DbRes.GetRes(ValidateStatus);
                }
            }
            [IgnoreDataMember]
            public string Sex_Res
            {
                get
                {
                    return DbRes.GetRes(Sex);
                }
            }
            [IgnoreDataMember]
            public string MaritalStatus_Res
            {
                get
                {
                    return DbRes.GetRes(MaritalStatus);
                }
            }

            /// <summary>
            /// Date display strings are excluded from both serializers, unlike the enum text
            /// properties above.
            /// </summary>
            [System.Web.Script.Serialization.ScriptIgnore]
            [IgnoreDataMember]
            public string BirthDay_Res { get { return new MyDate(BirthDay).ToString(); } }

            [System.Web.Script.Serialization.ScriptIgnore]
            [IgnoreDataMember]
            public string CreateAt_Res { get { return new MyDate(CreateAt).ToString(); } }

            /// <summary>
            /// Cache for the net-disk rows whose CreateBy equals this user's Id.
            /// </summary>
            private NetDiskRule.Entity[] _GetNetDisksByCreateBy = null;
            public NetDiskRule.Entity[] GetNetDisksByCreateBy()
            {
                // Once filled, the cache is returned even if Id changes later, and an empty result
                // is cached as an empty array, so the query runs at most once per entity.
                if(_GetNetDisksByCreateBy != null) return _GetNetDisksByCreateBy;
                _GetNetDisksByCreateBy = dboSelect.SelectWhere(dbr.Hr.NetDisk, o => o.CreateBy == this.Id).ToEntityList(o => new NetDiskRule.Entity()).ToArray();
                return _GetNetDisksByCreateBy;
            }
            /// <summary>
            /// Cache for resume-relation rows linked through Hrid to this user's Id.
            /// </summary>
            private ResumeRelationRule.Entity[] _GetResumeRelationsByHrid = null;
            public ResumeRelationRule.Entity[] GetResumeRelationsByHrid()
            {
                // Same once-per-entity caching as GetNetDisksByCreateBy; create a new Entity to
                // see fresh rows.
                if(_GetResumeRelationsByHrid != null) return _GetResumeRelationsByHrid;
                _GetResumeRelationsByHrid = dboSelect.SelectWhere(dbr.Hr.ResumeRelation, o => o.Hrid == this.Id).ToEntityList(o => new ResumeRelationRule.Entity()).ToArray();
                return _GetResumeRelationsByHrid;
            }

            /// <summary>
            /// Delegates to the CloneEntity extension to produce the copy.
            /// </summary>
            public object Clone()
            {
                return this.CloneEntity();
            }
        }
    }
}
