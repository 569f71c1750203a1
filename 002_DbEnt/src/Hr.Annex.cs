/*
 * Describes the table HR_AnnexResume in group Hr to the MyOql query layer. It holds column
 * metadata, key sets and names, helpers to find and delete by Id, and a nested Entity that query
 * results are mapped into. The constructor binds twelve SimpleColumn instances to this rule, and
 * GetColumns, GetPrimaryKeys and GetAutoIncreKey return those same instances. Clone copies the
 * columns together with the rule's runtime state. FindById and DeleteById build a where clause on
 * the Id column and send it through dboSelect or dboRule, treating Id 0 as no row without touching
 * the database; FindNameById builds on FindById.
 */
using System;
using MyOql;
using System.Data;
using MyCmn;
using System.Web;
using System.Web.Mvc;
using MongoDB.Bson;

namespace DbEnt
{
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public sealed class AnnexResumeRule : RuleBase, ITableRule, ICloneable
    {
        /// <summary>
        /// Each column gets this rule as owner, a DbType, a size and scale pair, its name twice,
        /// and a trailing flag that is false only for Id, Name and IsCompleted. The "AnnexResume"
        /// passed to the base differs from the table name that GetDbName returns.
        /// </summary>
        public AnnexResumeRule()
            : base("AnnexResume")
        { 
            //构造
            Id = new SimpleColumn(this, DbType.Int32, 10, 0, "Id", "Id", false);
            Name = new SimpleColumn(this, DbType.AnsiString, 150, 0, "Name", "Name", false);
            Url = new SimpleColumn(this, DbType.AnsiString, 250, 0, "Url", "Url", true);
            Size = new SimpleColumn(this, DbType.Int64, 19, 0, "Size", "Size", true);
            CreateAt = new SimpleColumn(this, DbType.DateTime, 8, 3, "CreateAt", "CreateAt", true);
            CreateBy = new SimpleColumn(this, DbType.Int32, 10, 0, "CreateBy", "CreateBy", true);
            CheckCode = new SimpleColumn(this, DbType.AnsiString, 100, 0, "CheckCode", "CheckCode", true);
            Path = new SimpleColumn(this, DbType.AnsiString, 100, 0, "Path", "Path", true);
            Msg = new SimpleColumn(this, DbType.AnsiString, 50, 0, "Msg", "Msg", true);
            IsCompleted = new SimpleColumn(this, DbType.Boolean, 1, 0, "IsCompleted", "IsCompleted", false);
            FileId = new SimpleColumn(this, DbType.AnsiStringFixedLength, 50, 0, "FileId", "FileId", true);
            AnnexID = new SimpleColumn(this, DbType.Int32, 10, 0, "AnnexID", "AnnexID", true);
        }

        #region Columns
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn Id { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn Name { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn Url { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn Size { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn CreateAt { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn CreateBy { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn CheckCode { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn Path { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn Msg { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn IsCompleted { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn FileId { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public SimpleColumn AnnexID { get; private set; }
        #endregion

        /// <summary>
        /// Returns a new array on each call, listing the columns in constructor order; a new column
        /// must be added in the constructor, here and in Clone.
        /// </summary>
        public override SimpleColumn[] GetColumns()
        {
            return new SimpleColumn[] { Id, 
                Name, 
                Url, 
                Size, 
                CreateAt, 
                CreateBy, 
                CheckCode, 
                Path, 
                Msg, 
                IsCompleted, 
                FileId, 
                AnnexID};
        }

        /// <summary>
        /// Id is the only primary key and is also the key returned by GetAutoIncreKey.
        /// </summary>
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
        /// Returns null rather than an empty array, unlike GetComputeKeys, so callers must handle
        /// null here.
        /// </summary>
        public override DbColumns[] GetUniqueKeys()
        {
            return null;
        }

        /// <summary>
        /// This physical table name carries the HR_ prefix that the base-constructor name lacks.
        /// </summary>
        public override string GetDbName()
        {
            return "HR_AnnexResume";
        }

        public override string GetGroupName()
        {
            return "Hr";
        }

        /// <summary>
        /// Names only IsCompleted, the rule's single Boolean column, in the bit summary text.
        /// </summary>
        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            return new MyMyBitSummaryCollection(@"IsCompleted=");
        }

        /// <summary>
        /// Id 0 returns null without a query. Otherwise the cast to ColumnClip makes == build a
        /// where clause on Id instead of comparing values. The selected row is then mapped into a
        /// fresh Entity produced by the factory lambda.
        /// </summary>
        public Entity FindById(int Id)
        {
            if (Id == 0)
                return null;
            return dboSelect.SelectWhere(this, o => ((ColumnClip)o.Id) == Id).ToEntity<Entity>(o => new Entity());
        }

        /// <summary>
        /// Example: FindNameById(0) gets null from FindById and returns string.Empty, so callers
        /// get an empty string rather than null when no entity comes back.
        /// </summary>
        public string FindNameById(int Id)
        {
            var lst = this.FindById(Id);
            if (lst == null)
                return string.Empty;
            return lst.Name;
        }

        /// <summary>
        /// Id 0 returns 0 without issuing a delete; any other value deletes rows whose Id matches
        /// and returns what Execute reports.
        /// </summary>
        public int DeleteById(int Id)
        {
            if (Id == 0)
                return 0;
            return dboRule.Delete(this, o => ((ColumnClip)o.Id) == Id).Execute();
        }

        /// <summary>
        /// The columns the constructor created on the copy are replaced below with clones of this
        /// rule's columns, so the copy shares no column objects with the original.
        /// </summary>
        public override object Clone()
        {
            var newRule = new AnnexResumeRule();
            // Config and DataWhere are cloned only when present, while _AsName and _ReConfig are
            // plain assignments.
            if (_Config_ != null)
                newRule._Config_ = _Config_.Clone() as MyOql.RuleRuntimeConfig;
            newRule._AsName = _AsName;
            newRule._ReConfig = _ReConfig;
            if (DataWhere != null)
            {
                newRule.DataWhere = DataWhere.Clone() as MyOql.WhereClip;
            }
            newRule.Id = Id.Clone() as SimpleColumn;
            newRule.Name = Name.Clone() as SimpleColumn;
            newRule.Url = Url.Clone() as SimpleColumn;
            newRule.Size = Size.Clone() as SimpleColumn;
            newRule.CreateAt = CreateAt.Clone() as SimpleColumn;
            newRule.CreateBy = CreateBy.Clone() as SimpleColumn;
            newRule.CheckCode = CheckCode.Clone() as SimpleColumn;
            newRule.Path = Path.Clone() as SimpleColumn;
            newRule.Msg = Msg.Clone() as SimpleColumn;
            newRule.IsCompleted = IsCompleted.Clone() as SimpleColumn;
            newRule.FileId = FileId.Clone() as SimpleColumn;
            newRule.AnnexID = AnnexID.Clone() as SimpleColumn;
           
            return newRule;
        }


        /// <summary>
        /// Builds a new, empty Entity on every read and is excluded from both data-contract and
        /// script serialization.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        [System.Web.Script.Serialization.ScriptIgnore]
        public Entity _
        {
            get
            {
                return new Entity();
            }
        }

        /// <summary>
        /// Row shape for HR_AnnexResume that FindById fills; each property is a data member backed
        /// by a private field.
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
        
            private int _Id ;
            [System.Runtime.Serialization.DataMember]
            public int Id
            { get { return _Id; } set { _Id = value; } }

            private string _Name ;
            [System.Runtime.Serialization.DataMember]
            public string Name
            { get { return _Name; } set { _Name = value; } }

            private string _Url ;
            [System.Runtime.Serialization.DataMember]
            public string Url
            { get { return _Url; } set { _Url = value; } }

            private long _Size ;
            [System.Runtime.Serialization.DataMember]
            public long Size
            { get { return _Size; } set { _Size = value; } }

            private DateTime _CreateAt ;
            [System.Runtime.Serialization.DataMember]
            public DateTime CreateAt
            { get { return _CreateAt; } set { _CreateAt = value; } }

            private int _CreateBy ;
            [System.Runtime.Serialization.DataMember]
            public int CreateBy
            { get { return _CreateBy; } set { _CreateBy = value; } }

            private string _CheckCode ;
            [System.Runtime.Serialization.DataMember]
            public string CheckCode
            { get { return _CheckCode; } set { _CheckCode = value; } }

            private string _Path ;
            [System.Runtime.Serialization.DataMember]
            public string Path
            { get { return _Path; } set { _Path = value; } }

            private string _Msg ;
            [System.Runtime.Serialization.DataMember]
            public string Msg
            { get { return _Msg; } set { _Msg = value; } }

            private bool _IsCompleted ;
            [System.Runtime.Serialization.DataMember]
            public bool IsCompleted
            { get { return _IsCompleted; } set { _IsCompleted = value; } }

            private string _FileId ;
            [System.Runtime.Serialization.DataMember]
            public string FileId
            { get { return _FileId; } set { _FileId = value; } }

            private int _AnnexID ;
            [System.Runtime.Serialization.DataMember]
            public int AnnexID
            { get { return _AnnexID; } set { _AnnexID = value; } }

        #region PropertyExtensions
        /// <summary>
        ///  CreateAt_Extensions
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public string CreateAt_Res
        {
            // Formats CreateAt through MyDate on each read; the ignore attributes keep this
            // derived text out of serialized output.
            get
            {
                return new MyDate(this.CreateAt).ToString();
            }
        }
        #endregion

        /// <summary>
        /// Delegates to ValueProc.CloneEntity; Entity exposes Clone without declaring ICloneable.
        /// </summary>
        public object Clone()
        {
            return ValueProc.CloneEntity(this);
        }
        }
    }
}
