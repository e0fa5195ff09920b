using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// Location:表 [location] 的实体类
	/// </summary>
	[Serializable]
	public partial class Location
	{
		#region Model
		/// <summary>
		/// Begintime and Endtime are non-nullable; unset means DateTime.MinValue.
		/// </summary>
		public DateTime Begintime { get; set; }
		public DateTime createdate { get; set; }
		public string decpriction { get; set; }
		public DateTime Endtime { get; set; }
		/// <summary>
		/// height and width are strings; parse them before any arithmetic.
		/// </summary>
		public string height { get; set; }
		public int id { get; set; }
		public string image { get; set; }
		public int location { get; set; }
		public string locationname { get; set; }
		public string pageurl { get; set; }
		public int type { get; set; }
		public int visibility { get; set; }
		public string width { get; set; }
		#endregion Model
	}
}
