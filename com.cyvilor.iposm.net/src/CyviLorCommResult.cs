using System;
using System.Collections;

namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// 基本业务处理结果返回类
    /// </summary>
    public class CyviLorCommResult : CyviLorResBase
    {
        private String _amount;

        private String _orderId;

        private String _reserved;

        private String _status;

        /// <summary>
        /// Order is head source, then amount, orderId, reserved and status. verifyHmac checks this
        /// string, so the order must match the signed field order. Null fields add nothing. head
        /// must be set first.
        /// </summary>
        public override String getSource() {
            return head.getSource() + _amount + _orderId + _reserved + _status;
        }

        /// <summary>
        /// Replaces head with a fresh instance on every call. Absent keys come back as null from
        /// the Hashtable. The result is always true, even if nothing parsed.
        /// </summary>
        public override Boolean parseSource(String source) {
            Hashtable table = IPosMUtil.parseStringToMap(source);
            head = new CyviLorHeadRes();
            head.hmac = (String)table["hmac"];
            head.merchantId = (String)table["merchantId"];
            head.message = (String)table["message"];
            head.payNo = (String)table["payNo"];
            head.requestId = (String)table["requestId"];
            head.returnCode = (String)table["returnCode"];
            head.serverCert = (String)table["serverCert"];
            head.signType = (String)table["signType"];
            head.type = (String)table["type"];
            head.version = (String)table["version"];

           _amount= (String)table["amount"];
            _orderId = (String)table["orderId"];
            _reserved = (String)table["reserved"];
            _status = (String)table["status"];

            return true;

        }

        public String amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        public String orderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }

        public String reserved
        {
            get { return _reserved; }
            set { _reserved = value; }
        }

        public String status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
