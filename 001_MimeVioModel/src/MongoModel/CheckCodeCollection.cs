/*
 * MongoDB document tying a check code to a stored file, its compression flag, one user code and a
 * list of uploader IDs.
 */
using System.Collections.Generic;

using MongoDB.Bson;
using System.Xml.Serialization;

namespace MimeVio.Model.MongoModel
{
   public class CheckCodeCollection
    {
        public ObjectId id { get; set; }

        public string CheckCode { get; set; }

        public int UserCode { get; set; }

        public string FilePath { get; set; }

        public bool  IsCompressFile { get; set; }

        public List<int> UploadUserIds { get; set; }

    }
}
