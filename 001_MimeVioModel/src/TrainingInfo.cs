using System;
namespace MimeVio.Model {
	/// <summary>
	/// 培训经历
	/// </summary>
	[Serializable]
	public partial class TrainingInfo {
		public TrainingInfo() {
			Id = Guid.NewGuid().ToString();
		}
		/// <summary>
		/// TrainingInfoId
		/// </summary>
		public string Id { get; set; }
		/// <summary>
		/// JobseekerInfoId
		/// </summary>
		public string JobseekerId { get; set; }
		/// <summary>
		/// 培训开始年月
		/// </summary>
		public string TrainingStartYM { get; set; }
		/// <summary>
		/// 培训截止年月
		/// </summary>
		public string TrainingEndYM { get; set; }
		/// <summary>
		/// 培训机构
		/// </summary>
		public string TrainingCompany { get; set; }
		/// <summary>
		/// 课程描述
		/// </summary>
		public string CoureseDescription { get; set; }
	}
}
