namespace Maticsoft.BLL
{
	/// <summary>
	/// 项目答疑
	/// </summary>
	public class Ask : TableBll<Maticsoft.Model.Ask, Maticsoft.DAL.Ask>
	{
	}
}
