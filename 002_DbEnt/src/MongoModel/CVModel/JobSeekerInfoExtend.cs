/*
 * Extends JobSeekerInfo with values computed on read, Age and Workyear, which are marked
 * BsonIgnore and so never stored, plus an ordinary mapped QueryTime. Stored fields with no
 * matching member are skipped on load.
 */
using CVJianLi.Utils;
using MongoDB.Bson.Serialization.Attributes;
using System;
using MimeVio.Model;

namespace DbEnt.MongoModel.CVModel
{
    [BsonIgnoreExtraElements]
    [Serializable]
    public class JobSeekerInfoExtend : JobSeekerInfo
    {
        [BsonIgnore]
        [NoIDX]
        public int? Age
        {
            get
            {
                // Plain calendar-year difference from the local clock, ignoring the birthday; a
                // null BirthYear gives null.
                if (this.BirthYear != null)
                {
                    int nowYear = DateTime.Now.Year;
                    return nowYear - this.BirthYear;
                }
                return null;
            }
        }
        private DateTime _QueryTime;

        public DateTime QueryTime
        {
            get { return _QueryTime; }
            set { _QueryTime = value; }
        }
        [NoIDX]
        [BsonIgnore]
        public string Workyear
        {
            get
            {
                // The value is followed by the character 年; a null WorkPeriod gives null.
                if (WorkPeriod.HasValue)
                    return string.Format("{0}年", WorkPeriod);
                else { return null; }
            }
        }
    }
}
