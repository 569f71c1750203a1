using System;

namespace MimeVio.Model
{
    /// <remarks />
    [Serializable]
    public class OtherExperienceInfo
    {
        /// <remarks />
        public OtherExperienceInfo()
        {
            Id = Guid.NewGuid().ToString();
        }

        /// <summary>
        ///     其他经历信息主键，字符串
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        ///     求职者ID，字符串
        /// </summary>
        public string JobseekerId { get; set; }

        /// <summary>
        ///     其他经历标题，字符串
        /// </summary>
        public string OtherTitle { get; set; }

        /// <summary>
        ///     其他经历描述，字符串
        /// </summary>
        public string OtherDescription { get; set; }
    }
}
