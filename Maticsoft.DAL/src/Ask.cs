namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Ask(项目答疑)
	/// </summary>
	public class Ask : TableDal<Maticsoft.Model.Ask>
	{
		public Ask()
			: base("Ask", "Id", "User_id", "Team_id", "Content", "Comment", "Create_time")
		{}
		/// <summary>
		/// 更新一条数据。未答复的问题 Comment 为 NULL(前台以 Comment is not null 列出已答复的),
		/// 读出时为空串,故空答复仍存为 NULL。
		/// </summary>
		public override void Update(Maticsoft.Model.Ask model)
		{
			if (model.Comment == "")
			{
				model.Comment = null;
			}
			base.Update(model);
		}
	}
}
