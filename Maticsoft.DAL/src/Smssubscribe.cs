namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Smssubscribe(短信订阅)
	/// </summary>
	public class Smssubscribe : TableDal<Maticsoft.Model.Smssubscribe>
	{
		/// <summary>
		/// Column names are passed as they stand in the table, so renaming a column there needs the
		/// same change here.
		/// </summary>
		public Smssubscribe()
			: base("Smssubscribe", "Id", "Mobile", "City_id", "Secret", "Enable")
		{}
	}
}
