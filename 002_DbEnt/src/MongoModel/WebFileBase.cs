using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.IO;

namespace DbEnt.MongoModel
{
    public abstract class WebFileBase
    {
        string _Name;

        public string Name
        {
            get { return _Name; }
            internal set { _Name = value; }
        }

        WebDirectory _Parent;
        [BsonIgnore]
        public WebDirectory Parent
        {
            get { return _Parent; }
            protected set { _Parent = value; }
        }
        DateTime _ModifyAt;

        public DateTime ModifyAt
        {
            get { return _ModifyAt; }
            protected set { _ModifyAt = value; }
        }

        string _path = string.Empty;
        public string GetPath(WebFileBase webFileBase)
        {
            if (webFileBase.Parent != null)
            {
                _path += webFileBase.Parent.Name + Path.DirectorySeparatorChar;
                GetPath(webFileBase.Parent);
            }
            return _path;
        }
    }
}
