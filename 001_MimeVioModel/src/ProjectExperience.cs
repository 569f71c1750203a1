using System;
namespace MimeVio.Model {
	/// <summary>
	/// 项目经历
	/// </summary>
	[Serializable]
	public partial class ProjectExperience {
		public ProjectExperience() {
			Id = Guid.NewGuid().ToString();
		}
		/// <summary>
		/// ProjectExperienceId
		/// </summary>
		public string Id { get; set; }
		/// <summary>
		/// JobseekerInfoId
		/// </summary>
		public string JobseekerId { get; set; }
		/// <summary>
		/// 项目起始年月
		/// </summary>
		public string ProjectStartYM { get; set; }
		/// <summary>
		/// 项目截止年月
		/// </summary>
		public string ProjectEndYM { get; set; }
		/// <summary>
		/// 担任职务
		/// </summary>
		public string Office { get; set; }
		/// <summary>
		/// 项目名称
		/// </summary>
		public string ProjectName { get; set; }
		/// <summary>
		/// 项目描述
		/// </summary>
		public string ProjectDescription { get; set; }
		/// <summary>
		/// 项目业绩
		/// </summary>
		public string ProjectCharge { get; set; }
	}
}
