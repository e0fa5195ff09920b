using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// UserInfo:表 [user] 的实体类
	/// </summary>
	[Serializable]
	public partial class UserInfo
	{
		#region Model
		public string Address { get; set; }
		public string Auth { get; set; }
		public string Avatar { get; set; }
		public int City_id { get; set; }
		public DateTime Create_time { get; set; }
		public string Email { get; set; }
		public string Enable { get; set; }
		public string Fromdomain { get; set; }
		public string Gender { get; set; }
		public int Id { get; set; }
		public string IP { get; set; }
		public string IP_Address { get; set; }
		public string Manager { get; set; }
		public string Mobile { get; set; }
		/// <summary>
		/// Money is decimal and Score an int; keep balances in decimal.
		/// </summary>
		public decimal Money { get; set; }
		public string Newbie { get; set; }
		public string Password { get; set; }
		public string Qq { get; set; }
		public string Realname { get; set; }
		public string Recode { get; set; }
		public int Score { get; set; }
		public string Secret { get; set; }
		public string Username { get; set; }
		public string Zipcode { get; set; }
		#endregion Model
	}
}
