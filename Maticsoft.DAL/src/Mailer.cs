namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Mailer(邮件订阅)
	/// </summary>
	public class Mailer : TableDal<Maticsoft.Model.Mailer>
	{
		/// <summary>
		/// Adds no members of its own; all access goes through TableDal with these column names.
		/// </summary>
		public Mailer()
			: base("Mailer", "Id", "Email", "City_id", "Secret")
		{}
	}
}
