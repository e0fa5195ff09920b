namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:vote_feedback(参与调查的记录)
	/// </summary>
	public class vote_feedback : TableDal<Maticsoft.Model.vote_feedback>
	{
		/// <summary>
		/// id is the key. Add and Update write these four columns in this order, matched to
		/// same-named properties.
		/// </summary>
		public vote_feedback()
			: base("vote_feedback", "id", "User_id", "Username", "Ip", "Addtime")
		{}
	}
}
