using System;

namespace MimeVio.Model
{
    /// <remarks />
    public partial class SchoolStudyInfo
    {
        /// <summary>
        ///     在校期间获得的其他荣誉，学习名称，字符串
        /// </summary>
        public string StudyTitle { get; set; }

        /// <summary>
        ///     获奖描述，字符串
        /// </summary>
        public string WinDescription { get; set; }

        /// <summary>
        ///     学习经历描述，字符串
        /// </summary>
        public string ActivityDescription { get; set; }

        /// <summary>
        ///     获奖时间，YYYY-MM，字符串
        /// </summary>
        public string StudyWinYM { get; set; }
    }
}
