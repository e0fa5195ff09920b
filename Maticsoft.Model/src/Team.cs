using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// Team:表 [team] 的实体类
	/// </summary>
	[Serializable]
	public partial class Team
	{
		#region Model
		public string Address { get; set; }
		public int Autolimit { get; set; }
		public DateTime Begin_time { get; set; }
		public int Bonus { get; set; }
		public string Bulletin { get; set; }
		public string Buyonce { get; set; }
		public int Card { get; set; }
		public int City_id { get; set; }
		/// <summary>
		/// Close_time, Reach_time and Start_time are nullable, unlike Begin_time, End_time and
		/// Expire_time.
		/// </summary>
		public DateTime? Close_time { get; set; }
		public string Conduser { get; set; }
		public int Credit { get; set; }
		public string Delivery { get; set; }
		public string Detail { get; set; }
		public DateTime End_time { get; set; }
		public DateTime Expire_time { get; set; }
		public string Express { get; set; }
		/// <summary>
		/// Fare and Farefree are ints, while Order.Fare is decimal; convert when copying.
		/// </summary>
		public int Fare { get; set; }
		public int Farefree { get; set; }
		public string Flv { get; set; }
		public int FreightType { get; set; }
		public int Group_id { get; set; }
		public int Id { get; set; }
		public string Image { get; set; }
		public string Image1 { get; set; }
		public string Image2 { get; set; }
		public int Manualupdate { get; set; }
		public decimal Market_price { get; set; }
		public int Max_number { get; set; }
		public int Min_number { get; set; }
		public string Mobile { get; set; }
		public string Notice { get; set; }
		public int Now_number { get; set; }
		public int Partner_id { get; set; }
		public int Per_number { get; set; }
		public string Product { get; set; }
		public DateTime? Reach_time { get; set; }
		public int Sort_order { get; set; }
		public DateTime? Start_time { get; set; }
		public string State { get; set; }
		public string Summary { get; set; }
		/// <summary>
		/// Inside this class the name System means this property, so framework types need
		/// global::System.
		/// </summary>
		public string System { get; set; }
		public string Systemreview { get; set; }
		/// <summary>
		/// Team_price and Market_price are decimal, and the number fields are ints.
		/// </summary>
		public decimal Team_price { get; set; }
		public string Team_type { get; set; }
		public int Time_interval { get; set; }
		public int Time_state { get; set; }
		public string Title { get; set; }
		public int Update_value { get; set; }
		public int User_id { get; set; }
		public string Userreview { get; set; }
		#endregion Model
	}
}
