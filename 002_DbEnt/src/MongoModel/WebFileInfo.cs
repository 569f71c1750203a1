/*
 * Records a stored file's name, hash code, size and server path, all set through the constructor
 * and read-only afterwards. Id is the document's _id. The constructor leaves it unset for the
 * driver to fill.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;

namespace DbEnt.MongoModel
{
    public class WebFileInfo
    {
        public WebFileInfo(string name, string hashcode, string size, string path)
        {
            this.Name = name;
            this.HashCode = hashcode;
            this.Size = size;
            this.Path = path;
        }

        [BsonId]
        public ObjectId Id
        {
            get;
            private set;
        }

        /// <summary>
        /// 文件的哈希码
        /// </summary>
        public string HashCode
        {
            get;
            private set;
        }
        /// <summary>
        /// 文件的名字
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// 文件的大小
        /// </summary>
        public string Size
        {
            get;
            private set;
        }

        /// <summary>
        /// 文件在服务器上的保存路径
        /// </summary>
        public string Path
        {
            get;
            private set;
        }
    }
}
