namespace Maticsoft.BLL
{
	/// <summary>
	/// 意见反馈与商务合作
	/// </summary>
	public class Feedback : TableBll<Maticsoft.Model.Feedback, Maticsoft.DAL.Feedback>
	{
		/// <summary>
		/// 记下处理该反馈的管理员
		/// </summary>
		public void UpdateFeedBackUser(int Id, int User_id)
		{
			dal.UpdateFeedBackUser(Id, User_id);
		}
	}
}
