using System;
namespace MimeVio.Model {
	/// <summary>
	/// 教育经历
	/// </summary>
	[Serializable]
	public class EducationInfo {
		public EducationInfo() {
			Id = Guid.NewGuid().ToString();
		}
		/// <summary>
		/// EducationInfoId
		/// </summary>
		public string Id { get; set; }
		/// <summary>
		/// JobseekerInfoId
		/// </summary>
		public string JobseekerId { get; set; }
		/// <summary>
		/// 毕业证开始年月
		/// </summary>
		public string EduStartYM { get; set; }
		/// <summary>
		/// 毕业证截止年月
		/// </summary>
		public string EduEndYM { get; set; }
		/// <summary>
		/// 学校名称
		/// </summary>
		public string EduSchoolName { get; set; }
		/// <summary>
		/// 专业名称
		/// </summary>
		public string EduProfessionName { get; set; }
		/// <summary>
		/// 学历名称
		/// </summary>
		public string EduDegreesName { get; set; }
	}
}
