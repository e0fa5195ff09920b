using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// Pay:表 [pay] 的实体类
	/// </summary>
	[Serializable]
	public partial class Pay
	{
		#region Model
		public string Bank { get; set; }
		public DateTime Create_time { get; set; }
		public string Currency { get; set; }
		/// <summary>
		/// Id is a string while Order_id is an int.
		/// </summary>
		public string Id { get; set; }
		public decimal Money { get; set; }
		public int Order_id { get; set; }
		public string Service { get; set; }
		#endregion Model
	}
}
