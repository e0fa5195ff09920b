using System;

namespace com.cyvilor.iposm.net
{
    public abstract class CyviLorResBase {
        private CyviLorHeadRes _head;

        private String _retCode;

        private String _errMsg;

        public CyviLorHeadRes head {
            get {
                return this._head;
            }
            set{
                this._head = value;
            }
        }

        public String retCode {
            get {
                return this._retCode; 
            }
            set{
                this._retCode = value;
            }
        }

        public String errMsg {
            get {
                return this._errMsg; 
            }
            set{
                this._errMsg = value;
            }
        }

        /// <summary>
        /// Requires head to be set. An empty source or a thrown check returns false and appends
        /// ";reason" to errMsg. A null errMsg becomes ";reason".
        /// </summary>
        public Boolean verifyHmac(String signKey) {
            String source = getSource();
            if(String.IsNullOrEmpty(source)){
                _errMsg += ";source is null";
                return false;
            }
            Boolean isVerify = false;
            try {
                isVerify = IPosMUtil.verifyHmac(source, _head.hmac, _head.signType, signKey, _head.serverCert);
            } catch (Exception e) {
                _errMsg += ";" + e.Message;
            }
            return isVerify;
        }
        /// <summary>
        /// Must give exactly the field sequence the hmac was computed over.
        /// </summary>
        public abstract String getSource();

        public abstract Boolean parseSource(String source);
    }

}
