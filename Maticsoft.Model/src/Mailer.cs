using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// Mailer:表 [mailer] 的实体类
	/// </summary>
	[Serializable]
	public partial class Mailer
	{
		#region Model
		public int City_id { get; set; }
		/// <summary>
		/// A plain string with no format check at this level.
		/// </summary>
		public string Email { get; set; }
		public int Id { get; set; }
		public string Secret { get; set; }
		#endregion Model
	}
}
