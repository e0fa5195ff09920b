/*
 * Holds and checks the merchant's input for voiding an authorization.
 * ConvertUtil.padCancelReqMerToHi copies every field except errMsg into a DOVOID request whose
 * merchant identity comes from GlobalParam.
 */
namespace com.cyvilor.iposm.net
{
	public class MerchantPadCancelReq
	{
		/// <summary>
		/// Names the authorization to void; it is sent unchanged as the request's authorizeNo.
		/// </summary>
		private string _authorizeNo;
		private string _callbackUrl;
		private string _errMsg;
		private string _ipAddress;
		private string _notifyEmail;
		private string _notifyMobile;
		private string _notifyUrl;
		/// <summary>
		/// All six strings must be non-null and non-empty. errMsg is cleared on entry, each gap
		/// adds ";&lt;field&gt; is null", and the result is false if any check failed. With only
		/// authorizeNo empty, errMsg becomes ";_authorizeNo is null".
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
			if (string.IsNullOrEmpty(_authorizeNo)) 
			{
				_errMsg += ";_authorizeNo is null";
				res = false;
			}
			return res;
		}
		public string authorizeNo
		{
			get
			{
				return _authorizeNo;
			}
			set
			{
				_authorizeNo = value;
			}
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
	}
}
