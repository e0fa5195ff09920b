using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// vote_feedback_input:表 [vote_feedback_input] 的实体类
	/// </summary>
	[Serializable]
	public partial class vote_feedback_input
	{
		#region Model
		public int feedback_id { get; set; }
		public int id { get; set; }
		public int options_id { get; set; }
		/// <summary>
		/// A string that is null when not set.
		/// </summary>
		public string value { get; set; }
		#endregion Model
	}
}
