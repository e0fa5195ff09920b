namespace Maticsoft.BLL
{
	/// <summary>
	/// 参与调查的记录
	/// </summary>
	public class vote_feedback : TableBll<Maticsoft.Model.vote_feedback, Maticsoft.DAL.vote_feedback>
	{
	}
}
