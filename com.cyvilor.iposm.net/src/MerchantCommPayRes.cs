using System;

namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// 基本业务处理结果返回类
    /// </summary>
    public class MerchantCommPayRes
    {
        /// <summary>
        /// Has no head or hmac, unlike CyviLorResBase subclasses, so none of these fields can be
        /// verified here. Every value is stored as a raw string.
        /// </summary>
        private String _status;

        private String _returnCode;

        private String _errMsg;

        private String _message;

        /// <summary>
        /// 交易状态
        /// </summary>
        public String status
        {
            get { return _status; }
            set { _status = value; }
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
        /// 错误信息
        /// </summary>
        public String errMsg
        {
            get { return _errMsg; }
            set { _errMsg = value; }
        }

        /// <summary>
        /// 返回信息
        /// </summary>
        public String message
        {
            get { return _message; }
            set { _message = value; }
        }
    }
}
