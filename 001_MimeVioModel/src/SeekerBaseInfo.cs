using MongoDB.Bson;
using System.Collections.Generic;

namespace MimeVio.Model
{
    /// <summary>
    /// 求职者基本信息
    /// </summary>
    public class SeekerBaseInfo
    {
        /// <summary>
        /// _id
        /// </summary>
        public ObjectId Id { get; set; }

        /// <summary>
        /// 求职者ID
        /// </summary>
        public string SeekderId { get; set; }

        /// <summary>
        /// 求职者姓名
        /// </summary>
        public string SeekerName { get; set; }

        /// <summary>
        /// 求职者手机号
        /// </summary>
        public string SeekerPhone { get; set; }

        /// <summary>
        /// 求职者邮箱
        /// </summary>
        public string SeekerEmail { get; set; }

        /// <summary>
        /// 求职者身份
        /// </summary>
        public string Identity { get; set; }

        /// <summary>
        /// 简历来源
        /// </summary>
        public string JianLiSource { get; set; }

        /// <summary>
        /// 求职者所拥有的简历ids
        /// </summary>
        public List<string> JianLiIds { get; set; }

    }
}
