using System;

namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// Refund request. The constructor creates its header, so callers fill the header fields
    /// instead of assigning a new header.
    /// </summary>
    public class CyviLorRefundReq : CyviLorReqBase
    {
        private String _amount;	// 产品金额
        private String _orderId;	// 订单号

        public CyviLorRefundReq()
        {
            _head = new CyviLorHeadReq();
        }

        /// <summary>
        /// amount and orderId follow the header fields, in the same order as in getSource.
        /// </summary>
        public override String getReqString()
        {
            return _head.getReqString()
                    + "&amount=" + _amount + "&orderId=" + _orderId;
        }

        /// <summary>
        /// The signing source is the header source, then amount, then orderId, with no separators.
        /// </summary>
        public override String getSource()
        {
            return _head.getSource() + _amount + _orderId;
        }

        /// <summary>
        /// Collects every failure. Because the header's errMsg is added after its own ';', the
        /// result looks like ";;_ipAddress is null;_amount is null".
        /// </summary>
        public override Boolean validate()
        {
            Boolean bRet = true;
            _errMsg = "";

            if (_head == null)
            {
                bRet = false;
                _errMsg += ";_head is null";
            }
            bRet &= _head.validate();
            _errMsg += ";" + _head.errMsg;

            if (string.IsNullOrEmpty(_amount))
            {
                _errMsg += ";_amount is null";
                bRet = false;
            }
            if (string.IsNullOrEmpty(_orderId))
            {
                _errMsg += ";_orderId is null";
                bRet = false;
            }
            return bRet;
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

    }
}
