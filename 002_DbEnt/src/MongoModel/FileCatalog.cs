/*
 * Holds one catalog entry that is either a file or a folder. The kind is not stored as its own
 * value but derived from FileID; the other members are plain values.
 */
using MongoDB.Bson;
using System;

namespace DbEnt.MongoModel
{
    public class FileCatalog
    {

        int _Id;

        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public CatalogType CatalogType
        {
            get
            {
                // Any FileID above zero means a file. Zero or negative means a folder, and that
                // includes the default 0 of a new entry whose FileID was never set.
                return (FileID > 0 ? CatalogType.File : CatalogType.Folder);
            }
        }



        int _FileID;

        public int FileID
        {
            get { return _FileID; }
            set { _FileID = value; }
        }
        string _Size;

        public string Size
        {
            get { return _Size; }
            set { _Size = value; }
        }
        DateTime _CreateAt;

        public DateTime CreateAt
        {
            get { return _CreateAt; }
            set { _CreateAt = value; }
        }
        int _CreateBy;

        public int CreateBy
        {
            get { return _CreateBy; }
            set { _CreateBy = value; }
        }

    }
}
