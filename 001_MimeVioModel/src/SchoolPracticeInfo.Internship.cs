using System;

namespace MimeVio.Model
{
    /// <remarks />
    public partial class SchoolPracticeInfo
    {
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
