using System;

namespace MimeVio.Model
{
    /// <remarks />
    [Serializable]
    public class ProfessionalSkill
    {
        /// <remarks />
        public ProfessionalSkill()
        {
            Id = Guid.NewGuid().ToString();
        }

        /// <summary>
        ///     专业技能信息主键，字符串
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        ///     求职者ID，字符串
        /// </summary>
        public string JobseekerId { get; set; }

        /// <summary>
        ///     技能名称，字符串
        /// </summary>
        public string SkillName { get; set; }

        /// <summary>
        ///     技能等级，字符串
        /// </summary>
        public string SkillLevel { get; set; }

        /// <summary>
        ///     技能熟练时间，字符串
        /// </summary>
        public string SkillTime { get; set; }
    }
}
