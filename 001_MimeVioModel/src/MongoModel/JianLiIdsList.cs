/*
 * Pairs a seeker ID with its list of résumé IDs.
 */
using System.Collections.Generic;

namespace MimeVio.Model.MongoModel
{
    public class JianLiIdsList
    {
        public string SeekderId { get; set; }

        public List<string> JianLiIds { get; set; }

        public int Count
        {
            get
            {
                // Count returns 0 when JianLiIds is null, so callers need no null check.
                if (JianLiIds == null)
                    return 0;
                else
                    return JianLiIds.Count;
            }
        }
    }
}
