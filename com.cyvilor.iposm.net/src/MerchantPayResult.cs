using System;

namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// 支付结果（后台推送或查询交易），由 payResultToRes 填写；金额为元
    /// </summary>
    public class MerchantPayResult
    {
        /// <summary>
        /// payResult and queryOrder throw when the gateway result carries an errMsg, so any
        /// instance they return was built from a result whose errMsg was empty.
        /// </summary>
        private double _amount;
        private String _amtItem;
        private String _authorizeNo;
        private String _banks;
        private String _contractName;
        private String _errMsg;
        private String _invoiceTitle;
        private String _message;
        private String _mobile;
        private String _orderId;
        private String _payDate;
        private String _payNo;
        private String _reserved;
        private String _returnCode;
        private String _status;

        /// <summary>
        /// 金额（元）
        /// </summary>
        public double amount
        {
            // Amount is a double in yuan, so a value such as 0.1 is not exact. Pass it through
            // getAmountStrForFen to get whole fen back.
            get { return _amount; }
            set { _amount = value; }
        }

        /// <summary>
        /// 产品列表
        /// </summary>
        public String amtItem
        {
            get { return _amtItem; }
            set { _amtItem = value; }
        }

        /// <summary>
        /// 预授权号（预授权与担保交易）
        /// </summary>
        public String authorizeNo
        {
            get { return _authorizeNo; }
            set { _authorizeNo = value; }
        }

        /// <summary>
        /// 银行列表
        /// </summary>
        public String banks
        {
            get { return _banks; }
            set { _banks = value; }
        }

        /// <summary>
        /// 联系人姓名
        /// </summary>
        public String contractName
        {
            get { return _contractName; }
            set { _contractName = value; }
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
        /// 发票抬头
        /// </summary>
        public String invoiceTitle
        {
            get { return _invoiceTitle; }
            set { _invoiceTitle = value; }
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
        /// 联系电话
        /// </summary>
        public String mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }

        /// <summary>
        /// 订单号
        /// </summary>
        public String orderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }

        /// <summary>
        /// 支付时间
        /// </summary>
        public String payDate
        {
            get { return _payDate; }
            set { _payDate = value; }
        }

        /// <summary>
        /// 支付号（其余交易类型）
        /// </summary>
        public String payNo
        {
            get { return _payNo; }
            set { _payNo = value; }
        }

        /// <summary>
        /// 商户私有域
        /// </summary>
        public String reserved
        {
            get { return _reserved; }
            set { _reserved = value; }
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
        /// 订单状态（SUCCESS 为支付成功）
        /// </summary>
        public String status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
