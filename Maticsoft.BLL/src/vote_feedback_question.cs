namespace Maticsoft.BLL
{
	/// <summary>
	/// 调查答卷:每题所选的选项
	/// </summary>
	public class vote_feedback_question : TableBll<Maticsoft.Model.vote_feedback_question, Maticsoft.DAL.vote_feedback_question>
	{
	}
}
