using System;

namespace MimeVio.Model
{
	/// <summary>
	/// 求职方式
	/// </summary>
	[Serializable]
	public class SeekerConnectInfo
	{
		public SeekerConnectInfo()
		{
			Id = Guid.NewGuid().ToString();
		}
		/// <summary>
		/// SeekerConnectInfoId
		/// </summary>
		public string Id { get; set; }
		/// <summary>
		/// JobseekerInfoId
		/// </summary>
		public string JobseekerId { get; set; }
		/// <summary>
		/// 电子信箱
		/// </summary>
		public string Email { get; set; }
		/// <summary>
		/// 家庭住址
		/// </summary>
		public string Address { get; set; }
	}
}
