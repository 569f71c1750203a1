using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;

namespace DbEnt.MongoModel
{
    /// <summary>
    /// Web文件存储中的文件
    /// </summary>
    public class WebFile : WebFileBase
    {
        ObjectId _Id;

        [BsonId]
        public ObjectId Id
        {
            get { return _Id; }
            private set { _Id = value; }
        }
        string _Size;

        public string Size
        {
            get { return _Size; }
            private set { _Size = value; }
        }

        /// <summary>
        /// The driver's creator. The Parent is not stored, so the other constructor's parameter for
        /// it is named apart from it: the driver maps a constructor whose parameters name members.
        /// </summary>
        [BsonConstructor]
        private WebFile() { }

        public WebFile(ObjectId id, string name, WebDirectory parentDirectory, string size)
        {
            this.Id = id;
            this.Name = name;
            this.Parent = parentDirectory;
            this.ModifyAt = DateTime.Now;
            this.Size = size;
        }
    }
}
