using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// Smssubscribe:表 [smssubscribe] 的实体类
	/// </summary>
	[Serializable]
	public partial class Smssubscribe
	{
		#region Model
		public int City_id { get; set; }
		public int Id { get; set; }
		public string Mobile { get; set; }
		public string Secret { get; set; }
		/// <summary>
		/// Enable is a string, not a bool.
		/// </summary>
		public string Enable { get; set; }
		#endregion Model
	}
}
