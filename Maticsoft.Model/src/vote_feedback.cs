using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// vote_feedback:表 [vote_feedback] 的实体类
	/// </summary>
	[Serializable]
	public partial class vote_feedback
	{
		#region Model
		/// <summary>
		/// Non-nullable; unset means DateTime.MinValue.
		/// </summary>
		public DateTime Addtime { get; set; }
		public string Ip { get; set; }
		public int User_id { get; set; }
		public string Username { get; set; }
		#endregion Model
	}
}
