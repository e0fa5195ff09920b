using System;
using System.Collections;

namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// Token response. Its session id is the last part of the signed data.
    /// </summary>
    public class CyviLorToken : CyviLorResBase
    {
        private String _sessionid;

        public override String getSource()
        {
            return head.getSource() + _sessionid;
        }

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
            // This key is upper case, unlike the others. Hashtable lookups are case-sensitive by
            // default, so it must match exactly.
            _sessionid = (String)map["SESSIONID"];
            return true;
        }

        public String sessionid
        {
            get { return _sessionid; }
            set { _sessionid = value; }
        }

    }
}
