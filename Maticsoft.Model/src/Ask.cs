using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// Ask:表 [ask] 的实体类
	/// </summary>
	[Serializable]
	public partial class Ask
	{
		#region Model
		public string Comment { get; set; }
		public string Content { get; set; }
		/// <summary>
		/// Non-nullable. An unset value is DateTime.MinValue, which is below SQL Server datetime's
		/// 1753 lower bound.
		/// </summary>
		public DateTime Create_time { get; set; }
		public int Id { get; set; }
		public int Team_id { get; set; }
		public int User_id { get; set; }
		#endregion Model
	}
}
