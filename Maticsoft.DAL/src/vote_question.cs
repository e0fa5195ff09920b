namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:vote_question(调查问题)
	/// </summary>
	public class vote_question : TableDal<Maticsoft.Model.vote_question>
	{
		/// <summary>
		/// Table name first, then column names; order is a reserved word in SQL.
		/// </summary>
		public vote_question()
			: base("vote_question", "id", "Title", "Type", "is_show", "order")
		{}
	}
}
