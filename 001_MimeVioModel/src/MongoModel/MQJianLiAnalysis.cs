namespace MimeVio.Model.MongoModel
{
    public class MQJianLiAnalysis
    {
        /// <summary>
        /// 简历附件ID
        /// </summary>
        public int FileID { get; set; }

        /// <summary>
        /// 简历的用户ID
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// 简历路径（此路径可能可以访问到也可能访问不到，因为不同的云,不要使用此简历链接）
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 文件的校验码
        /// </summary>
        public string CheckCode { get; set; }

        /// <summary>
        /// DSF系统路径
        /// </summary>
        public string DFSPath { get; set; }

        /// <summary>
        /// 简历是否为压缩格式
        /// </summary>
        public bool IsCompressFile { get; set; }
    }
}
