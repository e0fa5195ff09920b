using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// vote_options:表 [vote_options] 的实体类
	/// </summary>
	[Serializable]
	public partial class vote_options
	{
		#region Model
		public int id { get; set; }
		/// <summary>
		/// is_br, is_input and is_show are ints, not bools; compare them with numbers.
		/// </summary>
		public int is_br { get; set; }
		public int is_input { get; set; }
		public int is_show { get; set; }
		public string name { get; set; }
		public int order { get; set; }
		public int question_id { get; set; }
		#endregion Model
	}
}
