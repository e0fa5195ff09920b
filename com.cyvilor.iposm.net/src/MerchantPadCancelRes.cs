/*
 * Plain result holder for a void. ConvertUtil.padCancelResMerToHi fills message and returnCode
 * from the reply head and status from its body.
 */
namespace com.cyvilor.iposm.net
{
	public class MerchantPadCancelRes
	{
		private string _errMsg;
		private string _message;
		private string _returnCode;
		private string _status;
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
