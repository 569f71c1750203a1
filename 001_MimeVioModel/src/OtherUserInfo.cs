/*
 * Holds contact details and job hopes for a job seeker, linked by JobSeekerId; each new instance
 * gets its own GUID string as Id, and every other field is a plain string.
 */
using System;

namespace MimeVio.Model
{
	/// <summary>
	/// 与应聘者相关的信息
	/// </summary>
	[Serializable]
	public class OtherUserInfo
	{
		public OtherUserInfo()
		{
			Id = Guid.NewGuid().ToString();
		}
		/// <summary>
		/// Id
		/// </summary>
		public string Id { get; set; }
		/// <summary>
		/// JobseekerInfo Id
		/// </summary>
		public string JobSeekerId { get; set; }
		public string Email { get; set; }
		public string Address { get; set; }
		public string ZipCode { get; set; }
		public string HopeCity { get; set; }
		public string HopeMoney { get; set; }
		public string JobStatus { get; set; }

	}
}
