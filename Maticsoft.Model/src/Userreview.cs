using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// Userreview:表 [userreview] 的实体类
	/// </summary>
	[Serializable]
	public partial class Userreview
	{
		#region Model
		#endregion Model
	}
}
