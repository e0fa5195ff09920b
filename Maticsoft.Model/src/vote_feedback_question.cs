using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// vote_feedback_question:表 [vote_feedback_question] 的实体类
	/// </summary>
	[Serializable]
	public partial class vote_feedback_question
	{
		#region Model
		/// <summary>
		/// Three int keys; each is 0 when not set.
		/// </summary>
		public int feedback_id { get; set; }
		public int options_id { get; set; }
		public int question_id { get; set; }
		#endregion Model
	}
}
