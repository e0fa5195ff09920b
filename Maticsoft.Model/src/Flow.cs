/*
 * Plain data holder for one money-flow row with no logic; the data layer's DataRowToModel fills
 * each of its nine properties by column name.
 */
using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// Flow:表 [flow] 的实体类
	/// </summary>
	[Serializable]
	public partial class Flow
	{
		#region Model
		public string Action { get; set; }
		public int Admin_id { get; set; }
		public DateTime Create_time { get; set; }
		public string Detail { get; set; }
		public string Detail_id { get; set; }
		public string Direction { get; set; }
		public int Id { get; set; }
		public decimal Money { get; set; }
		public int User_id { get; set; }
		#endregion Model
	}
}
