/*
 * Plain data class carrying one HR user's integer code, HRUserCode.
 */
using MongoDB.Bson;
using System.Xml.Serialization;

namespace MimeVio.Model
{
    public class HRUser
    {
        /// <summary>
        /// HR的ITCode，两个地方都保存，回传给palsearch
        /// </summary>
        public int HRUserCode { get; set; }
    }
}
