using System;

namespace MimeVio.Model
{
    /// <remarks />
    public partial class TrainingInfo
    {
        /// <summary>
        ///     培训名称，字符串
        /// </summary>
        public string TrainingName { get; set; }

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
