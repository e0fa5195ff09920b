namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:vote_options(调查问题的选项)
	/// </summary>
	public class vote_options : TableDal<Maticsoft.Model.vote_options>
	{
		/// <summary>
		/// Table name first, then column names; order is a reserved word in SQL.
		/// </summary>
		public vote_options()
			: base("vote_options", "id", "question_id", "name", "is_br", "is_input", "is_show", "order")
		{}
	}
}
