namespace com.cyvilor.iposm.net
{
	/// <summary> 构建 IPosMPADOK体
	/// 
	/// </summary>
	
	public class CyviLorPadOKReq:CyviLorReqBase
	{
		/// <summary>
		/// All three fields are required by validate. They are signed in the order amount,
		/// authorizeNo, completeFlag, the same order as in the query string.
		/// </summary>
		private string _amount;
		private string _authorizeNo;
		private string _completeFlag;
		
		public CyviLorPadOKReq()
		{
			_head = new CyviLorHeadReq();
		}
		
		public override string getReqString()
		{
			return _head.getReqString() + "&amount=" + _amount + "&authorizeNo=" + _authorizeNo + "&completeFlag=" + _completeFlag;
		}
		
		public override string getSource()
		{
			// Values are joined without names or separators. For example, amount "100",
			// authorizeNo "7" and completeFlag "1" give "...10071". This does not validate first,
			// and a null field adds nothing, so run validate before genHmac.
			return _head.getSource() + _amount + _authorizeNo + _completeFlag;
		}
		
		public override bool validate()
		{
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

            isTrue = !string.IsNullOrEmpty(_amount);
			if (!isTrue)
			{
				_errMsg += ";_amount is null";
				flag = false;
			}

            isTrue = !string.IsNullOrEmpty(_authorizeNo);
			if (!isTrue)
			{
				_errMsg += ";_authorizeNo is null";
				flag = false;
			}

            // Only a non-empty value is checked. The documented 0 and 1 values are not enforced.
            isTrue = !string.IsNullOrEmpty(_completeFlag);
			if (!isTrue)
			{
				_errMsg += ";_completeFlag is null";
				flag = false;
			}
			return flag;
		}
		/// <summary> 设置  金额  。
		/// </summary>
		/// <param name="amount ">订单金额
		/// 
		/// </param>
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
		/// <summary> 设置  预授权单号  。
		/// </summary>
		/// <param name="authorizeNo ">预授权时返回的单号
		/// 
		/// </param>
		public string authorizeNo
		{
			set
			{
				_authorizeNo = value;
			}
			
			get
			{
				return _authorizeNo;
			}
			
		}
		/// <summary> 设置  订单是否全额
		/// </summary>
		/// <param name="completeFlag ">订单是否全额 0-非全额 1-全额
		/// 
		/// </param>
		public string completeFlag
		{
			set
			{
				_completeFlag = value;
			}
			
			get
			{
				return _completeFlag;
			}
			
		}
	}
}
