using System;

namespace MimeVio.Model
{
	/// <summary>
	/// 性格特征
	/// </summary>
	[Serializable]
	public class PersonalCharacteristic
	{
		public PersonalCharacteristic()
		{
			Id = Guid.NewGuid().ToString();
		}
		/// <summary>
		/// PersonalCharacteristicId
		/// </summary>
		public string Id { get; set; }
		/// <summary>
		/// JobseekerInfoId
		/// </summary>
		public string JobseekerId { get; set; }
		public string Comment { get; set; }
		public string JobSummary { get; set; }
		/// <summary>
		/// 自评
		/// </summary>
		public string SelfJudge { get; set; }
	}
}
