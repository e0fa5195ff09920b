namespace Maticsoft.BLL
{
	/// <summary>
	/// 邮件订阅
	/// </summary>
	public class Mailer : TableBll<Maticsoft.Model.Mailer, Maticsoft.DAL.Mailer>
	{
	}
}
