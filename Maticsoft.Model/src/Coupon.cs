using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// Coupon:表 [coupon] 的实体类
	/// </summary>
	[Serializable]
	public partial class Coupon
	{
		#region Model
		public string Consume { get; set; }
		public DateTime Consume_time { get; set; }
		public DateTime Create_time { get; set; }
		public int Credit { get; set; }
		public DateTime Expire_time { get; set; }
		public string Id { get; set; }
		public int Order_id { get; set; }
		public int Partner_id { get; set; }
		public string Secret { get; set; }
		public int Sms { get; set; }
		/// <summary>
		/// Nullable, unlike Consume_time and Expire_time, so an absent value here is null rather
		/// than DateTime.MinValue.
		/// </summary>
		public DateTime? Sms_time { get; set; }
		public DateTime? Start_time { get; set; }
		public int Team_id { get; set; }
		public string Type { get; set; }
		public int User_id { get; set; }
		#endregion Model
	}
}
