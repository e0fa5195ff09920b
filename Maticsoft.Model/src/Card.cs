using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// Card:表 [card] 的实体类
	/// </summary>
	[Serializable]
	public partial class Card
	{
		#region Model
		public DateTime Begin_time { get; set; }
		public string Code { get; set; }
		public string consume { get; set; }
		public int Credit { get; set; }
		public DateTime End_time { get; set; }
		/// <summary>
		/// Id is a string key, while Order_id, Partner_id and Team_id are ints.
		/// </summary>
		public string Id { get; set; }
		public int Order_id { get; set; }
		public int Partner_id { get; set; }
		public int Team_id { get; set; }
		#endregion Model
	}
}
