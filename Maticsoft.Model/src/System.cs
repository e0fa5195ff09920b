using System;

namespace Maticsoft.Model
{
	/// <summary>
	/// System:表 [system] 的实体类
	/// </summary>
	[Serializable]
	public partial class System
	{
		#region Model
		/// <summary>
		/// Inside namespace Maticsoft.Model the name System resolves to this class, so code there
		/// needs global::System to reach the framework namespace.
		/// </summary>
		public string abbreviation { get; set; }
		public string alipayacc { get; set; }
		public string alipaymid { get; set; }
		public string Alipaysec { get; set; }
		public string billmid { get; set; }
		public string billsec { get; set; }
		public string bulletin { get; set; }
		public int Categoods { get; set; }
		public int Catepartner { get; set; }
		public int Cateseconds { get; set; }
		public int cateteam { get; set; }
		public string chinabankmid { get; set; }
		public string chinabanksec { get; set; }
		public int Citypartner { get; set; }
		public int conduser { get; set; }
		public string Couponname { get; set; }
		public int Creditseconds { get; set; }
		public string Currency { get; set; }
		public string Currencyname { get; set; }
		public string Description { get; set; }
		public int Displayfailure { get; set; }
		public string Emaillogo { get; set; }
		public int Emailverify { get; set; }
		public int Enablesohulogin { get; set; }
		public int encodeid { get; set; }
		public string Footlogo { get; set; }
		public string Gobalbulletin { get; set; }
		public int GouwuChe { get; set; }
		public int Guowushu { get; set; }
		public string headlogo { get; set; }
		public string Icp { get; set; }
		public int Id { get; set; }
		public decimal Invitecredit { get; set; }
		public string Jobtime { get; set; }
		public string Kefumsn { get; set; }
		public string kefuqq { get; set; }
		public string KeyWord { get; set; }
		public string mailfrom { get; set; }
		public string mailhost { get; set; }
		/// <summary>
		/// mailinterval is an int, while smsinterval below is a string.
		/// </summary>
		public int mailinterval { get; set; }
		public string mailpass { get; set; }
		/// <summary>
		/// A string; parse it before using it as a port number.
		/// </summary>
		public string mailport { get; set; }
		public string mailreply { get; set; }
		/// <summary>
		/// The only bool here; the other switches are ints.
		/// </summary>
		public bool MailSSL { get; set; }
		public string mailuser { get; set; }
		public int Moneysave { get; set; }
		public int navforum { get; set; }
		public int Navgoods { get; set; }
		public int Navpartner { get; set; }
		public int Navseconds { get; set; }
		public int Needmobile { get; set; }
		public int Needmoretuan { get; set; }
		/// <summary>
		/// The only nullable int here; null means no value is stored.
		/// </summary>
		public int? partnerdown { get; set; }
		public string paypalmid { get; set; }
		public string paypalsec { get; set; }
		public string Printlogo { get; set; }
		public string Qqblog { get; set; }
		public int Sideteam { get; set; }
		public string Sinablog { get; set; }
		public string sitename { get; set; }
		public string sitetitle { get; set; }
		public decimal Siteversion { get; set; }
		public string skintheme { get; set; }
		public string smsinterval { get; set; }
		public string smspass { get; set; }
		public int Smssubscribe { get; set; }
		public string smsuser { get; set; }
		public string Sohuloginkey { get; set; }
		public string Statcode { get; set; }
		public string subscribehelpemail { get; set; }
		public string subscribehelpphone { get; set; }
		public int Teamask { get; set; }
		public int teamwhole { get; set; }
		public string tenpaymid { get; set; }
		public string tenpaysec { get; set; }
		public string Title { get; set; }
		public int Trsimple { get; set; }
		public string yeepaymid { get; set; }
		public string yeepaysec { get; set; }
		#endregion Model
	}
}
