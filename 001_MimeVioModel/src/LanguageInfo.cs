using System;
namespace MimeVio.Model {
	/// <summary>
	/// 语言能力
	/// </summary>
	[Serializable]
	public class LanguageInfo {
		public LanguageInfo() {
			Id = Guid.NewGuid().ToString();
		}
		/// <summary>
		/// LanguageInfoId
		/// </summary>
		public string Id { get; set; }
		/// <summary>
		/// JobseekerInfoId
		/// </summary>
		public string JobseekerId { get; set; }
		/// <summary>
		/// 语言名称
		/// </summary>
		public string LanguageDescription { get; set; }
		/// <summary>
		/// 语言类型
		/// </summary>
		public string LanguageClassify { get; set; }
		/// <summary>
		/// 读写能力
		/// </summary>
		public string ReadwriteDescription { get; set; }
		/// <summary>
		/// 听说能力
		/// </summary>
		public string ListenspeakDescription { get; set; }
	}
}
