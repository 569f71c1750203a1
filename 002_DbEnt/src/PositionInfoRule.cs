/*
 * Describes the PositionInfo table to the MyOql query layer. The constructor builds one
 * SimpleColumn per field. Each column is exposed through a property that only this class can set.
 * The overrides then report the column list, the key columns, the database name "HR_PositionInfo"
 * and the group "Hr". FindById, FindNameById and DeleteById build select and delete statements
 * filtered on Id. The nested Entity class is the row object that query results are mapped into.
 * Clone makes a new rule whose columns, config and filter come from Clone calls on this instance's
 * parts.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Runtime.Serialization;
using System.Web.Script.Serialization;


using MyOql;//数据库操作基本类库
using MyRuleBase = MyOql.RuleBase;



namespace DbEnt
 {
   /// <summary>
       /// 规则[PositionInfo] 
       /// </summary>

    [Serializable]
    [DataContract]
	public sealed class PositionInfoRule:MyRuleBase,ITableRule
	{
		#region 构造函数

		/// <summary>
		/// The base receives "PositionInfo", while GetDbName returns "HR_PositionInfo". Changing
		/// either string therefore affects a different place in RuleBase.
		/// </summary>
		public PositionInfoRule() : base("PositionInfo") 
		{
            // Each call passes this rule, a DbType, two numbers and the field name twice. Id alone
            // also passes a trailing false; every other column uses the shorter overload.
            Id = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "Id", "Id",false);
            Name = new SimpleColumn(this, System.Data.DbType.AnsiString, 100, 0, "Name", "Name");
            CityID = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "CityID", "CityID");
            SalaryLow = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "SalaryLow", "SalaryLow");
            SalaryHigh = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "SalaryHigh", "SalaryHigh");
            WorkExpLow = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "WorkExpLow", "WorkExpLow");
            WorkExpHigh = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "WorkExpHigh", "WorkExpHigh");
            // Text columns use AnsiString with a size figure that differs per field: 100 here, 200
            // for PositionTag, 50 for JobNature, 1000 for Qualification.
            WorkExpView = new SimpleColumn(this, System.Data.DbType.AnsiString, 100, 0, "WorkExpView", "WorkExpView");
            Education = new SimpleColumn(this, System.Data.DbType.AnsiString, 100, 0, "Education", "Education");
            JobType = new SimpleColumn(this, System.Data.DbType.AnsiString, 100, 0, "JobType", "JobType");
            PositionTag = new SimpleColumn(this, System.Data.DbType.AnsiString, 200, 0, "PositionTag", "PositionTag");
            // Description and Address pass 65535 as their size figure, far above the other text
            // columns.
            Description = new SimpleColumn(this, System.Data.DbType.AnsiString, 65535, 0, "Description", "Description");
            Status = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "Status", "Status");
            DepartMent = new SimpleColumn(this, System.Data.DbType.AnsiString, 200, 0, "DepartMent", "DepartMent");
            JobNature = new SimpleColumn(this, System.Data.DbType.AnsiString, 50, 0, "JobNature", "JobNature");
            Address = new SimpleColumn(this, System.Data.DbType.AnsiString, 65535, 0, "Address", "Address");
            // The four DateTime columns pass 8 and 3 where the Int32 columns pass 10 and 0.
            CreateAt = new SimpleColumn(this, System.Data.DbType.DateTime, 8, 3, "CreateAt", "CreateAt");
            UpdateAt = new SimpleColumn(this, System.Data.DbType.DateTime, 8, 3, "UpdateAt", "UpdateAt");
            PublishAt = new SimpleColumn(this, System.Data.DbType.DateTime, 8, 3, "PublishAt", "PublishAt");
            OfflineAt = new SimpleColumn(this, System.Data.DbType.DateTime, 8, 3, "OfflineAt", "OfflineAt");
            CreateBy = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "CreateBy", "CreateBy");
            Source = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "Source", "Source");
            Industry = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "Industry", "Industry");
            Function = new SimpleColumn(this, System.Data.DbType.Int32, 10, 0, "Function", "Function");
            PositionAllure = new SimpleColumn(this, System.Data.DbType.AnsiString, 200, 0, "PositionAllure", "PositionAllure");
            Qualification = new SimpleColumn(this, System.Data.DbType.AnsiString, 1000, 0, "Qualification", "Qualification");

		}

		#endregion

		#region 属性

        /// <summary>
        /// Backing field for the Id column. Every column property follows this same pattern: a
        /// private field with a public getter.
        /// </summary>
        private SimpleColumn m_Id;
        /// <summary>
        /// 编号 Id
        /// </summary>
        [DataMember]        public SimpleColumn Id
		{
			get
			{
				return m_Id;
			}
			// The setter is private, so columns can only be replaced inside this class. The
			// constructor and Clone are the only places that assign them; Clone can write
			// newEntity's properties because private access is per class, not per instance.
			private set
			{
				m_Id = value;
			}
		}
	    private SimpleColumn m_Name;
        /// <summary>
        /// 职位名称 Name
        /// </summary>
        [DataMember]        public SimpleColumn Name
		{
			get
			{
				return m_Name;
			}
			private set
			{
				m_Name = value;
			}
		}
	    private SimpleColumn m_CityID;
        /// <summary>
        /// 工作地点 CityID
        /// </summary>
        [DataMember]        public SimpleColumn CityID
		{
			get
			{
				return m_CityID;
			}
			private set
			{
				m_CityID = value;
			}
		}
	    private SimpleColumn m_SalaryLow;
        /// <summary>
        /// 工资低 SalaryLow
        /// </summary>
        [DataMember]        public SimpleColumn SalaryLow
		{
			get
			{
				return m_SalaryLow;
			}
			private set
			{
				m_SalaryLow = value;
			}
		}
	    private SimpleColumn m_SalaryHigh;
        /// <summary>
        /// 工资高 SalaryHigh
        /// </summary>
        [DataMember]        public SimpleColumn SalaryHigh
		{
			get
			{
				return m_SalaryHigh;
			}
			private set
			{
				m_SalaryHigh = value;
			}
		}
	    private SimpleColumn m_WorkExpLow;
        /// <summary>
        /// 最低工作年限 WorkExpLow
        /// </summary>
        [DataMember]        public SimpleColumn WorkExpLow
		{
			get
			{
				return m_WorkExpLow;
			}
			private set
			{
				m_WorkExpLow = value;
			}
		}
	    private SimpleColumn m_WorkExpHigh;
        /// <summary>
        /// 最高工作年限 WorkExpHigh
        /// </summary>
        [DataMember]        public SimpleColumn WorkExpHigh
		{
			get
			{
				return m_WorkExpHigh;
			}
			private set
			{
				m_WorkExpHigh = value;
			}
		}
	    private SimpleColumn m_WorkExpView;
        /// <summary>
        /// 工作年限 WorkExpView
        /// </summary>
        [DataMember]        public SimpleColumn WorkExpView
		{
			get
			{
				return m_WorkExpView;
			}
			private set
			{
				m_WorkExpView = value;
			}
		}
	    private SimpleColumn m_Education;
        /// <summary>
        /// 学历 Education
        /// </summary>
        [DataMember]        public SimpleColumn Education
		{
			get
			{
				return m_Education;
			}
			private set
			{
				m_Education = value;
			}
		}
	    private SimpleColumn m_JobType;
        /// <summary>
        /// 职位类别 JobType
        /// </summary>
        [DataMember]        public SimpleColumn JobType
		{
			get
			{
				return m_JobType;
			}
			private set
			{
				m_JobType = value;
			}
		}
	    private SimpleColumn m_PositionTag;
        /// <summary>
        /// 职位标签 PositionTag
        /// </summary>
        [DataMember]        public SimpleColumn PositionTag
		{
			get
			{
				return m_PositionTag;
			}
			private set
			{
				m_PositionTag = value;
			}
		}
	    private SimpleColumn m_Description;
        /// <summary>
        /// 职位描述 Description
        /// </summary>
        [DataMember]        public SimpleColumn Description
		{
			get
			{
				return m_Description;
			}
			private set
			{
				m_Description = value;
			}
		}
	    private SimpleColumn m_Status;
        /// <summary>
        /// 状态 Status
        /// </summary>
        [DataMember]        public SimpleColumn Status
		{
			get
			{
				return m_Status;
			}
			private set
			{
				m_Status = value;
			}
		}
	    private SimpleColumn m_DepartMent;
        /// <summary>
        /// 部门 DepartMent
        /// </summary>
        [DataMember]        public SimpleColumn DepartMent
		{
			get
			{
				return m_DepartMent;
			}
			private set
			{
				m_DepartMent = value;
			}
		}
	    private SimpleColumn m_JobNature;
        /// <summary>
        /// 职位性质 JobNature
        /// </summary>
        [DataMember]        public SimpleColumn JobNature
		{
			get
			{
				return m_JobNature;
			}
			private set
			{
				m_JobNature = value;
			}
		}
	    private SimpleColumn m_Address;
        /// <summary>
        /// 工作地址 Address
        /// </summary>
        [DataMember]        public SimpleColumn Address
		{
			get
			{
				return m_Address;
			}
			private set
			{
				m_Address = value;
			}
		}
	    private SimpleColumn m_CreateAt;
        /// <summary>
        /// 创建时间 CreateAt
        /// </summary>
        [DataMember]        public SimpleColumn CreateAt
		{
			get
			{
				return m_CreateAt;
			}
			private set
			{
				m_CreateAt = value;
			}
		}
	    private SimpleColumn m_UpdateAt;
        /// <summary>
        /// 更新时间 UpdateAt
        /// </summary>
        [DataMember]        public SimpleColumn UpdateAt
		{
			get
			{
				return m_UpdateAt;
			}
			private set
			{
				m_UpdateAt = value;
			}
		}
	    private SimpleColumn m_PublishAt;
        /// <summary>
        /// 发布时间 PublishAt
        /// </summary>
        [DataMember]        public SimpleColumn PublishAt
		{
			get
			{
				return m_PublishAt;
			}
			private set
			{
				m_PublishAt = value;
			}
		}
	    private SimpleColumn m_OfflineAt;
        /// <summary>
        /// 下线时间 OfflineAt
        /// </summary>
        [DataMember]        public SimpleColumn OfflineAt
		{
			get
			{
				return m_OfflineAt;
			}
			private set
			{
				m_OfflineAt = value;
			}
		}
	    private SimpleColumn m_CreateBy;
        /// <summary>
        /// 创建人 CreateBy
        /// </summary>
        [DataMember]        public SimpleColumn CreateBy
		{
			get
			{
				return m_CreateBy;
			}
			private set
			{
				m_CreateBy = value;
			}
		}
	    private SimpleColumn m_Source;
        /// <summary>
        /// 来源位置 Source
        /// </summary>
        [DataMember]        public SimpleColumn Source
		{
			get
			{
				return m_Source;
			}
			private set
			{
				m_Source = value;
			}
		}
	    private SimpleColumn m_Industry;
        /// <summary>
        /// 所属行业 Industry
        /// </summary>
        [DataMember]        public SimpleColumn Industry
		{
			get
			{
				return m_Industry;
			}
			private set
			{
				m_Industry = value;
			}
		}
	    private SimpleColumn m_Function;
        /// <summary>
        /// 所属职能 Function
        /// </summary>
        [DataMember]        public SimpleColumn Function
		{
			get
			{
				return m_Function;
			}
			private set
			{
				m_Function = value;
			}
		}
	    private SimpleColumn m_PositionAllure;
        /// <summary>
        /// 职位诱惑 PositionAllure
        /// </summary>
        [DataMember]        public SimpleColumn PositionAllure
		{
			get
			{
				return m_PositionAllure;
			}
			private set
			{
				m_PositionAllure = value;
			}
		}
	    private SimpleColumn m_Qualification;
        /// <summary>
        /// 任职资格 Qualification
        /// </summary>
        [DataMember]        public SimpleColumn Qualification
		{
			get
			{
				return m_Qualification;
			}
			private set
			{
				m_Qualification = value;
			}
		}

		#endregion

		#region 基本操作函数
		/// <summary>
		/// A new array is built on every call, in the same order the constructor creates the
		/// columns. A new column must be added here as well as in the constructor, its property,
		/// Clone and Entity; otherwise it is missing from this list.
		/// </summary>
		public override SimpleColumn[] GetColumns() 
		{
			return new SimpleColumn[]{ Id,Name,CityID,SalaryLow,SalaryHigh,WorkExpLow,WorkExpHigh,WorkExpView,Education,JobType,PositionTag,Description,Status,DepartMent,JobNature,Address,CreateAt,UpdateAt,PublishAt,OfflineAt,CreateBy,Source,Industry,Function,PositionAllure,Qualification};
		}
	    /// <summary>
	    /// Id is the only primary key. It is the same object GetAutoIncreKey returns, so the key
	    /// column is also the auto-increment column.
	    /// </summary>
	    public override SimpleColumn[] GetPrimaryKeys()
        {
			return new SimpleColumn[]{ Id};
		}

        /// <summary>
        /// Returns an empty array rather than null, unlike GetUniqueKeys below. Callers can loop
        /// over this result without a null check.
        /// </summary>
        public override SimpleColumn[] GetComputeKeys()
        {
			return new SimpleColumn[]{};
		}

        /// <summary>
        /// 获得自增长列
        /// </summary>
        /// <returns></returns>
        public override SimpleColumn GetAutoIncreKey()
        {
            return Id;
        }

        /// <summary>
        /// Returns null, not an empty array. Any caller reading unique keys from this rule must
        /// handle null.
        /// </summary>
        public override DbColumns[] GetUniqueKeys()
        {
            return null;
        }
        /// <summary>
        /// The physical table name used for this rule; it carries the "HR_" prefix that the base
        /// constructor's name lacks.
        /// </summary>
        public override string GetDbName()
        {
            return "HR_PositionInfo";
        }

        public override string GetGroupName()
        {
            return "Hr";
        }

        /// <summary>
        /// A new collection is constructed on each call; nothing is cached between calls.
        /// </summary>
        public override MyMyBitSummaryCollection GetBitSummarys()
        {
            return new MyMyBitSummaryCollection("");
        }

		#endregion

        #region 实体读取和删除
        /// <summary>
        /// An Id of 0 returns null at once, with no query sent. For any other value, SelectWhere
        /// filters on the Id column. Inside the lambda, o.Id is the column and the bare Id is this
        /// method's parameter. ToEntity fills a fresh Entity from the parameterless constructor.
        /// What comes back when no row matches depends on ToEntity.
        /// </summary>
        public Entity FindById(int Id)
        {
            if (Id == 0) return null;
            return MyOql.dboSelect.SelectWhere(this, o => o.Id == Id).ToEntity(o => new Entity());
        }
        /// <summary>
        /// Maps a missing row to an empty string. For example, FindNameById(0) gets null from
        /// FindById without touching the database and returns string.Empty. If a row is found whose
        /// Name is null, that null is returned unchanged.
        /// </summary>
        public string FindNameById(int Id)
        {
            var r = FindById(Id);
            if (r == null) return string.Empty;
            return r.Name;
        }

        /// <summary>
        /// An Id of 0 returns 0 with no delete issued. Otherwise the result of Execute is returned
        /// as is. This goes through dboRule, while FindById goes through MyOql.dboSelect.
        /// </summary>
        public int DeleteById(int Id)
        {
            if (Id == 0) return 0;
            return dboRule.Delete(this, o => o.Id == Id).Execute();        
        }

        #endregion

        #region 克隆和实体

        /// <summary>
        /// Running the constructor first creates a full set of fresh columns. Each is then
        /// overwritten with the Clone of this instance's matching column. A column left out of this
        /// list keeps its constructor-made object rather than a copy of this one.
        /// </summary>
        public override object Clone()
        {
            var newEntity = new PositionInfoRule();
            // The config and DataWhere are cloned only when they are not null. A null stays null
            // on the new rule because the constructor does not set them.
            if (_Config_ != null)
                newEntity._Config_ = _Config_.Clone() as RuleRuntimeConfig;
            // _AsName and _ReConfig are assigned directly rather than cloned.
            newEntity._AsName = _AsName;
            newEntity._ReConfig = _ReConfig;
            if (DataWhere!=null)
            {
                newEntity.DataWhere = DataWhere.Clone() as WhereClip;
            }
            // Each Clone result is cast with "as". If a column's Clone returned something other
            // than a SimpleColumn, the property would receive null.
            newEntity.Id = Id.Clone() as SimpleColumn;
            newEntity.Name = Name.Clone() as SimpleColumn;
            newEntity.CityID = CityID.Clone() as SimpleColumn;
            newEntity.SalaryLow = SalaryLow.Clone() as SimpleColumn;
            newEntity.SalaryHigh = SalaryHigh.Clone() as SimpleColumn;
            newEntity.WorkExpLow = WorkExpLow.Clone() as SimpleColumn;
            newEntity.WorkExpHigh = WorkExpHigh.Clone() as SimpleColumn;
            newEntity.WorkExpView = WorkExpView.Clone() as SimpleColumn;
            newEntity.Education = Education.Clone() as SimpleColumn;
            newEntity.JobType = JobType.Clone() as SimpleColumn;
            newEntity.PositionTag = PositionTag.Clone() as SimpleColumn;
            newEntity.Description = Description.Clone() as SimpleColumn;
            newEntity.Status = Status.Clone() as SimpleColumn;
            newEntity.DepartMent = DepartMent.Clone() as SimpleColumn;
            newEntity.JobNature = JobNature.Clone() as SimpleColumn;
            newEntity.Address = Address.Clone() as SimpleColumn;
            newEntity.CreateAt = CreateAt.Clone() as SimpleColumn;
            newEntity.UpdateAt = UpdateAt.Clone() as SimpleColumn;
            newEntity.PublishAt = PublishAt.Clone() as SimpleColumn;
            newEntity.OfflineAt = OfflineAt.Clone() as SimpleColumn;
            newEntity.CreateBy = CreateBy.Clone() as SimpleColumn;
            newEntity.Source = Source.Clone() as SimpleColumn;
            newEntity.Industry = Industry.Clone() as SimpleColumn;
            newEntity.Function = Function.Clone() as SimpleColumn;
            newEntity.PositionAllure = PositionAllure.Clone() as SimpleColumn;
            newEntity.Qualification = Qualification.Clone() as SimpleColumn;
            return newEntity;
        }

        /// <summary>
        /// Every read returns a new, empty Entity. It is excluded from both DataContract and
        /// JavaScriptSerializer output, so it never appears in serialized rules.
        /// </summary>
        [IgnoreDataMember, ScriptIgnore]
        public Entity _ //中文标记
        {
            get
            {
                return new Entity();
            }
        }

        #endregion

      /// <summary>
      /// Row object for this table. Its property names match the column names, so ToEntity can fill
      /// it. The numeric and DateTime properties are non-nullable value types, so a new Entity
      /// holds 0 and DateTime.MinValue until values are assigned.
      /// </summary>
      [Serializable]
      [DataContract]
	  public class Entity
      {
        [DataMember]
        public string Var_ { get; private set; } 

        public Entity() { }

        /// <summary>
        /// Id is the value FindById and DeleteById compare against. 0 is both the default here and
        /// the value those methods treat as "no row".
        /// </summary>
        [DataMember]
		public int Id { get; set; }/*编号 / Id*/

        [DataMember]
		public string Name { get; set; }/*职位名称 / Name*/

        [DataMember]
		public int CityID { get; set; }/*工作地点 / CityID*/

        [DataMember]
		public int SalaryLow { get; set; }/*工资低 / SalaryLow*/

        [DataMember]
		public int SalaryHigh { get; set; }/*工资高 / SalaryHigh*/

        [DataMember]
		public int WorkExpLow { get; set; }/*最低工作年限 / WorkExpLow*/

        [DataMember]
		public int WorkExpHigh { get; set; }/*最高工作年限 / WorkExpHigh*/

        [DataMember]
		public string WorkExpView { get; set; }/*工作年限 / WorkExpView*/

        [DataMember]
		public string Education { get; set; }/*学历 / Education*/

        [DataMember]
		public string JobType { get; set; }/*职位类别 / JobType*/

        [DataMember]
		public string PositionTag { get; set; }/*职位标签 / PositionTag*/

        [DataMember]
		public string Description { get; set; }/*职位描述 / Description*/

        [DataMember]
		public int Status { get; set; }/*状态 / Status*/

        [DataMember]
		public string DepartMent { get; set; }/*部门 / DepartMent*/

        [DataMember]
		public string JobNature { get; set; }/*职位性质 / JobNature*/

        [DataMember]
		public string Address { get; set; }/*工作地址 / Address*/

        [DataMember]
		public DateTime CreateAt { get; set; }/*创建时间 / CreateAt*/

        [DataMember]
		public DateTime UpdateAt { get; set; }/*更新时间 / UpdateAt*/

        [DataMember]
		public DateTime PublishAt { get; set; }/*发布时间 / PublishAt*/

        [DataMember]
		public DateTime OfflineAt { get; set; }/*下线时间 / OfflineAt*/

        [DataMember]
		public int CreateBy { get; set; }/*创建人 / CreateBy*/

        [DataMember]
		public int Source { get; set; }/*来源位置 / Source*/

        [DataMember]
		public int Industry { get; set; }/*所属行业 / Industry*/

        [DataMember]
		public int Function { get; set; }/*所属职能 / Function*/

        [DataMember]
		public string PositionAllure { get; set; }/*职位诱惑 / PositionAllure*/

        [DataMember]
		public string Qualification { get; set; }/*任职资格 / Qualification*/

        /// <summary>
        /// Formatted text for CreateAt, built through MyCmn.MyDate on every read. It is excluded
        /// from serialization, so it is computed rather than stored. The three properties below do
        /// the same for UpdateAt, PublishAt and OfflineAt.
        /// </summary>
        [IgnoreDataMember, ScriptIgnore]
        public string CreateAt_Res { get { return new MyCmn.MyDate(CreateAt).ToString(); } }
        [IgnoreDataMember, ScriptIgnore]
        public string UpdateAt_Res { get { return new MyCmn.MyDate(UpdateAt).ToString(); } }
        [IgnoreDataMember, ScriptIgnore]
        public string PublishAt_Res { get { return new MyCmn.MyDate(PublishAt).ToString(); } }
        [IgnoreDataMember, ScriptIgnore]
        public string OfflineAt_Res { get { return new MyCmn.MyDate(OfflineAt).ToString(); } }

        #region 克隆
        /// <summary>
        /// Hands the whole entity to MyCmn.ValueProc.CloneEntity and returns its result as object.
        /// Entity does not declare ICloneable, so callers reach this method by name and must cast
        /// the result.
        /// </summary>
        public object Clone()
        {
            return MyCmn.ValueProc.CloneEntity(this);
        }
        #endregion

       }
	}
}
