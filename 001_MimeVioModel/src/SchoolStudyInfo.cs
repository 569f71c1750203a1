using System;
namespace MimeVio.Model {
	/// <summary>
	/// 在校学习经历
	/// </summary>
	[Serializable]
	public partial class SchoolStudyInfo {
		public SchoolStudyInfo() {
			Id = Guid.NewGuid().ToString();
		}
		/// <summary>
		/// SchoolStudyInfoId
		/// </summary>
		public string Id { get; set; }
		/// <summary>
		/// JobseekInfoId
		/// </summary>
		public string JobseekerId { get; set; }
		/// <summary>
		/// 学习开始YYYYMM
		/// </summary>
		public string StudyStartYM { get; set; }
		/// <summary>
		/// 学习结束YYYYMM
		/// </summary>
		public string StudyEndYM { get; set; }
		/// <summary>
		/// 学习学校
		/// </summary>
		public string StudyCompany { get; set; }
		/// <summary>
		/// 学习专业
		/// </summary>
		public string JobDescription { get; set; }
		/// <summary>
		/// 学习描述
		/// </summary>
		public string MyCharge { get; set; }
	}
}
