using System;

namespace MimeVio.Model
{
    /// <remarks />
    [Serializable]
    public class TrainingInfo
    {
        /// <remarks />
        public TrainingInfo()
        {
            Id = Guid.NewGuid().ToString();
        }

        /// <summary>
        ///     培训经历信息主键，字符串
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        ///     求职者ID，字符串
        /// </summary>
        public string JobseekerId { get; set; }

        /// <summary>
        ///     培训起始时间，字符串
        /// </summary>
        public string TrainingStartYM { get; set; }

        /// <summary>
        ///     培训结束时间，字符串
        /// </summary>
        public string TrainingEndYM { get; set; }

        /// <summary>
        ///     培训名称，字符串
        /// </summary>
        public string TrainingName { get; set; }

        /// <summary>
        ///     培训机构，字符串
        /// </summary>
        public string TrainingCompany { get; set; }

        /// <summary>
        ///     培训地区，字符串
        /// </summary>
        public string TrainingCity { get; set; }

        /// <summary>
        ///     发证机构，字符串
        /// </summary>
        public string TrainingCertifier { get; set; }

        /// <summary>
        ///     培训描述，字符串
        /// </summary>
        public string TrainingDescription { get; set; }
    }
}
