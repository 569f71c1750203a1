using System;

namespace MimeVio.Model
{
    /// <remarks />
    public partial class ProjectExperience
    {
        /// <summary>
        ///     责任描述，字符串
        /// </summary>
        public string DutyDescription { get; set; }
    }
}
