/*
 * Describes the HR_Email table in group "Hr" to the MyOql base class, where each row holds POP3
 * login settings and a receive status. The constructor builds ten column descriptors, and the
 * overrides report column order, keys, table name and a bit summary built from those columns.
 * FindById selects one row by Id, FindNameById reduces that row to its Name, and DeleteById
 * removes a row by Id. The nested Entity carries a row's values. It can also load the EmailRecord
 * rows whose EmailID matches its Id and caches them after the first call.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using MyOql;

namespace DbEnt
{
    /// <summary>
    /// 邮箱
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class EmailRule : RuleBase, ITableRule, ICloneable
    {
        public EmailRule()
            : base("Email")
        {
            // Pop3Port and IsSsl are created with false as the last argument, like Id, while the
            // other columns get true. Hrid passes "Hrid" and "HRID" as its two name arguments.
            this.Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
            this.Name = new SimpleColumn(this, DbType.AnsiString, 100, 0, "Name", "Name", true);
            this.LoginName = new SimpleColumn(this, DbType.AnsiStringFixedLength, 50, 0, "LoginName", "LoginName", true);
            this.Password = new SimpleColumn(this, DbType.AnsiString, 50, 0, "Password", "Password", true);
            this.Pop3Addr = new SimpleColumn(this, DbType.AnsiString, 50, 0, "Pop3Addr", "Pop3Addr", true);
            this.Pop3Port = new SimpleColumn(this, DbType.Int32, 10, 0, "Pop3Port", "Pop3Port", false);
            this.IsSsl = new SimpleColumn(this, DbType.Boolean, 1, 0, "IsSsl", "IsSsl", false);
            this.LastRecvAt = new SimpleColumn(this, DbType.DateTime, 8, 3, "LastRecvAt", "LastRecvAt", true);
            this.Hrid = new SimpleColumn(this, DbType.AnsiString, 32, 0, "Hrid", "HRID", true);
            this.Status = new SimpleColumn(this, DbType.Int32, 10, 0, "Status", "Status", true);
        }

        [DataMember]
        public SimpleColumn Id { get; private set; }
        [DataMember]
        public SimpleColumn Name { get; private set; }
        [DataMember]
        public SimpleColumn LoginName { get; private set; }
        [DataMember]
        public SimpleColumn Password { get; private set; }
        [DataMember]
        public SimpleColumn Pop3Addr { get; private set; }
        [DataMember]
        public SimpleColumn Pop3Port { get; private set; }
        [DataMember]
        public SimpleColumn IsSsl { get; private set; }
        [DataMember]
        public SimpleColumn LastRecvAt { get; private set; }
        [DataMember]
        public SimpleColumn Hrid { get; private set; }
        [DataMember]
        public SimpleColumn Status { get; private set; }

        #region IDBTable 成员

        /// <summary>
        /// The columns come back in constructor order, in a new array on each call.
        /// </summary>
        public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[] { 
			    Id, Name, LoginName, Password, Pop3Addr, Pop3Port, IsSsl, LastRecvAt, Hrid, Status
		    };
        }
        
        public override SimpleColumn[] GetPrimaryKeys()
        {
            return new SimpleColumn[] { 
			    Id
		    };
        }

        public override SimpleColumn[] GetComputeKeys()
        {
            return new SimpleColumn[] { };
        }

        public override SimpleColumn GetAutoIncreKey()
        {
            // Id is both the single primary key and the auto-increment key.
            return Id;    
        }        

        public override DbColumns[] GetUniqueKeys()
        {
            // Returns null rather than an empty array, so callers must check for null before
            // iterating.
            return null;
        }

        public override string GetDbName()
        {
            return "HR_Email";
        }

        public override string GetGroupName()
        {
            return "Hr";
        }

        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            // The summary string names IsSsl, the table's only Boolean column, and no other
            // column.
            return new MyMyBitSummaryCollection("IsSsl=");
        }

        #endregion

        #region 获取记录集
        
        /// <summary>
        /// 获取一个对象
        /// </summary>
        /// <param name="Id">编号</param>
        /// <returns>数据对象</returns>
        public Entity FindById(int Id)
        {
            // An Id of 0 returns null without running a query.
            if (Id == 0) return null;
            EmailRule mt = this;
            return dboSelect.SelectWhere(mt, (sc) => {
				return ((ColumnClip)mt.Id == Id);}).ToEntity(new Func<EmailRule, EmailRule.Entity>(o => new EmailRule.Entity()));
        }

        public string FindNameById(int Id)
        {
            // An empty string stands in for a missing row. FindNameById(0) gets null from FindById
            // and returns string.Empty, but a found row whose Name is null still returns null.
            Entity rt = this.FindById(Id);
            if (rt == null) return string.Empty;

            return rt.Name;
        }
        #endregion

        #region 删除记录集

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="Id">编号</param>
        /// <returns>受影响行数</returns>
        public int DeleteById(int Id)
        {
            // As in FindById, Id 0 returns 0 affected rows and sends no delete.
            if (Id == 0) return 0;
            EmailRule mt = this;
            var del = dboRule.Delete(mt, (sc) => {
				return ((ColumnClip)mt.Id == Id);});
            return del.Execute();
        }

        #endregion

        #region 克隆函数

        public override object Clone()
        {
            // The constructor has already made fresh columns; the lines below replace them with
            // clones of this instance's ten columns.
            EmailRule ret = new EmailRule();
            // Config and DataWhere are cloned only when present, while _AsName and _ReConfig are
            // copied as they are, so the clone keeps the alias and filter without sharing the
            // condition object.
            if (this._Config_ != null) ret._Config_ = this._Config_.Clone() as RuleRuntimeConfig;
            ret._AsName = this._AsName;
            ret._ReConfig = this._ReConfig;
            if (this.DataWhere != null)
            {
                ret.DataWhere = this.DataWhere.Clone() as MyOql.WhereClip;
            }
            ret.Id = this.Id.Clone() as SimpleColumn;
            ret.Name = this.Name.Clone() as SimpleColumn;
            ret.LoginName = this.LoginName.Clone() as SimpleColumn;
            ret.Password = this.Password.Clone() as SimpleColumn;
            ret.Pop3Addr = this.Pop3Addr.Clone() as SimpleColumn;
            ret.Pop3Port = this.Pop3Port.Clone() as SimpleColumn;
            ret.IsSsl = this.IsSsl.Clone() as SimpleColumn;
            ret.LastRecvAt = this.LastRecvAt.Clone() as SimpleColumn;
            ret.Hrid = this.Hrid.Clone() as SimpleColumn;
            ret.Status = this.Status.Clone() as SimpleColumn;

            return ret;
        }
        #endregion

        #region 新建对象
        /// <summary>
        /// Each read returns a new empty Entity, and both serializers skip it.
        /// </summary>
        [IgnoreDataMember]
        [System.Web.Script.Serialization.ScriptIgnore]
        public Entity _ { get { return new Entity(); } }

        #endregion

        #region Dt数据对象

        [Serializable]
        [DataContract]
        public class Entity
        {
            [DataMember]
            public string Var_ { get; private set; }

            /// <summary>
            /// Holds the result of GetEmailRecordsByEmailID. It stays null until the first call and
            /// has no DataMember attribute.
            /// </summary>
            EmailRecordRule.Entity[] _GetEmailRecordsByEmailID = null;
            
            public Entity()
            {
            }

            /// <summary>
		    ///系统编号
		    /// </summary>
            [DataMember]
            public int Id { get; set; }
            /// <summary>
		    ///邮箱名称
		    /// </summary>
            [DataMember]
            public string Name { get; set; }
            /// <summary>
		    ///登录账号
		    /// </summary>
            [DataMember]
            public string LoginName { get; set; }
            /// <summary>
		    ///登录密码
		    /// </summary>
            [DataMember]
            public string Password { get; set; }
            /// <summary>
		    ///pop3服务器地址
		    /// </summary>
            [DataMember]
            public string Pop3Addr { get; set; }
            /// <summary>
		    ///pop3端口
		    /// </summary>
            [DataMember]
            public int Pop3Port { get; set; }
            /// <summary>
		    ///Ssl
		    /// </summary>
            [DataMember]
            public bool IsSsl { get; set; }
            /// <summary>
		    ///最近接收时间
		    /// </summary>
            [DataMember]
            public DateTime LastRecvAt { get; set; }
            /// <summary>
		    ///HRID
		    /// </summary>
            [DataMember]
            public string Hrid { get; set; }
            /// <summary>
		    ///状态
		    /// </summary>
            [DataMember]
            public int Status { get; set; }
            #region 引申扩展列
            [System.Web.Script.Serialization.ScriptIgnore]
            [IgnoreDataMember]
            public string LastRecvAt_Res
            {
                get
                {
                    // Computed from LastRecvAt on every read and never serialized, so it always
                    // follows the current LastRecvAt value.
                    MyCmn.MyDate date = new MyCmn.MyDate(this.LastRecvAt);
                    return date.ToString();
                }
            }
            #endregion
            #region Oql过程
            /// <summary>
        ///获取邮箱记录
        /// </summary>
        public EmailRecordRule.Entity[] GetEmailRecordsByEmailID()
            {
                // Only the first call queries the database. Later calls return the stored array
                // even if Id or the EmailRecord table has changed since. A query that finds
                // nothing stores an empty, non-null array, so that result is cached too.
                if (_GetEmailRecordsByEmailID != null) return _GetEmailRecordsByEmailID;
                // Selects from the shared dbr.Hr.EmailRecord rule where its EmailID column equals
                // this entity's Id, then turns the entity list into an array before storing it.
                _GetEmailRecordsByEmailID = dboSelect.SelectWhere(dbr.Hr.EmailRecord, (sc) =>
                {
                    return ((ColumnClip)sc.EmailID == this.Id);
                }
                ).ToEntityList(new Func<EmailRecordRule, EmailRecordRule.Entity>(o => new EmailRecordRule.Entity())).ToArray();
                return _GetEmailRecordsByEmailID;
            }
        #endregion

            #region Clone函数
            public object Clone()
            {
                // Copying is left to MyCmn.ValueProc.CloneEntity.
                return MyCmn.ValueProc.CloneEntity(this);
            }
            #endregion
        }
        #endregion
    }
}
