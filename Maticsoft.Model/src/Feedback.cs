using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// Feedback:表 [feedback] 的实体类
	/// </summary>
	[Serializable]
	public partial class Feedback
	{
		#region Model
		public string Category { get; set; }
		public int City_id { get; set; }
		public string Contact { get; set; }
		public string Content { get; set; }
		/// <summary>
		/// Non-nullable; an unset value is DateTime.MinValue, not null.
		/// </summary>
		public DateTime Create_time { get; set; }
		public int Id { get; set; }
		public string title { get; set; }
		public int User_id { get; set; }
		#endregion Model
	}
}
