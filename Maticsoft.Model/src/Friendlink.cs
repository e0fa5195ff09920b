using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// Friendlink:表 [friendlink] 的实体类
	/// </summary>
	[Serializable]
	public partial class Friendlink
	{
		#region Model
		public int Id { get; set; }
		public string Logo { get; set; }
		public int Sort_order { get; set; }
		public string Title { get; set; }
		/// <summary>
		/// url is lower-case, unlike the other properties here.
		/// </summary>
		public string url { get; set; }
		#endregion Model
	}
}
