namespace Maticsoft.BLL
{
	/// <summary>
	/// 调查问题
	/// </summary>
	public class vote_question : TableBll<Maticsoft.Model.vote_question, Maticsoft.DAL.vote_question>
	{
	}
}
