using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// Invite:表 [invite] 的实体类
	/// </summary>
	[Serializable]
	public partial class Invite
	{
		#region Model
		public int Admin_id { get; set; }
		/// <summary>
		/// Non-nullable; without a purchase this still holds DateTime.MinValue.
		/// </summary>
		public DateTime Buy_time { get; set; }
		public DateTime Create_time { get; set; }
		public int Credit { get; set; }
		public int Id { get; set; }
		public int Other_user_id { get; set; }
		public string Other_user_ip { get; set; }
		public string Pay { get; set; }
		public int Team_id { get; set; }
		public int User_id { get; set; }
		#endregion Model
	}
}
