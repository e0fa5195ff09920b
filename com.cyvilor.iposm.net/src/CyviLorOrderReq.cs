namespace com.cyvilor.iposm.net
{
	/// <summary> 构建 IPosM订单信息
	/// 
	/// </summary>
	
	public class CyviLorOrderReq:CyviLorReqBase
	{
		
		private string _allowNote;
		
		private string _amount;
		/// <summary> 设置  预授权模式  。
		/// </summary>
		/// <param name="authorizeMode ">预授权模式 0-正常交易 1-预授权
		/// 
		/// </param>
		private string _authorizeMode;
		/// <summary> 设置  交易币种  。
		/// </summary>
		/// <param name="currency ">交易币种
		/// 
		/// </param>
		private string _currency;
		/// <summary> 设置  发货标志  。
		/// </summary>
		/// <param name="deliverFlag ">发货标志 0-不发货 1-需要
		/// 
		/// </param>
		private string _deliverFlag;
		/// <summary> 设置  发票标志  。
		/// </summary>
		/// <param name="invoiceFlag ">发票标志  0-不开发票 1-需要发票
		/// 
		/// </param>
		private string _invoiceFlag;
		/// <summary> 设置  订单日期  。
		/// </summary>
		/// <param name="orderDate ">订单日期
		/// 
		/// </param>
		private string _orderDate;
		/// <summary> 设置  订单号  。
		/// </summary>
		/// <param name="orderId ">订单号
		/// 
		/// </param>
		
		private string _orderId;
		/// <summary> 设置  页面风格  。
		/// </summary>
		/// <param name="pageStyle ">页面风格 0 上下结构 1 左右结构
		/// 
		/// </param>
		private string _pageStyle;
		/// <summary> 设置  订单有效期  。
		/// </summary>
		/// <param name="period ">订单有效期
		/// 
		/// </param>
		private string _period;
		/// <summary> 设置  有效期单位  。
		/// </summary>
		/// <param name="periodUnit ">有效期单位
		/// 0年		1月
		/// 
		/// </param>
		private string _periodUnit;
		/// <summary> 设置  商品描述 。
		/// </summary>
		/// <param name="productDesc">商品描述 述
		/// 
		/// </param>
		private string _productDesc;
		/// <summary> 设置  商品号  。
		/// </summary>
		/// <param name="productId ">商品号
		/// 
		/// </param>
		private string _productId;
		/// <summary> 设置  商品名字 。
		/// </summary>
		/// <param name="productName ">商品名字 称
		/// 
		/// </param>
		private string _productName;
		/// <summary> 设置  商户私有域  。
		/// </summary>
		/// <param name="reserved ">商户私有域
		/// 
		/// </param>
		private string _reserved;
		/// <summary> 设置  用户编号  。
		/// </summary>
		/// <param name="userToken ">用户编号
		/// 
		/// </param>
		
		private string _userToken;
		/// <summary> 设置  默认支付方式  。
		/// </summary>
		/// <param name="banks ">默认支付方式
		/// 
		/// </param>
		private string _banks;
		
		public CyviLorOrderReq()
		{
			_head = new CyviLorHeadReq();
		}
		
		/// <summary>
		/// Parameters are listed in the same field order that getSource signs. Optional fields left
		/// null still appear as empty "name=" pairs.
		/// </summary>
		public override string getReqString()
		{
			return _head.getReqString() + "&allowNote=" + _allowNote + "&amount=" + _amount + "&authorizeMode=" + _authorizeMode + "&banks=" + _banks + "&currency=" + _currency + "&deliverFlag=" + _deliverFlag + "&invoiceFlag=" + _invoiceFlag + "&orderDate=" + _orderDate + "&orderId=" + _orderId + "&pageStyle=" + _pageStyle + "&period=" + _period + "&periodUnit=" + _periodUnit + "&productDesc=" + _productDesc + "&productId=" + _productId + "&productName=" + _productName + "&reserved=" + _reserved + "&userToken=" + _userToken;
		}
		
		/// <summary>
		/// This runs validate first and returns "" when it fails, so genHmac returns false. Because
		/// validate resets errMsg, the reported reasons are those of this check.
		/// </summary>
		public override string getSource()
		{
			string sRet = "";
            bool isTrue = validate();
			if (!isTrue)
			{
				return sRet;
			}
			// Values are joined without names or separators. For example, allowNote "1" and amount
			// "100" give "1100". Reordering these lines changes the signature, so keep the order
			// the same as in getReqString.
			sRet = _head.getSource();
			sRet += _allowNote;
			sRet += _amount;
			sRet += _authorizeMode;
			// banks may be null and then adds nothing, like pageStyle, period, reserved and
			// userToken.
			sRet += _banks;
			sRet += _currency;
			sRet += _deliverFlag;
			sRet += _invoiceFlag;
			sRet += _orderDate;
			sRet += _orderId;
			sRet += _pageStyle;
			sRet += _period;
			sRet += _periodUnit;
			sRet += _productDesc;
			sRet += _productId;
			sRet += _productName;
			sRet += _reserved;
			sRet += _userToken;
			return sRet;
		}
		
		/// <summary> 校验输入参数的合法性
		/// 
		/// <returns> 成功：true 
		/// <br/>失败：false 
		/// <br/> 
		/// </returns>
		/// </summary>
		public override bool validate()
		{
			// pageStyle, period, banks, reserved and userToken are not checked. All other fields
			// must be non-empty, and an empty string fails the same way as null.
			bool flag = true;
			_errMsg = "";
            bool isTrue = (_head != null);
			if (!isTrue)
			{
				flag = false;
				_errMsg += ";_head is null";
			}
			else
			{
				flag &= _head.validate();
				_errMsg += ";" + _head.errMsg;
			}

            isTrue = (!string.IsNullOrEmpty(_allowNote));
			if (!isTrue)
			{
				_errMsg += ";_allowNote is null";
				flag = false;
			}

            isTrue = !string.IsNullOrEmpty(_amount);
			if (!isTrue)
			{
				_errMsg += ";_amount is null";
				flag = false;
			}

            isTrue = !string.IsNullOrEmpty(_authorizeMode);
			if (!isTrue)
			{
				_errMsg += ";_authorizeMode is null";
				flag = false;
			}

            isTrue = !string.IsNullOrEmpty(_currency);
			if (!isTrue)
			{
				_errMsg += ";_currency is null";
				flag = false;
			}

            isTrue = !string.IsNullOrEmpty(_deliverFlag);
			if (!isTrue)
			{
				_errMsg += ";_deliverFlag is null";
				flag = false;
			}

            isTrue = !string.IsNullOrEmpty(_invoiceFlag);
			if (!isTrue)
			{
				_errMsg += ";_invoiceFlag is null";
				flag = false;
			}

            isTrue = !string.IsNullOrEmpty(_orderDate);
			if (!isTrue)
			{
				_errMsg += ";_orderDate is null";
				flag = false;
			}

            isTrue = !string.IsNullOrEmpty(_orderId);
			if (!isTrue)
			{
				_errMsg += ";_orderId is null";
				flag = false;
			}

            // periodUnit is required even though period itself is not checked.
            isTrue = !string.IsNullOrEmpty(_periodUnit);
			if (!isTrue)
			{
				_errMsg += ";_periodUnit is null";
				flag = false;
			}

            isTrue = !string.IsNullOrEmpty(_productDesc);
			if (!isTrue)
			{
				_errMsg += ";_productDesc is null";
				flag = false;
			}

            isTrue = !string.IsNullOrEmpty(_productId);
			if (!isTrue)
			{
				_errMsg += ";_productId is null";
				flag = false;
			}

            isTrue = !string.IsNullOrEmpty(_productName);
			if (!isTrue)
			{
				_errMsg += ";_productName is null";
				flag = false;
			}
			return flag;
		}
		
		public string allowNote
		{
			set
			{
				_allowNote = value;
			}
			
			get
			{
				return _allowNote;
			}
			
		}
		
		public string amount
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
		
		public string authorizeMode
		{
			set
			{
				_authorizeMode = value;
			}
			
			get
			{
				return _authorizeMode;
			}
			
		}
		
		public string banks
		{
			set
			{
				_banks = value;
			}
			
			get
			{
				return _banks;
			}
			
		}
		
		
		public string currency
		{
			set
			{
				_currency = value;
			}
			
			get
			{
				return _currency;
			}
			
		}
		
		
		public string deliverFlag
		{
			set
			{
				_deliverFlag = value;
			}
			
			get
			{
				return _deliverFlag;
			}
			
		}
		
		
		
		public string invoiceFlag
		{
			set
			{
				_invoiceFlag = value;
			}
			
			get
			{
				return _invoiceFlag;
			}
			
		}
		
		
		public string orderDate
		{
			set
			{
				_orderDate = value;
			}
			
			get
			{
				return _orderDate;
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
		
		public string pageStyle
		{
			set
			{
				_pageStyle = value;
			}
			
			get
			{
				return _pageStyle;
			}
			
		}
		
		public string period
		{
			set
			{
				_period = value;
			}
			
			get
			{
				return _period;
			}
			
		}
		
		public string periodUnit
		{
			set
			{
				_periodUnit = value;
			}
			
			get
			{
				return _periodUnit;
			}
			
		}
		
		public string productDesc
		{
			set
			{
				_productDesc = value;
			}
			
			get
			{
				return _productDesc;
			}
			
		}
		
		public string productId
		{
			set
			{
				_productId = value;
			}
			
			get
			{
				return _productId;
			}
			
		}
		
		public string productName
		{
			set
			{
				_productName = value;
			}
			
			get
			{
				return _productName;
			}
			
		}

		public string reserved
		{
			set
			{
				_reserved = value;
			}
			
			get
			{
				return _reserved;
			}
			
		}
		
		
		public string userToken
		{
			set
			{
				_userToken = value;
			}
			
			get
			{
				return _userToken;
			}
			
		}
	}
}
