using System;

namespace MimeVio.Model
{
    /// <remarks />
    [Serializable]
    public class SchoolPracticeInfo
    {
        /// <remarks />
        public SchoolPracticeInfo()
        {
            Id = Guid.NewGuid().ToString();
        }

        /// <summary>
        ///     校园实习经历信息主键，字符串
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        ///     求职者ID，字符串
        /// </summary>
        public string JobseekerId { get; set; }

        /// <summary>
        ///     实习起始时间，字符串
        /// </summary>
        public string SchoolStartYM { get; set; }

        /// <summary>
        ///     实习结束时间，字符串
        /// </summary>
        public string SchoolEndYM { get; set; }

        /// <summary>
        ///     实习名称，字符串
        /// </summary>
        public string PracticeName { get; set; }

        /// <summary>
        ///     实习描述，字符串
        /// </summary>
        public string PracticeDescription { get; set; }
    }
}
