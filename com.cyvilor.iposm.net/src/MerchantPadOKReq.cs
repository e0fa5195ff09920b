using System;

namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// Merchant-side input for the authorization-number request. Unlike the string amounts
    /// elsewhere, amount is held as a Double.
    /// </summary>
    public class MerchantPadOKReq
    {
        private Double _amount;		// 金额
        private String _authorizeNo;	// 预授权交易号
        private String _callbackUrl;	// 返回URL
        private String _errMsg;		// 错误信息
        private String _ipAddress;	// 持卡人IP地址
        private String _notifyEmail;	// 通知EMAIL
        private String _notifyMobile;	// 通知手机号
        private String _notifyUrl;	// 通知URL

        /// <summary>
        /// Clears errMsg on every call and reports all failed checks, each prefixed with ';'.
        /// </summary>
        public Boolean validate()
        {
            Boolean bRet = true;
            _errMsg = "";

            if (string.IsNullOrEmpty(_callbackUrl))
            {
                _errMsg += ";_callbackUrl is null";
                bRet = false;
            }
            if (string.IsNullOrEmpty(_ipAddress))
            {
                _errMsg += ";_ipAddress is null";
                bRet = false;
            }
            if (string.IsNullOrEmpty(_notifyUrl))
            {
                _errMsg += ";_notifyUrl is null";
                bRet = false;
            }
            if (string.IsNullOrEmpty(_notifyEmail))
            {
                _errMsg += ";_notifyEmail is null";
                bRet = false;
            }
            if (string.IsNullOrEmpty(_notifyMobile))
            {
                _errMsg += ";_notifyMobile is null";
                bRet = false;
            }
            // amount must be at least 0.01. The default of 0 fails, so amount has to be set
            // explicitly. Negative amounts fail too.
            if (_amount < 0.01)
            {
                _errMsg += ";_amount is null";
                bRet = false;
            }
            if (string.IsNullOrEmpty(_authorizeNo))
            {
                _errMsg += ";_authorizeNo is null";
                bRet = false;
            }
            return bRet;
        }

        public Double amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        public String authorizeNo
        {
            get { return _authorizeNo; }
            set { _authorizeNo = value; }
        }

        public String callbackUrl
        {
            get { return _callbackUrl; }
            set { _callbackUrl = value; }
        }

        public String errMsg
        {
            get { return _errMsg; }
            set { _errMsg = value; }
        }

        public String ipAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        public String notifyEmail
        {
            get { return _notifyEmail; }
            set { _notifyEmail = value; }
        }

        public String notifyMobile
        {
            get { return _notifyMobile; }
            set { _notifyMobile = value; }
        }

        public String notifyUrl
        {
            get { return _notifyUrl; }
            set { _notifyUrl = value; }
        }

    }
}
