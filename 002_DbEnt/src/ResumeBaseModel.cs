using System;
using System.Collections.Generic;

namespace DbEnt
{
    /// <summary>
    /// 简历基础类
    /// </summary>
    public class ResumeBaseModel
    {
        public ResumeBaseModel()
        {
            Education = new List<EducationModel>();
            Experience =  new List<ExperienceModel>();
            AdditionalInfo = new List<AdditionalInfoModel>();
            Certificate =  new List<CertificateModel>();
            Language = new List<LanguageModel>();
            Project = new List<ProjectModel>();
            Train = new List<TrainModel>();
            ProfessionalSkill = new List<ProfessionalSkillModel>();
            Practice = new List<PracticeModel>();

            PersonInfo = new PersonInfoModel();
            Intention = new IntentionModel();
            CreateAt = DateTime.Now;
            UpdateAt = DateTime.Now;
        }

        public int Length{get{ return TxtContent == null ? 0 : TxtContent.Length; }}
        #region 字段
        /// <summary>
        /// 简历名称
        /// </summary>
        public string ResumeName { get; set; }
        /// <summary>
        /// 平台简历ID
        /// </summary>
        public string SourceID { get; set; }
        /// <summary>
        /// 简历来源
        /// </summary>
        public ResumeSourceEnum Source { get; set; }
        /// <summary>
        /// 验证码(同一求职者 多投递简历有时候无法唯一识别)
        /// </summary>
        public string CheckCode { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateAt { get; set; }
        /// <summary>
        /// 创建者
        /// </summary>
        public int CreateBy { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateAt { get; set; }
        /// <summary>
        /// 简历文本内容
        /// </summary>
        public string TxtContent { get; set; }
        /// <summary>
        /// 额外信息(第一次记录时的简历)
        /// </summary>
        public string ExtraInfo { get; set; }
        /// <summary>
        /// 简历拥有者
        /// </summary>
        public List<int> Owners { get; set; }
        /// <summary>
        /// 个人信息
        /// </summary>
        public PersonInfoModel PersonInfo { get; set; }
        /// <summary>
        /// 求职意向
        /// </summary>
        public IntentionModel Intention { get; set; }
        /// <summary>
        /// 教育信息
        /// </summary>
        public List<EducationModel> Education { get; set; }
        /// <summary>
        /// 工作经历
        /// </summary>
        public List<ExperienceModel> Experience { get; set; }
        /// <summary>
        /// 项目经历
        /// </summary>
        public List<ProjectModel> Project { get; set; }

        /// <summary>
        /// 培训经历
        /// </summary>
        public List<TrainModel> Train { get; set; }
        /// <summary>
        /// 语言能力
        /// </summary>
        public List<LanguageModel> Language { get; set; }
        /// <summary>
        /// 证书资质
        /// </summary>
        public List<CertificateModel> Certificate { get; set; }
        /// <summary>
        /// 专业技能
        /// </summary>
        public List<ProfessionalSkillModel> ProfessionalSkill { get; set; }

        /// <summary>
        /// 其他会学 自我评价
        /// </summary>
        public List<AdditionalInfoModel> AdditionalInfo { get; set; }

        /// <summary>
        /// 社会实践经历
        /// </summary>
        public List<PracticeModel> Practice { get; set; }

        #endregion

        /// <summary>
        /// 基本信息
        /// </summary>
        public class PersonInfoModel
        {
            /// <summary>
            /// 姓名
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// 性别
            /// </summary>
            public SexEnum Sex { get; set; }
            /// <summary>
            /// 头像
            /// </summary>
            public string LogoUrl { get; set; }
            /// <summary>
            /// 生日
            /// </summary>
            public DateTime BirthDay { get; set; }
            /// <summary>
            /// 手机
            /// </summary>
            public string Mobile { get; set; }
            /// <summary>
            /// 邮箱
            /// </summary>
            public string Email { get; set; }
            /// <summary>
            /// 开始工作日期
            /// </summary>
            public DateTime StartWorkAt { get; set; }
            /// <summary>
            /// 求职者目前所在城市ID
            /// </summary>
            public int LiveCityID { get; set; }
            /// <summary>
            /// 所在城市名称
            /// </summary>
            public string LiveCityName { get; set; }
            /// <summary>
            /// 求职状态
            /// </summary>
            public JobWantedStatusEnum JobWantedStatus { get; set; }
            /// <summary>
            /// 籍贯(暂时只支持部分平台 boss直聘)
            /// </summary>
            public int NativePlace { get; set; }
            /// <summary>
            /// 籍贯的原始值(系统暂不支持 先原值返回)
            /// </summary>
            public string SourceNativePlace { get; set; }
            /// <summary>
            /// 当前月薪(boss直聘会返回数值和单位)
            /// </summary>
            public string MonthlySalary { get; set; }
            /// <summary>
            /// 当前年薪(split)
            /// </summary>
            public string YearSalary { get; set; }
            /// <summary>
            /// 国籍
            /// </summary>
            public NationalEnum National { get; set; }
            /// <summary>
            /// 民族
            /// </summary>
            public string Ethnic { get; set; }
            /// <summary>
            /// 证件名称
            /// </summary>
            public string IdentityName { get; set; }
            /// <summary>
            /// 证件号码
            /// </summary>
            public string IdentityCode { get; set; }
            /// <summary>
            /// 身高(Cm)
            /// </summary>
            public int Height { get; set; }
            /// <summary>
            /// 婚姻状态
            /// </summary>
            public MaritalStatusEnum MaritalStatus { get; set; }
            /// <summary>
            /// 政治面貌
            /// </summary>
            public PoliticalStatusEnum PoliticalStatus { get; set; }
            /// <summary>
            /// 微信
            /// </summary>
            public string WxNumber { get; set; }
            /// <summary>
            /// QQ
            /// </summary>
            public string QqNumber { get; set; }
            /// <summary>
            /// 现居住址
            /// </summary>
            public string LiveAddress { get; set; }
            /// <summary>
            /// 个人主页
            /// </summary>
            public string HomePage { get; set; }
            /// <summary>
            /// 邮编
            /// </summary>
            public string ZipCode { get; set; }
            /// <summary>
            /// 文化程度
            /// </summary>
            public EducationEnum Education { get; set; }
        }

        /// <summary>
        /// 教育信息
        /// </summary>
        public class EducationModel:BaseDbGuidObj
        {
            /// <summary>
            /// 开始时间
            /// </summary>
            public DateTime StartAt { get; set; }
            /// <summary>
            /// 结束时间
            /// </summary>
            public DateTime EndAt { get; set; }
            /// <summary>
            /// 学校
            /// </summary>
            public string School { get; set; }
            /// <summary>
            /// 专业
            /// </summary>
            public string Major { get; set; }
            /// <summary>
            /// 学历
            /// </summary>
            public EducationEnum Education { get; set; }
            /// <summary>
            /// 备注
            /// </summary>
            public string Remark { get; set; }
            /// <summary>
            /// 是否国外
            /// </summary>
            public bool IsForeign { get; set; }
        }

        /// <summary>
        /// 工作经历
        /// </summary>
        public class ExperienceModel:BaseDbGuidObj
        {
            /// <summary>
            /// 开始时间
            /// </summary>
            public DateTime StartAt { get; set; }
            /// <summary>
            /// 结束时间
            /// </summary>
            public DateTime EndAt { get; set; }
            /// <summary>
            /// 公司名称
            /// </summary>
            public string Corporation { get; set; }
            /// <summary>
            /// 行业
            /// </summary>
            public string IndustryID { get; set; }
            /// <summary>
            /// 部分平台只返回了行业名称(一般来说平台不会\maybe)
            /// </summary>
            public string IndustryName { get; set; }
            /// <summary>
            /// 公司规模
            /// </summary>
            public CorpSizeEnum Size { get; set; }
            /// <summary>
            /// 公司性质
            /// </summary>
            public CorpNatureEnum Nature { get; set; }
            /// <summary>
            /// 职位id
            /// </summary>
            public string PositionID { get; set; }
            /// <summary>
            /// 部分平台只返回了职位名称(一般来说平台不会)
            /// </summary>
            public string PositionName { get; set; }
            /// <summary>
            /// 备注
            /// </summary>
            public string Remark { get; set; }
            /// <summary>
            /// 工作时间类型
            /// </summary>
            public WorkTimeTypeEnum WorkTimeType { get; set; }
            /// <summary>
            /// 部门
            /// </summary>
            public string Department { get; set; }
            /// <summary>
            /// 薪资区间(零表示为面议)
            /// </summary>
            public int MinSalary { get; set; }
            /// <summary>
            /// 薪资区间(零表示为面议)
            /// </summary>
            public int MaxSalary { get; set; }
        }

        /// <summary>
        /// 求职意向
        /// </summary>
        public class IntentionModel
        {
            /// <summary>
            /// 关键词
            /// </summary>
            public string Keyword { get; set; }
            /// <summary>
            /// 自我评价
            /// </summary>
            public string SelfEvaluation { get; set; }
            /// <summary>
            /// 期望工作城市ID
            /// </summary>
            public int ExpectWorkCityID { get; set; }
            /// <summary>
            /// 期望城市名称
            /// </summary>
            public string ExpectWorkCityName { get; set; }
            /// <summary>
            /// 期望行业ID
            /// </summary>
            public string IndustryID { get; set; }
            /// <summary>
            /// 部分平台有名称
            /// </summary>
            public string IndustryName { get; set; }
            /// <summary>
            /// 期望职位ID
            /// </summary>
            public string PositionID { get; set; }
            /// <summary>
            /// 部分平台有名称
            /// </summary>
            public string PositionName { get; set; }
            /// <summary>
            /// 公司性质
            /// </summary>
            public CorpNatureEnum Nature { get; set; }
            /// <summary>
            /// 期望薪资
            /// </summary>
            public int ExpectSalary { get; set; }
            /// <summary>
            /// 到岗时间
            /// </summary>
            public DateTime ArriveAt { get; set; }
            /// <summary>
            /// 工作时间类型
            /// </summary>
            public WorkTimeTypeEnum WorkTimeType { get; set; }
        }

        /// <summary>
        /// 培训信息
        /// </summary>
        public class TrainModel : BaseDbGuidObj
        {
            /// <summary>
            /// 开始时间
            /// </summary>
            public DateTime StartAt { get; set; }
            /// <summary>
            /// 结束时间
            /// </summary>
            public DateTime EndAt { get; set; }
            /// <summary>
            /// 培训机构
            /// </summary>
            public string TrainingInstitution { get; set; }
            /// <summary>
            /// 培训地点
            /// </summary>
            public string TrainingPlace { get; set; }
            /// <summary>
            /// 名称
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// 证书
            /// </summary>
            public string Certificate { get; set; }
            /// <summary>
            /// 备注
            /// </summary>
            public string Remark { get; set; }
        }

        /// <summary>
        /// 语言能力
        /// </summary>
        public class LanguageModel : BaseDbGuidObj
        {
            /// <summary>
            /// 语言种类
            /// </summary>
            public LanguageTypeEnum LanguageType { get; set; }
            /// <summary>
            /// 程度
            /// </summary>
            public MasterDegreeEnum Degree { get; set; }
            /// <summary>
            /// 读写
            /// </summary>
            public MasterDegreeEnum ReadWriteLevel { get; set; }
            /// <summary>
            /// 听说
            /// </summary>
            public MasterDegreeEnum ListenSpeekLevel { get; set; }
        }

        /// <summary>
        /// 额外信息 比如自我评价
        /// </summary>
        public class AdditionalInfoModel : BaseDbGuidObj
        {
            /// <summary>
            /// 主题
            /// </summary>
            public string Subject { get; set; }
            /// <summary>
            /// 内容
            /// </summary>
            public string Content { get; set; }
        }

        /// <summary>
        /// 证书资质
        /// </summary>
        public class CertificateModel : BaseDbGuidObj
        {
            /// <summary>
            /// 名称
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// 获取时间
            /// </summary>
            public DateTime GetAt { get; set; }
            /// <summary>
            /// 分数(含义根据名称定)
            /// </summary>
            public int Score { get; set; }
            /// <summary>
            /// 备注 比如等级
            /// </summary>
            public string Remark { get; set; }

        }

        /// <summary>
        /// 项目经历
        /// </summary>
        public class ProjectModel : BaseDbGuidObj
        {
            /// <summary>
            /// 开始时间
            /// </summary>
            public DateTime StartAt { get; set; }
            /// <summary>
            /// 结束时间
            /// </summary>
            public DateTime EndAt { get; set; }
            /// <summary>
            /// 项目名称
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// 开发环境
            /// </summary>
            public string Development { get; set; }
            /// <summary>
            /// 项目描述
            /// </summary>
            public string Remark { get; set; }
            /// <summary>
            /// 我的职责
            /// </summary>
            public string MyDuty { get; set; }
        }

        /// <summary>
        /// 专业技能
        /// </summary>
        public class ProfessionalSkillModel : BaseDbGuidObj
        {
            /// <summary>
            /// 技能名称
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// 应用分类
            /// </summary>
            public SkillTypeEnum Type { get; set; }
            /// <summary>
            /// 使用时长 -1:平台未描述 0:1年以下
            /// </summary>
            public int UseTime { get; set; }
            /// <summary>
            /// 程度
            /// </summary>
            public MasterDegreeEnum Degree { get; set; }

        }

        /// <summary>
        /// 社会实践
        /// </summary>
        public class PracticeModel : BaseDbGuidObj
        {
            /// <summary>
            /// 关键词
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// 内容
            /// </summary>
            public string Remark { get; set; }
            /// <summary>
            /// 开始时间
            /// </summary>
            public DateTime StartAt { get; set; }
            /// <summary>
            /// 结束时间
            /// </summary>
            public DateTime EndAt { get; set; }
        }
    }
}
