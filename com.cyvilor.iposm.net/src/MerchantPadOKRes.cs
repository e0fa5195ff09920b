/*
 * Plain result holder for a capture. ConvertUtil.padOKResMerToHi fills authorizeNo and status from
 * the reply body and message and returnCode from its head.
 */
namespace com.cyvilor.iposm.net
{
	public class MerchantPadOKRes
	{
		private string _authorizeNo;
		private string _errMsg;
		private string _message;
		private string _returnCode;
		private string _status;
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
		public string status
		{
			get
			{
				return _status;
			}
			set
			{
				_status = value;
			}
		}
	}
}
