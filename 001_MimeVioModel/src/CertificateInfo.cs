using System;
namespace MimeVio.Model {
	/// <summary>
	/// 证书
	/// </summary>
	[Serializable]
	public class CertificateInfo {
		public CertificateInfo() {
			Id = Guid.NewGuid().ToString();
		}
		/// <summary>
		/// CertificateInfoId
		/// </summary>
		public string Id { get; set; }
		/// <summary>
		/// JobseekerInfoId
		/// </summary>
		public string JobseekerId { get; set; }
		/// <summary>
		/// 证书名称
		/// </summary>
		public string CertificateName { get; set; }
		/// <summary>
		/// 获得证书YYYYMM
		/// </summary>
		public string CertificateYM { get; set; }
		public string CertificateDesc { get; set; }
	}
}
