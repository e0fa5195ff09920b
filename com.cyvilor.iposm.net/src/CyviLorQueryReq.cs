namespace com.cyvilor.iposm.net
{
	/// <summary> 构建 IPosM查询信息
	/// 
	/// </summary>
	
	public class CyviLorQueryReq:CyviLorReqBase
	{
		
		private string _orderId;
		
		public CyviLorQueryReq()
		{
			_head = new CyviLorHeadReq();
		}
		
		/// <summary>
		/// The parameter is named here, while getSource adds only the bare value after the head's
		/// source.
		/// </summary>
		public override string getReqString()
		{
			return _head.getReqString() + "&orderId=" + _orderId;
		}
		
		/// <summary>
		/// This does not validate first. A null orderId adds nothing to the signed text.
		/// </summary>
		public override string getSource()
		{
			return _head.getSource() + _orderId;
		}
		
		/// <summary>
		/// Every failed check is appended with a leading ";", so one call reports all missing
		/// fields. The head's errMsg is appended even when the head passes.
		/// </summary>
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

            isTrue = !string.IsNullOrEmpty(_orderId);
			if (!isTrue)
			{
				_errMsg += ";_orderId is null";
				flag = false;
			}
			return flag;
		}
		/// <summary> 设置  订单号  。
		/// </summary>
		/// <param name="orderId ">订单号
		/// 
		/// </param>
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
	}
}
