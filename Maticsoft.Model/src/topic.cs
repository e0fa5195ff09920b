/*
 * Plain data holder for one forum topic row with fourteen properties; topic.DataTableToList fills
 * it column by column, leaving an int or DateTime at its default when the column is empty.
 */
using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// topic:表 [topic] 的实体类
	/// </summary>
	[Serializable]
	public partial class topic
	{
		#region Model
		public int City_id { get; set; }
		public string Content { get; set; }
		public DateTime Create_time { get; set; }
		public int Head { get; set; }
		public int id { get; set; }
		public DateTime Last_time { get; set; }
		public int Last_user_id { get; set; }
		public int Parent_id { get; set; }
		public int Public_id { get; set; }
		public int Reply_number { get; set; }
		public int Team_id { get; set; }
		public string Title { get; set; }
		public int User_id { get; set; }
		public int View_number { get; set; }
		#endregion Model
	}
}
