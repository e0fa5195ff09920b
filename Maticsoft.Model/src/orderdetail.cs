using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// orderdetail:表 [orderdetail] 的实体类
	/// </summary>
	[Serializable]
	public partial class orderdetail
	{
		#region Model
		/// <summary>
		/// The leading underscore is part of the name; bind by it exactly.
		/// </summary>
		public int _Credit { get; set; }
		public string Carno { get; set; }
		public int Id { get; set; }
		public int Num { get; set; }
		public int Order_id { get; set; }
		public string Result { get; set; }
		public int Teamid { get; set; }
		/// <summary>
		/// Teamprice is decimal while Num is an int count.
		/// </summary>
		public decimal Teamprice { get; set; }
		#endregion Model
	}
}
