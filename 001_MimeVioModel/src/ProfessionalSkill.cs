using System;
namespace MimeVio.Model {
	/// <summary>
	/// 专业技能
	/// </summary>
	[Serializable]
	public partial class ProfessionalSkill {
		public ProfessionalSkill() {
			Id = Guid.NewGuid().ToString();
		}
		/// <summary>
		/// ProfessionalSkillId
		/// </summary>
		public string Id { get; set; }
		/// <summary>
		/// JobseekerInfoId
		/// </summary>
		public string JobseekerId { get; set; }
		/// <summary>
		/// 技能类型
		/// </summary>
		public string SkillType { get; set; }
		/// <summary>
		/// 技能描述
		/// </summary>
		public string SkillDescription { get; set; }
	}
}
