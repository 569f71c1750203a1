/*
 * Models one job seeker's résumé: scalar profile fields, lists of sub-records such as jobs,
 * schooling and certificates, and the plain résumé text. The constructor assigns a fresh GUID
 * string as Id and stamps CreateTime with local time. GetIDXString turns the object into a text
 * record of #DRE lines for an IDOL index. It writes a header, then the per-field lines produced by
 * StringHelper, then the résumé text as content, and caches the result in a private StringBuilder
 * so only the first call builds it.
 */
using System.Collections.Generic;
using MongoDB.Bson;
using System;
using System.Text;
using CVJianLi.Utils;
using MongoDB.Bson.Serialization.Attributes;

namespace MimeVio.Model
{
    /// <summary>
    ///应聘者
    /// </summary>
    [Serializable]
    [BsonIgnoreExtraElements]
    public class JobSeekerInfo
    {
        /// <summary>
        /// Per-instance cache for GetIDXString; it starts empty and, once filled by the first call,
        /// is returned unchanged, so property edits made after that call never reach the output.
        /// </summary>
        StringBuilder strB = new StringBuilder();

        public JobSeekerInfo()
        {
            // A new GUID string per instance, unique unless a caller or deserializer overwrites
            // it; GetIDXString also writes it as the #DREREFERENCE value.
            Id = Guid.NewGuid().ToString();
            CreateTime = DateTime.Now;
        }

        /// <summary>
        /// 主键
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 魔方个性化标示符
        /// </summary>
        public int[] HRIds { get; set; }
        public string SeekerId { get; set; }

        //下面3个属性必然有一个有值，其他都可为空
        public string JobWantedPosition { get; set; }//期望职位
        public string JobWantedCompany { get; set; }
        public string JobWantedCity { get; set; }

        public string Name { get; set; }
        public string Phone { get; set; }

        public string Gender { get; set; }
        //省市

        public string NativePlace { get; set; }

        public string GraduateInstitutions { get; set; }
        public string Speciality { get; set; }

        public string BirthYMD { get; set; }
        /// <summary>
        /// Nullable so an unknown year or month stays null instead of 0, kept alongside the
        /// free-text BirthYMD.
        /// </summary>
        public int? BirthYear { get; set; }
        public int? BirthMonth { get; set; }

        public string National { get; set; }
        public string SeekerHeight { get; set; }


        /// <summary>
        /// Nullable for the same reason: null means the work period is unknown, distinct from zero.
        /// </summary>
        public int? WorkPeriod { get; set; }

        public string BeginWorkTime { get; set; }

        public string Education { get; set; }

        public string MaritalStatus { get; set; }

        public string NowCity { get; set; }


        public string HuKou { get; set; }
        /// <summary>
        /// 政治面貌
        /// </summary>
        public string PoliticsStauts { get; set; }
        /// <summary>
        /// 证件类型
        /// </summary>
        public string IdentityName { get; set; }
        /// <summary>
        /// 证件号
        /// </summary>
        public string IdentityCode { get; set; }

        public string Email { get; set; }
        public string Address { get; set; }
        public string ZipCode { get; set; }



        public string HopeCity { get; set; }
        public string HopeMoney { get; set; }
        public string JobStatus { get; set; }
        public string HopeJobAttr { get; set; }


        public string HopeCareer { get; set; }

        public string HopeIndustry { get; set; }

        public string SeekerStartFrom { get; set; }

        /// <summary>
        /// 自评
        /// </summary>
        public string SelfJudge { get; set; }

        /// <summary>
        /// 原始
        /// </summary>
        public string JianLiAvator { get; set; }

        /// <summary>
        /// 查询码
        /// </summary>
        [NoIDXAttribute]
        public string CheckCode { get; set; }

        /// <summary>
        /// 简历ID，以本系统简历格式的为当前会员库中的ID，其他则为第三方的ID
        /// </summary>
        public string JianliId { get; set; }

        /// <summary>
        /// 简历来源
        /// </summary>
        public string JianLiSource { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [NoIDXAttribute]
        public DateTime CreateTime { get; set; }



        /// <summary>
        /// 工作经历
        /// </summary>
        public List<JobExperience> JobExperiences { get; set; }

        /// <summary>
        /// 教育经历
        /// </summary>
        public List<EducationInfo> Educations { get; set; }

        /// <summary>
        /// 专业技能
        /// </summary>
        public List<ProfessionalSkill> ProfessionalSkills { get; set; }

        /// <summary>
        /// 项目经历
        /// </summary>
        public List<ProjectExperience> ProjectExperiences { get; set; }

        /// <summary>
        /// 培训经历
        /// </summary>
        public List<TrainingInfo> TrainingInfos { get; set; }

        /// <summary>
        /// 语言能力
        /// </summary>
        public List<LanguageInfo> LanguageInfos { get; set; }

        /// <summary>
        /// 证书
        /// </summary>
        public List<CertificateInfo> CertificateInfos { get; set; }

        /// <summary>
        /// 实践经历
        /// </summary>
        public List<SchoolPracticeInfo> SchoolPracticeInfos { get; set; }

        /// <summary>
        /// 在校学习经历
        /// </summary>
        public List<SchoolStudyInfo> SchoolStudyInfos { get; set; }

        /// <summary>
        /// 技能奖项
        /// </summary>
        public List<OtherExperienceInfo> OtherExperienceInfos { get; set; }

        /// <summary>
        /// 简历的纯语言内容
        /// </summary>
        [NoIDXAttribute]
        public string JianLiContentTXT { get; set; }

        /// <summary>
        /// 得到IDOL相应的XML
        /// </summary>
        /// <returns></returns>
        public string GetIDXString()
        {
            // Any earlier call leaves at least the leading newline in strB, so a non-zero length
            // means the record is already built and is returned as is.
            if (strB.Length > 0)
            {
                return strB.ToString();
            }

            // The header lines come first and fix the document's identity: reference Id, title
            // Name (a null Name formats as empty text), target database, store-content flag and a
            // Chinese UTF-8 language field.
            strB.AppendLine(); 
            strB.AppendFormat("#DREREFERENCE {0}", Id);
            strB.AppendLine();
            strB.AppendFormat("#DRETITLE {0}", Name);
            strB.AppendLine();
            strB.AppendFormat("#DREDBNAME {0}", IDOLHelper.IDOLDBNAME);
            strB.AppendLine();
            strB.Append("#DRESTORECONTENT yes");
            strB.AppendLine(); 
            strB.Append("#DREFIELD DRELANGUAGETYPE=\"chineseUTF8\"");
            strB.AppendLine();


            // Appends the field lines StringHelper builds from this object, between the header and
            // the content block.
            strB.Append(StringHelper.GetIDXString<JobSeekerInfo>(this));
           
            strB.AppendLine(); 
           
            // Everything after #DRECONTENT up to #DREENDDOC is the document body, here the trimmed
            // plain résumé text.
            strB.Append("#DRECONTENT");
            strB.AppendLine();
            // JianLiContentTXT must be set before calling; a null value makes Trim throw
            // NullReferenceException.
            strB.Append(this.JianLiContentTXT.Trim());
            strB.AppendLine() ;
            strB.Append("#DREENDDOC");
            strB.AppendLine();
            // Closes the data reference; no newline follows this last line.
            strB.Append("#DREENDDATAREFERENCE");

            return strB.ToString();
        }
    }
}
