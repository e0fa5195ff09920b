using System.Data.SqlClient;
using Maticsoft.DBUtility;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Feedback(意见反馈与商务合作)
	/// </summary>
	public class Feedback : TableDal<Maticsoft.Model.Feedback>
	{
		public Feedback()
			: base("Feedback", "Id", "Category", "User_id", "City_id", "title", "Contact", "Content", "Create_time")
		{}
		/// <summary>
		/// 记下处理该反馈的管理员
		/// </summary>
		public void UpdateFeedBackUser(int Id, int User_id)
		{
			// Only User_id changes; every other column keeps its value.
			DbHelperSQL.ExecuteSql("update Feedback set User_id=@User_id where Id=@Id",
				new SqlParameter("@User_id", User_id), new SqlParameter("@Id", Id));
		}
	}
}
