/*
 * Holds the common header fields of a gateway reply and checks that they are present. It also
 * builds the string of those fields, which response classes put in front of their own getSource
 * output.
 */
namespace com.cyvilor.iposm.net
{
	public class CyviLorHeadRes
	{
		private string _errMsg;
		private string _hmac;
		private string _merchantId;
		private string _message;
		private string _payNo;
		private string _requestId;
		private string _returnCode;
		private string _serverCert;
		private string _signType;
		private string _type;
		private string _version;
		/// <summary>
		/// Concatenates merchantId, payNo, requestId, returnCode, message, signType, type and
		/// version in that fixed order, leaving out hmac, serverCert and errMsg. string.Concat
		/// treats null entries as empty, so a missing field shortens the string instead of
		/// throwing. Reordering this array changes the output of every getSource built on it, such
		/// as CyviLorRefundRes.getSource.
		/// </summary>
		public string getSource()
		{
			string data = "";
			string[] array = new string[]
			{
				data,
				_merchantId,
				_payNo,
				_requestId,
				_returnCode,
				_message,
				_signType,
				_type,
				_version
			};
			return string.Concat(array);
		}
		/// <summary>
		/// Returns false if any of the nine fields other than serverCert and errMsg is null or
		/// empty. errMsg is cleared first, then gets one ";&lt;field&gt; is null" entry per gap.
		/// For example, missing hmac and payNo give ";_hmac is null;_payNo is null".
		/// </summary>
		public bool validate()
		{
			bool res = true;
			_errMsg = "";
			if (string.IsNullOrEmpty(_hmac)) 
			{
				_errMsg += ";_hmac is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_merchantId)) 
			{
				_errMsg += ";_merchantId is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_payNo)) 
			{
				_errMsg += ";_payNo is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_requestId)) 
			{
				_errMsg += ";_requestId is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_returnCode)) 
			{
				_errMsg += ";_returnCode is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_message)) 
			{
				_errMsg += ";_message is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_signType)) 
			{
				_errMsg += ";_signType is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_type)) 
			{
				_errMsg += ";_type is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_version)) 
			{
				_errMsg += ";_version is null";
				res = false;
			}
			return res;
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
		public string hmac
		{
			get
			{
				return _hmac;
			}
			set
			{
				_hmac = value;
			}
		}
		public string merchantId
		{
			get
			{
				return _merchantId;
			}
			set
			{
				_merchantId = value;
			}
		}
		public string message
		{
			get
			{
				return _message;
			}
			set
			{
				_message = value;
			}
		}
		public string payNo
		{
			get
			{
				return _payNo;
			}
			set
			{
				_payNo = value;
			}
		}
		public string requestId
		{
			get
			{
				return _requestId;
			}
			set
			{
				_requestId = value;
			}
		}
		public string returnCode
		{
			get
			{
				return _returnCode;
			}
			set
			{
				_returnCode = value;
			}
		}
		public string serverCert
		{
			get
			{
				return _serverCert;
			}
			set
			{
				_serverCert = value;
			}
		}
		public string signType
		{
			get
			{
				return _signType;
			}
			set
			{
				_signType = value;
			}
		}
		public string type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}
		public string version
		{
			get
			{
				return _version;
			}
			set
			{
				_version = value;
			}
		}
	}
}
