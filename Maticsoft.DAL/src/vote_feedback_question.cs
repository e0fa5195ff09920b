namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:vote_feedback_question(调查答卷:每题所选的选项)
	/// </summary>
	public class vote_feedback_question : TableDal<Maticsoft.Model.vote_feedback_question>
	{
		/// <summary>
		/// Table name first, then the column names of vote_feedback_question.
		/// </summary>
		public vote_feedback_question()
			: base("vote_feedback_question", "id", "feedback_id", "question_id", "options_id")
		{}
	}
}
