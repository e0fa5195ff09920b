namespace com.cyvilor.iposm.net
{
	/// 退款请求返回报文
	public class MerchantRefundRes
	{
		/// <summary>
		/// This only holds a refund reply. Nothing here parses it or checks its values.
		/// </summary>
		private double _amount;
		private string _errMsg;
		private string _message;
		private string _orderId;
		private string _returnCode;
		private string _status;

		public double amount
        {
			set
            {
				 _amount = value;
			}
			get
            {
				return  _amount;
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
				return  _errMsg;
			}
		}
		public string message
        {
			set
            {
				 _message = value;
			}
			get
            {
				return  _message;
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
				return  _orderId;
			}
		}
		public string returnCode
        {
			set
            {
				 _returnCode = value; 
			}
			get
            {
				return  _returnCode;
			}
		}
		public string status
        {
			set
            {
				 _status = value;
			}
			get
            {
				return  _status;
			}
		}


        #region 构造函数
		/// <summary>
		/// Until they are set, amount reads 0.0 and every string reads null.
		/// </summary>
		public MerchantRefundRes()
		{
			_amount = 0.0;
            _errMsg = null;
            _message = null;
            _orderId = null;
            _returnCode = null;
            _status = null;
		}
        #endregion

	}
}
