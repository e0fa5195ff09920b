namespace com.cyvilor.iposm.net
{
	/// <summary> 构建 IPosMPADCANCEL体
	/// 
	/// </summary>
	
	public class CyviLorPadCancelReq:CyviLorReqBase
	{
		
		private string _authorizeNo;
		
		public CyviLorPadCancelReq()
		{
			_head = new CyviLorHeadReq();
		}
		
		/// <summary>
		/// The query string names the parameter, while the signed source holds only its value after
		/// the head's source.
		/// </summary>
		public override string getReqString()
		{
			return _head.getReqString() + "&authorizeNo=" + _authorizeNo;
		}
		
		/// <summary>
		/// There is no validation here, so a null authorizeNo leaves just the head's source to be
		/// signed.
		/// </summary>
		public override string getSource()
		{
			return _head.getSource() + _authorizeNo;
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

            // An empty string fails the same way as null.
            isTrue = !string.IsNullOrEmpty(_authorizeNo);
			if (!isTrue)
			{
				_errMsg += ";_authorizeNo is null";
				flag = false;
			}
			return flag;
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
	}
}
