namespace Maticsoft.BLL
{
	/// <summary>
	/// 用户对项目的评论
	/// </summary>
	public class Userreview
	{
		private readonly Maticsoft.DAL.Userreview dal = new Maticsoft.DAL.Userreview();
		/// <summary>
		/// 该用户对该项目的评论条数
		/// </summary>
		public int Exists(int team_id, int user_id)
		{
			return dal.Exists(team_id, user_id);
		}
	}
}
