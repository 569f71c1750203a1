/*
 * Holds what directories and files share: a name set only inside this assembly, a Parent link that
 * is not stored, and a modification time. GetPath walks the Parent chain up to the root.
 */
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

        /// <summary>
        /// The names of the folders above webFileBase, from the root down, each followed by a separator.
        /// </summary>
        public string GetPath(WebFileBase webFileBase)
        {
            // Stops at a node with no Parent. For example, a file in folder docs under root r
            // gives r, separator, docs, separator. Parent is not stored, so after a load the
            // result is empty until parents are linked again.
            if (webFileBase.Parent == null)
                return string.Empty;
            return GetPath(webFileBase.Parent) + webFileBase.Parent.Name + Path.DirectorySeparatorChar;
        }
    }
}
