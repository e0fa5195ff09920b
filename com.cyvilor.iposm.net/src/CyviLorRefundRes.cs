/*
 * Parses and re-serializes a refund reply. The header fields go into a fresh CyviLorHeadRes, while
 * amount, orderId and status stay on this object.
 */
using System.Collections;
namespace com.cyvilor.iposm.net
{
	public class CyviLorRefundRes : CyviLorResBase
	{
		private string _amount;
		private string _orderId;
		private string _status;
		/// <summary>
		/// Appends amount, orderId and status after the head's source. head must be set first, for
		/// instance by parseSource, or this throws.
		/// </summary>
		public override string getSource()
		{
			return this.head.getSource() + this._amount + this._orderId + this._status;
		}
		/// <summary>
		/// Keys missing from the map read as null from the Hashtable and stay null. The method
		/// returns true whatever it finds.
		/// </summary>
		public override bool parseSource(string source)
		{
			Hashtable dic = IPosMUtil.parseStringToMap(source);
			this.head = new CyviLorHeadRes();
			this.head.hmac = (string)dic["hmac"];
			this.head.merchantId = (string)dic["merchantId"];
			this.head.message = (string)dic["message"];
			this.head.payNo = (string)dic["payNo"];
			this.head.requestId = (string)dic["requestId"];
			this.head.returnCode = (string)dic["returnCode"];
			this.head.serverCert = (string)dic["serverCert"];
			this.head.signType = (string)dic["signType"];
			this.head.type = (string)dic["type"];
			this.head.version = (string)dic["version"];
			this._amount = (string)dic["amount"];
			this._orderId = (string)dic["orderId"];
			this._status = (string)dic["status"];
			return true;
		}
		public string amount
		{
			get
			{
				return this._amount;
			}
			set
			{
				this._amount = value;
			}
		}
		public string orderId
		{
			get
			{
				return this._orderId;
			}
			set
			{
				this._orderId = value;
			}
		}
		public string status
		{
			get
			{
				return this._status;
			}
			set
			{
				this._status = value;
			}
		}
	}
}
