/*
 * Marks the top of one user's folder tree. It carries the owner's UserID and has no Parent, so
 * GetPath stops here. Unknown stored fields are skipped on load.
 */
using MongoDB.Bson.Serialization.Attributes;


namespace DbEnt.MongoModel
{
    /// <summary>
    /// Web存储跟目录
    /// </summary>
    [BsonIgnoreExtraElements]
    public class  WebRootDirectory : WebDirectory
    {
        int _UserID;

        public int UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        public WebRootDirectory(int userId)
        {
            this.UserID = userId;
            this.Parent = null;
        }
    }
}
