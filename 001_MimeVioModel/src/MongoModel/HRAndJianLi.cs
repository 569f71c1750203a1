using System.Collections.Generic;
using MongoDB.Bson;

namespace MimeVio.Model.MongoModel
{
    public class HRAndJianLi
    {
        /// <summary>
        /// 主键
        /// </summary>
        public ObjectId  Id { get; set; }

        /// <summary>
        /// HR的ID
        /// </summary>
        public int  HRId { get; set; }

        /// <summary>
        /// 该HR的简历ID集合
        /// </summary>
        public List<string> JianLiIds { get; set; }
    }
}
