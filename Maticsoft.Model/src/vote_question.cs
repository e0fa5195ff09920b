using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// vote_question:表 [vote_question] 的实体类
	/// </summary>
	[Serializable]
	public partial class vote_question
	{
		#region Model
		public int id { get; set; }
		public int is_show { get; set; }
		/// <summary>
		/// An int named order, which is a reserved word in SQL.
		/// </summary>
		public int order { get; set; }
		public string Title { get; set; }
		public string Type { get; set; }
		#endregion Model
	}
}
