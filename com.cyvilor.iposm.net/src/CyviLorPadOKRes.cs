using System;
using System.Collections;


namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// Response carrying an authorization number and a status.
    /// </summary>
    public class CyviLorPadOKRes : CyviLorResBase
    {
        private String _authorizeNo;	// 预授权交易号
        private String _status;

        public override String getSource()
        {
            // authorizeNo must come before status. Swapping them changes the signed string and
            // verification fails.
            return head.getSource() + _authorizeNo + _status;
        }

        /// <summary>
        /// Builds a new head on every call. Absent keys stay null, and the return value is always
        /// true.
        /// </summary>
        public override Boolean parseSource(String source)
        {
            Hashtable map = IPosMUtil.parseStringToMap(source);

            head = new CyviLorHeadRes();
            head.hmac = (String)map["hmac"];
            head.merchantId = (String)map["merchantId"];
            head.message = (String)map["message"];
            head.payNo = (String)map["payNo"];
            head.requestId = (String)map["requestId"];
            head.returnCode = (String)map["returnCode"];
            head.serverCert = (String)map["serverCert"];
            head.signType = (String)map["signType"];
            head.type = (String)map["type"];
            head.version = (String)map["version"];
            _authorizeNo = (String)map["authorizeNo"];
            _status = (String)map["status"];
            return true;
        }

        public String authorizeNo
        {
            get { return _authorizeNo; }
            set { _authorizeNo = value; }
        }

        public String status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
