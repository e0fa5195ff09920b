using System;

namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// 令牌支付请求返回类（tokenToRes 由网关应答填写）
    /// </summary>
    public class MerchantTokenPayRes
    {
        private String _sessionid;

        private String _returnCode;

        private String _message;

        /// <summary>
        /// The token methods throw when the gateway token carries an errMsg, so an instance they
        /// return was built from a token whose errMsg was empty.
        /// </summary>
        private String _errMsg;

        /// <summary>
        /// 网关会话号
        /// </summary>
        public String sessionid
        {
            get { return _sessionid; }
            set { _sessionid = value; }
        }

        /// <summary>
        /// 响应码
        /// </summary>
        public String returnCode
        {
            get { return _returnCode; }
            set { _returnCode = value; }
        }

        /// <summary>
        /// 返回信息
        /// </summary>
        public String message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public String errMsg
        {
            get { return _errMsg; }
            set { _errMsg = value; }
        }
    }
}
