using System;
namespace MimeVio.Model {
	/// <summary>
	/// 实践经历
	/// </summary>
	[Serializable]
	public partial class SchoolPracticeInfo {
		public SchoolPracticeInfo() {
			Id = Guid.NewGuid().ToString();
		}
		/// <summary>
		/// SchoolPracticeInfoId
		/// </summary>
		public string Id { get; set; }
		/// <summary>
		/// JobseekInfoId
		/// </summary>
		public string JobseekerId { get; set; }
		/// <summary>
		/// 实践开始YYYYMM
		/// </summary>
		public string PracticeStartYM { get; set; }
		/// <summary>
		/// 实践结束YYYYMM
		/// </summary>
		public string PracticeEndYM { get; set; }
		/// <summary>
		/// 实践单位
		/// </summary>
		public string PracticeCompany { get; set; }
		/// <summary>
		/// 负责的工作
		/// </summary>
		public string JobDescription { get; set; }
		/// <summary>
		/// 工作描述
		/// </summary>
		public string MyCharge { get; set; }
	}
}
