using System.Security.Cryptography;
namespace com.cyvilor.iposm.net
{
	/// 退款请求报文
	public class MerchantRefundReq
	{
		
		/// <summary>
		/// 退货金额
		/// </summary>
		private double _amount;
		/// <summary>
		/// 返回地址
		/// </summary>
		private string _callbackUrl;
		/// <summary>
		/// 返回描述
		/// </summary>
		private string _errMsg;
		/// <summary>
		/// 请求IP
		/// </summary>
		private string _ipAddress;
		/// <summary>
		/// 退款通知Email地址
		/// </summary>
		private string _notifyEmail;
		/// <summary>
		/// 退款通知手机号
		/// </summary>
		private string _notifyMobile;
		/// <summary>
		/// 通知地址
		/// </summary>
		private string _notifyUrl;
		/// <summary>
		/// 订单号
		/// </summary>
		private string _orderId;
		
        #region property
		/// <summary>
		/// The amount is a double. validate rejects anything below 0.01, including the 0.0 set by
		/// the constructor.
		/// </summary>
		public double amount
		{
			set
			{
				_amount = value;
			}
			
			get
			{
				return _amount;
			}
			
		}
		
		public string callbackUrl
		{
			set
			{
				_callbackUrl = value;
			}
			
			get
			{
				return _callbackUrl;
			}
			
		}
		
		public string errMsg
		{
			set
			{
				_errMsg = value;
			}
			
			get
			{
				return _errMsg;
			}
			
		}
		
		public string ipAddress
		{
			set
			{
				_ipAddress = value;
			}
			
			get
			{
				return _ipAddress;
			}
			
		}
		
		public string notifyEmail
		{
			set
			{
				_notifyEmail = value;
			}
			
			get
			{
				return _notifyEmail;
			}
			
		}
		
		public string notifyMobile
		{
			
			set
			{
				_notifyMobile = value;
			}
			
			get
			{
				return _notifyMobile;
			}
			
		}
		
		public string notifyUrl
		{
			set
			{
				_notifyUrl = value;
			}
			
			get
			{
				return _notifyUrl;
			}
			
		}
		public string orderId
		{
			set
			{
				_orderId = value;
			}
			
			get
			{
				return _orderId;
			}
			
		}
        #endregion
		
        #region 验证方法
        /// 校验输入参数的合法性
		public bool validate()
		{
			// Every field is required, and each failure is appended to errMsg with a leading ";".
			// Unlike the other requests, this class has no head and no signature.
			bool flag = true;
			_errMsg = "";

            bool isTrue = !string.IsNullOrEmpty(_callbackUrl);
			if (!isTrue)
			{
				_errMsg += ";_callbackUrl is null";
				flag = false;
			}

            isTrue = !string.IsNullOrEmpty(_ipAddress);
			if (!isTrue)
			{
				_errMsg += ";_ipAddress is null";
				flag = false;
			}

            isTrue = !string.IsNullOrEmpty(_notifyUrl);
			if (!isTrue)
			{
				_errMsg += ";_notifyUrl is null";
				flag = false;
			}

            isTrue = !string.IsNullOrEmpty(_notifyEmail);
			if (!isTrue)
			{
				_errMsg += ";_notifyEmail is null";
				flag = false;
			}

            isTrue = !string.IsNullOrEmpty(_notifyMobile);
			if (!isTrue)
			{
				_errMsg += ";_notifyMobile is null";
				flag = false;
			}

			// Zero and negative amounts fail, as does any value under 0.01.
			isTrue = !(_amount < 0.01);
			if (!isTrue)
			{
				_errMsg += ";_amount is null";
				flag = false;
			}

            isTrue = !string.IsNullOrEmpty(_orderId);
			if (!isTrue)
			{
				_errMsg += ";_orderId is null";
				flag = false;
			}
			return flag;
		}
        #endregion

		/// <summary>
		/// A fresh instance fails validate on every field until all of them are set.
		/// </summary>
		public MerchantRefundReq()
		{
			_amount = 0.0;
			_callbackUrl = null;
			_errMsg = null;
			_ipAddress = null;
			_notifyEmail = null;
			_notifyMobile = null;
			_notifyUrl = null;
			_orderId = null;
		}
	}
}
