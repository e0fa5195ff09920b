/*
 * Holds and checks the merchant's input for an order lookup. ConvertUtil.queryMerToHi turns it
 * into an ORDERSEARCH request keyed by orderId.
 */
namespace com.cyvilor.iposm.net
{
	public class MerchantQueryOrderReq
	{
		private string _callbackUrl;
		private string _errMsg;
		private string _ipAddress;
		private string _notifyEmail;
		private string _notifyMobile;
		private string _notifyUrl;
		/// <summary>
		/// The only business field; the lookup searches for this order.
		/// </summary>
		private string _orderId;
		/// <summary>
		/// Requires all six strings to be non-null and non-empty. It clears errMsg first and
		/// appends ";&lt;field&gt; is null" for each gap without stopping. A request missing
		/// callbackUrl and orderId reports ";_callbackUrl is null;_orderId is null" and returns
		/// false.
		/// </summary>
		public bool validate()
		{
			bool res = true;
			_errMsg = "";
			if (string.IsNullOrEmpty(_callbackUrl)) 
			{
				_errMsg += ";_callbackUrl is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_ipAddress)) 
			{
				_errMsg += ";_ipAddress is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_notifyUrl)) 
			{
				_errMsg += ";_notifyUrl is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_notifyEmail)) 
			{
				_errMsg += ";_notifyEmail is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_notifyMobile)) 
			{
				_errMsg += ";_notifyMobile is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_orderId)) 
			{
				_errMsg += ";_orderId is null";
				res = false;
			}
			return res;
		}
		public string callbackUrl
		{
			get
			{
				return _callbackUrl;
			}
			set
			{
				_callbackUrl = value;
			}
		}
		public string errMsg
		{
			get
			{
				return _errMsg;
			}
			set
			{
				_errMsg = value;
			}
		}
		public string ipAddress
		{
			get
			{
				return _ipAddress;
			}
			set
			{
				_ipAddress = value;
			}
		}
		public string notifyEmail
		{
			get
			{
				return _notifyEmail;
			}
			set
			{
				_notifyEmail = value;
			}
		}
		public string notifyMobile
		{
			get
			{
				return _notifyMobile;
			}
			set
			{
				_notifyMobile = value;
			}
		}
		public string notifyUrl
		{
			get
			{
				return _notifyUrl;
			}
			set
			{
				_notifyUrl = value;
			}
		}
		public string orderId
		{
			get
			{
				return _orderId;
			}
			set
			{
				_orderId = value;
			}
		}
	}
}
