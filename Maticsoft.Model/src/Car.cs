using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// Car:购物车中的一项（存于 Cookie，无表）
	/// </summary>
	[Serializable]
	public partial class Car
	{
		#region Model
		/// <summary>
		/// Fee is a string; parse it before any arithmetic with Quantity.
		/// </summary>
		public string Fee { get; set; }
		public string Qid { get; set; }
		public int Quantity { get; set; }
		#endregion Model
	}
}
