namespace Maticsoft.BLL
{
	/// <summary>
	/// 短信订阅
	/// </summary>
	public class Smssubscribe : TableBll<Maticsoft.Model.Smssubscribe, Maticsoft.DAL.Smssubscribe>
	{
	}
}
