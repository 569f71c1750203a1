using System;

namespace MimeVio.Model
{
	/// <summary>
	/// 工作经历
	/// </summary>
	[Serializable]
	public class JobExperience
	{
		public JobExperience()
		{
			Id = Guid.NewGuid().ToString();
		}
		/// <summary>
		/// JobExperienceId
		/// </summary>
		public string Id { get; set; }
		/// <summary>
		/// JobseekerInfo的ID
		/// </summary>
		public string JobseekerId { get; set; }
		/// <summary>
		/// 工作起始年月
		/// </summary>
		public string JobExStartYM { get; set; }
		/// <summary>
		/// 工作截止年月
		/// </summary>
		public string JobExEndYM { get; set; }
		/// <summary>
		/// 公司名称
		/// </summary>
		public string CompanyName { get; set; }
		/// <summary>
		/// 公司性质
		/// </summary>
		public string CompanyAttr { get; set; }
		/// <summary>
		/// 公司行业
		/// </summary>
		public string CompanyIndustry { get; set; }
		/// <summary>
		/// 公司规模
		/// </summary>
		public string CompanyScale { get; set; }
		/// <summary>
		/// 担任职位
		/// </summary>
		public string JobPosition { get; set; }
		/// <summary>
		/// 所在部门
		/// </summary>
		public string Department { get; set; }
		/// <summary>
		/// 工作描述
		/// </summary>
		public string JobDescription { get; set; }
		/// <summary>
		/// 工作业绩
		/// </summary>
		public string JobCharge { get; set; }
	}
}
