using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// Order:表 [order] 的实体类
	/// </summary>
	[Serializable]
	public partial class Order
	{
		#region Model
		public string Address { get; set; }
		public int Admin_id { get; set; }
		public string AdminReMark { get; set; }
		/// <summary>
		/// Card, Credit, Fare, Money, Origin and Price are decimal for exact amounts, while
		/// Quantity is an int count.
		/// </summary>
		public decimal Card { get; set; }
		public string Card_id { get; set; }
		public int City_id { get; set; }
		public DateTime Create_time { get; set; }
		public decimal Credit { get; set; }
		public string Express { get; set; }
		public int Express_id { get; set; }
		public string Express_no { get; set; }
		public string Express_xx { get; set; }
		public decimal Fare { get; set; }
		public string Fromdomain { get; set; }
		public int Id { get; set; }
		public string Ip_Address { get; set; }
		public string Mobile { get; set; }
		public decimal Money { get; set; }
		public decimal Origin { get; set; }
		public string Pay_id { get; set; }
		/// <summary>
		/// Non-nullable, so an order with no payment time still holds DateTime.MinValue here.
		/// </summary>
		public DateTime Pay_time { get; set; }
		public decimal Price { get; set; }
		public int Quantity { get; set; }
		public string Realname { get; set; }
		public string Remark { get; set; }
		public string Result { get; set; }
		public string Service { get; set; }
		/// <summary>
		/// State is free text; compare it as a string.
		/// </summary>
		public string State { get; set; }
		public int Team_id { get; set; }
		public int User_id { get; set; }
		public string Zipcode { get; set; }
		#endregion Model
	}
}
