using System;
namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// Request header shared by the request types. It builds both the wire string and the signing
    /// source from the same fields.
    /// </summary>
    public class CyviLorHeadReq
    {
        private String _callbackUrl;	// 返回URL
        private String _hmac;			// 签名
        private String _ipAddress;	// 客户端IP地址
        private String _merchantCert;	// 商户证书
        private String _merchantId;	// 商户号
        private String _notifyEmail;	// 通知EMAIL
        private String _notifyMobile;	// 通知手机号
        private String _notifyUrl;	// 通知URL
        private String _requestId;	// 请求流水号
        private String _signType;		// 签名类型

        private String _type;			// 业务类型
        private String _version;		// 版本号
        private String _errMsg;
        /// <summary>
        /// Writes every field as key=value joined by '&amp;', with values inserted as they are. A
        /// null field gives an empty value, e.g. "callbackUrl=&amp;hmac=...". Unlike getSource, it
        /// includes hmac and merchantCert.
        /// </summary>
        public String getReqString()
        {
            String str = "";
            return str + "callbackUrl=" + _callbackUrl + "&hmac="
                     + _hmac + "&ipAddress=" + _ipAddress
                     + "&merchantCert=" + _merchantCert + "&merchantId="
                     + _merchantId + "&notifyUrl=" + _notifyUrl
                     + "&notifyEmail=" + _notifyEmail + "&notifyMobile="
                     + _notifyMobile + "&requestId=" + _requestId + "&signType="
                     + _signType + "&type=" + _type + "&version=" + _version;
        }

        /// <summary>
        /// The signing source is the field values joined with no separators, in a fixed order. hmac
        /// and merchantCert are left out. Reordering or adding a field changes every signature.
        /// </summary>
        public String getSource()
        {
            // Any missing required field gives an empty source rather than a partial one.
            if (!validate())
            {
                return "";
            }
            String str = "";
            return str + _callbackUrl + _ipAddress + _merchantId + _notifyUrl
                    + _notifyEmail + _notifyMobile + _requestId + _signType + _type
                    + _version;
        }

        /// <summary>
        /// Clears errMsg and then checks every field, so all failures are reported together. For
        /// example: ";_ipAddress is null;_version is null". Empty strings count as missing.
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
            if (string.IsNullOrEmpty(_merchantId))
            {
                _errMsg += ";_merchantId is null";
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
            if (string.IsNullOrEmpty(_requestId))
            {
                _errMsg += ";_requestId is null";
                bRet = false;
            }
            if (string.IsNullOrEmpty(_signType))
            {
                _errMsg += ";_signType is null";
                bRet = false;
            }
            if (string.IsNullOrEmpty(_type))
            {
                _errMsg += ";_type is null";
                bRet = false;
            }
            if (string.IsNullOrEmpty(_version))
            {
                _errMsg += ";_version is null";
                bRet = false;
            }

            // merchantCert is required only when signType is exactly "RSA"; the comparison is
            // case-sensitive.
            if ("RSA".Equals(_signType) && string.IsNullOrEmpty(_merchantCert))
            {
                _errMsg += ";_merchantCert is null";
                bRet = false;
            }
            return bRet;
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

        public String hmac
        {
            get { return _hmac; }
            set { _hmac = value; }
        }

        public String ipAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        public String merchantCert
        {
            get { return _merchantCert; }
            set { _merchantCert = value; }
        }

        public String merchantId
        {
            get { return _merchantId; }
            set { _merchantId = value; }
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

        public String requestId
        {
            get { return _requestId; }
            set { _requestId = value; }
        }

        public String signType
        {
            get { return _signType; }
            set { _signType = value; }
        }

        public String type
        {
            get { return _type; }
            set { _type = value; }
        }

        public String version
        {
            get { return _version; }
            set { _version = value; }
        }
    }
}
