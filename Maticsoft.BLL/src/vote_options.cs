namespace Maticsoft.BLL
{
	/// <summary>
	/// 调查问题的选项
	/// </summary>
	public class vote_options : TableBll<Maticsoft.Model.vote_options, Maticsoft.DAL.vote_options>
	{
	}
}
