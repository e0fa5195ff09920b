using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// Category:表 [category] 的实体类
	/// </summary>
	[Serializable]
	public partial class Category
	{
		#region Model
		public string Czone { get; set; }
		public string Display { get; set; }
		public string Ename { get; set; }
		public int Id { get; set; }
		public string Letter { get; set; }
		public string Name { get; set; }
		/// <summary>
		/// An int, so an unset value is 0 and sorts with rows that store 0.
		/// </summary>
		public int Sort_order { get; set; }
		public string Zone { get; set; }
		#endregion Model
	}
}
