using System;
namespace com.cyvilor.iposm.net
{
	
	/// <summary>
	/// Base for signed requests. Subclasses supply the query string, the text to sign and the field
	/// checks, and genHmac stores the signature in the head's hmac field.
	/// </summary>
	public abstract class CyviLorReqBase
	{
		protected string _errMsg;
		protected CyviLorHeadReq _head;
		public abstract string getReqString();
		public abstract string getSource();
		public abstract bool validate();
		/// <summary>
		/// 生成签名域
		/// </summary>
		/// <param name="signKey"> 签名证书 </param>
		/// <param name="merchantCertPath"> 密钥证书 </param>
		/// <param name="password"> password. </param>
		public bool genHmac(string signKey, string merchantCertPath, string password)
		{
			string src = getSource();
			// An empty source returns false without signing and leaves hmac unchanged.
			if (string.IsNullOrEmpty(src))
			{
				return false;
			}
			try
			{
				_head.hmac = IPosMUtil.genHmac(src, _head.signType, signKey, merchantCertPath, password);
			}
			catch (System.Exception e)
			{
				// This appends rather than replaces, so messages left by validate are kept.
				_errMsg += ";" + e.Message;
				return false;
			}
			return true;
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

		public CyviLorHeadReq head
		{
			set
			{
				_head = value;
			}
			get
			{
				return _head;
			}
		}

		
		protected CyviLorReqBase()
		{
		}
	}
	
}
