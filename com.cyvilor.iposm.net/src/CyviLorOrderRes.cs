using System;
using System.Text;
using System.Collections;

namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// Order response, filled from key=value text by parseSource. The field order in getSource is
    /// what gets signed.
    /// </summary>
    public class CyviLorOrderRes : CyviLorResBase
    {
        private String _amount;		// 产品金额
        private String _amtItem;		// 产品列表
        private String _banks;		// 银行列表
        private String _contractName;	// 联系人姓名
        private String _invoiceTitle;	// 发票抬头
        private String _mobile;		// 联系电话
        private String _orderId;		// 订单号
        private String _payDate;		// 支付时间
        private String _reserved;		// 保留域
        private String _status;		// 订单状态

        /// <summary>
        /// The signing source depends on head.version. "1.0.1" appends amtItem last, "1.0.0" leaves
        /// it out, and any other version gives an empty string. head and head.version must be
        /// non-null before this is called.
        /// </summary>
        public override String getSource()
        {
            String str = "";
            if (head.version.Equals("1.0.1"))
            {
                str = head.getSource() + _amount + _banks + _contractName
                         + _invoiceTitle + _mobile + _orderId + _payDate + _reserved + _status + _amtItem;
            }
            if (head.version.Equals("1.0.0"))
            {
                str = head.getSource() + _amount + _banks + _contractName
                         + _invoiceTitle + _mobile + _orderId + _payDate + _reserved + _status;
            }
            return str;
        }

        /// <summary>
        /// Replaces head on every call. A key missing from the map leaves that field null, since
        /// the Hashtable indexer returns null. Always returns true.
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
            _amount = (String)map["amount"];
            _amtItem = (String)map["amtItem"];
            _banks = (String)map["banks"];
            _contractName = (String)map["contractName"];
            _invoiceTitle = (String)map["invoiceTitle"];
            _mobile = (String)map["mobile"];
            _orderId = (String)map["orderId"];
            _payDate = (String)map["payDate"];
            _reserved = (String)map["reserved"];
            _status = (String)map["status"];
            return true;
        }

        /// <summary>
        /// Takes the bytes from the machine's default code page and decodes them as UTF-8, so the
        /// result depends on the host's settings.
        /// </summary>
        public static String utf8togbk(String source)
        {
            byte[] utf8bytes = Encoding.Default.GetBytes(source);
            return Encoding.UTF8.GetString(utf8bytes);
        }

        public String amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        public String amtItem
        {
            get { return _amtItem; }
            set { _amtItem = value; }
        }

        public String banks
        {
            get { return _banks; }
            set { _banks = value; }
        }

        public String contractName
        {
            get { return _contractName; }
            set { _contractName = value; }
        }

        public String invoiceTitle
        {
            get { return _invoiceTitle; }
            set { _invoiceTitle = value; }
        }

        public String mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }

        public String orderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }

        public String payDate
        {
            get { return _payDate; }
            set { _payDate = value; }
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
