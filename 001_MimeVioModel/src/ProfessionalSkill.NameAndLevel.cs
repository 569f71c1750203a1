using System;

namespace MimeVio.Model
{
    /// <remarks />
    public partial class ProfessionalSkill
    {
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
