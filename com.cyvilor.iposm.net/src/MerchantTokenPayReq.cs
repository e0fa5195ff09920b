/*
 * Collects the merchant's input for an order payment without a user token and checks it before
 * ConvertUtil.payToOrder builds the gateway order, which is sent with an empty userToken. The
 * class mirrors MerchantCommPayReq except for the missing userToken and a looser period rule.
 * validate rewrites errMsg with one entry per failed rule.
 */
using com.cyvilor.iposm.net.enumtype;

namespace com.cyvilor.iposm.net
{
	public class MerchantTokenPayReq
	{
		private double _amount;
		private string _callbackUrl;
		/// <summary>
		/// Defaults are CNY and DAY, with both flags false. payToOrder sends currency by name and
		/// periodUnit as its numeric value.
		/// </summary>
		private CurrencyEnum _currency = CurrencyEnum.CNY;
		private bool _deliverFlag = false;
		private string _errMsg;
		private bool _invoiceFlag = false;
		private string _ipAddress;
		private string _notifyEmail;
		private string _notifyMobile;
		private string _notifyUrl;
		private string _orderDate;
		private string _orderId;
		/// <summary>
		/// Not checked by validate, so 0 or a negative count passes, and payToOrder sends it as
		/// text, for example 0 as "0".
		/// </summary>
		private int _period;
		private PeriodUnitEnum _periodUnit = PeriodUnitEnum.DAY;
		private string _productDesc;
		private string _productId;
		private string _productName;
		/// <summary>
		/// Copied unchecked into the order's reserved field.
		/// </summary>
		private string _reserved;
		/// <summary>
		/// Runs eleven checks without stopping at the first failure and returns true only if none
		/// failed. reserved, currency, the two flags, period and periodUnit are not checked.
		/// </summary>
		public bool validate()
		{
			bool res = true;
			// Cleared first so that messages from an earlier call do not carry over.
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
			// Amounts below 0.01 fail, so 0.009 fails and 0.01 passes. The message reads "is null"
			// for this number too.
			if (_amount < 0.01) 
			{
				_errMsg += ";_amount is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_orderDate)) 
			{
				_errMsg += ";_orderDate is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_orderId)) 
			{
				_errMsg += ";_orderId is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_productDesc)) 
			{
				_errMsg += ";_productDesc is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_productId)) 
			{
				_errMsg += ";_productId is null";
				res = false;
			}
			if (string.IsNullOrEmpty(_productName)) 
			{
				_errMsg += ";_productName is null";
				res = false;
			}
			return res;
		}
		public double amount
		{
			get
			{
				return _amount;
			}
			set
			{
				_amount = value;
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
		public CurrencyEnum currency
		{
			get
			{
				return _currency;
			}
			set
			{
				_currency = value;
			}
		}
		public bool deliverFlag
		{
			get
			{
				return _deliverFlag;
			}
			set
			{
				_deliverFlag = value;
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
		public bool invoiceFlag
		{
			get
			{
				return _invoiceFlag;
			}
			set
			{
				_invoiceFlag = value;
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
		public string orderDate
		{
			get
			{
				return _orderDate;
			}
			set
			{
				_orderDate = value;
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
		public int period
		{
			get
			{
				return _period;
			}
			set
			{
				_period = value;
			}
		}
		public PeriodUnitEnum periodUnit
		{
			get
			{
				return _periodUnit;
			}
			set
			{
				_periodUnit = value;
			}
		}
		public string productDesc
		{
			get
			{
				return _productDesc;
			}
			set
			{
				_productDesc = value;
			}
		}
		public string productId
		{
			get
			{
				return _productId;
			}
			set
			{
				_productId = value;
			}
		}
		public string productName
		{
			get
			{
				return _productName;
			}
			set
			{
				_productName = value;
			}
		}
		public string reserved
		{
			get
			{
				return _reserved;
			}
			set
			{
				_reserved = value;
			}
		}
	}
}
