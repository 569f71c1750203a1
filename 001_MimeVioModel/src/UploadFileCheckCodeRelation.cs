using System.Collections.Generic;

namespace MimeVio.Model
{
    public class UploadFileCheckCodeRelation
    {
        /// <summary>
        /// 主键
        /// </summary>
        public MongoDB.Bson.ObjectId Id { get; set; }

        /// <summary>
        /// 上传文件检查号Key
        /// </summary>
        public string UploadFileCheckCode { get; set; }

        /// <summary>
        /// 该检查号上传的简历ID集合
        /// </summary>
        public List<string> JianliIds { get; set; }
    }
}
