using System;

namespace MimeVio.Model
{
    /// <remarks />
    [Serializable]
    public class ProjectExperience
    {
        /// <remarks />
        public ProjectExperience()
        {
            Id = Guid.NewGuid().ToString();
        }

        /// <summary>
        ///     项目经验信息主键，字符串
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        ///     求职者ID，字符串
        /// </summary>
        public string JobseekerId { get; set; }

        /// <summary>
        ///     项目起始时间，字符串
        /// </summary>
        public string ProjectStartYM { get; set; }

        /// <summary>
        ///     项目结束时间，字符串
        /// </summary>
        public string ProjectEndYM { get; set; }

        /// <summary>
        ///     项目名称，字符串
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        ///     项目描述，字符串
        /// </summary>
        public string ProjectDescription { get; set; }

        /// <summary>
        ///     责任描述，字符串
        /// </summary>
        public string DutyDescription { get; set; }
    }
}
