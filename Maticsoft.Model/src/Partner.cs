using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// Partner:表 [partner] 的实体类
	/// </summary>
	[Serializable]
	public partial class Partner
	{
		#region Model
		public string Address { get; set; }
		public string Area { get; set; }
		public string Bank_name { get; set; }
		public string Bank_no { get; set; }
		public string Bank_user { get; set; }
		/// <summary>
		/// City_id, Group_id and Head are ints, and 0 when not set.
		/// </summary>
		public int City_id { get; set; }
		public string Contact { get; set; }
		public int Group_id { get; set; }
		public int Head { get; set; }
		public string Homepage { get; set; }
		public int Id { get; set; }
		public string Image { get; set; }
		public string Image1 { get; set; }
		public string Image2 { get; set; }
		public string Location { get; set; }
		public string Mobile { get; set; }
		/// <summary>
		/// Open is a string, not a bool, so compare it as text.
		/// </summary>
		public string Open { get; set; }
		public string Other { get; set; }
		public string Password { get; set; }
		public string Phone { get; set; }
		public string Title { get; set; }
		public int User_id { get; set; }
		public string Username { get; set; }
		#endregion Model
	}
}
