using System;

namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// Each call signs the request with the global settings, sends it, parses the reply and
    /// verifies the reply with signKey.
    /// </summary>
    public class TransactionUtil
    {
        public CyviLorCommResult commRequest(CyviLorOrderReq order)
        {
            GlobalParam _globalParam = GlobalParam.getInstance();

            CyviLorCommResult _cyviLorCommResult = new CyviLorCommResult();

            // Signing has to happen before getReqString, because the request string carries the
            // hmac that genHmac sets.
            bool bRet = order.genHmac(_globalParam.signKey, _globalParam.merchantCertPath, _globalParam.password);
            string reqData = order.getReqString();
            CommUtil commUtil = new CommUtil();
            Console.WriteLine("commUrl=" + _globalParam.commUrl);
            Console.WriteLine("reqData=" + reqData);
            string recv = IPosMUtil.httpRequest(_globalParam.commUrl, reqData);
            Console.WriteLine("recv=" + recv);
            // The reply is parsed before it is verified. On a mismatch, the object still holds the
            // parsed fields, so callers must check errMsg before using them.
            bRet = _cyviLorCommResult.parseSource(recv);

            if (!_cyviLorCommResult.verifyHmac(_globalParam.signKey))
            {
                // The trailing digit shows which call failed: 1 token, 2 parseOrderRequest, 3
                // commRequest, 4 queryOrder, 5 refund, 6 padOK, 7 padCancel.
                _cyviLorCommResult.errMsg = "签名校验不通过3";
                return _cyviLorCommResult;
            }

            return _cyviLorCommResult;
        }

        public CyviLorPadCancelRes padCancel(CyviLorPadCancelReq pad)
        {
            GlobalParam _globalParam = GlobalParam.getInstance();

            CyviLorPadCancelRes _cyviLorPadCancelRes = new CyviLorPadCancelRes();

            bool bRet = pad.genHmac(_globalParam.signKey, _globalParam.merchantCertPath, _globalParam.password);
            string reqData = pad.getReqString();
            CommUtil commUtil = new CommUtil();
            Console.WriteLine("commUrl=" + _globalParam.commUrl);
            Console.WriteLine("reqData=" + reqData);
            string recv = IPosMUtil.httpRequest(_globalParam.commUrl, reqData);
            Console.WriteLine("recv=" + recv);
            bRet = _cyviLorPadCancelRes.parseSource(recv);

            if (!_cyviLorPadCancelRes.verifyHmac(_globalParam.signKey))
            {
                _cyviLorPadCancelRes.errMsg = "签名校验不通过7";
                return _cyviLorPadCancelRes;
            }

            return _cyviLorPadCancelRes;
        }

        public CyviLorPadOKRes padOK(CyviLorPadOKReq pad)
        {
            GlobalParam _globalParam = GlobalParam.getInstance();

            CyviLorPadOKRes _cyviLorPadOKRes = new CyviLorPadOKRes();

            bool bRet = pad.genHmac(_globalParam.signKey, _globalParam.merchantCertPath, _globalParam.password);
            string reqData = pad.getReqString();
            CommUtil commUtil = new CommUtil();
            Console.WriteLine("commUrl=" + _globalParam.commUrl);
            Console.WriteLine("reqData=" + reqData);
            string recv = IPosMUtil.httpRequest(_globalParam.commUrl, reqData);
            Console.WriteLine("recv=" + recv);
            bRet = _cyviLorPadOKRes.parseSource(recv);

            if (!_cyviLorPadOKRes.verifyHmac(_globalParam.signKey))
            {
                _cyviLorPadOKRes.errMsg = "签名校验不通过6";
                return _cyviLorPadOKRes;
            }

            return _cyviLorPadOKRes;
        }

        /// <summary>
        /// Parses text handed in by the caller, with no network call. The only check is the
        /// signature.
        /// </summary>
        public CyviLorOrderRes parseOrderRequest(String source) {
            GlobalParam _globalParam = GlobalParam.getInstance();
            Console.Write("ABC");

		    CyviLorOrderRes _cyviLorOrderRes = new CyviLorOrderRes();
		    _cyviLorOrderRes.parseSource(source);

		    if(!_cyviLorOrderRes.verifyHmac(_globalParam.signKey)){
			    _cyviLorOrderRes.errMsg = "签名校验不通过2";
			    return _cyviLorOrderRes;
		    }

		    return _cyviLorOrderRes;
	    }

        public CyviLorOrderRes queryOrder(CyviLorQueryReq query)
        {
            GlobalParam _globalParam = GlobalParam.getInstance();

            CyviLorOrderRes _cyviLorOrderRes = new CyviLorOrderRes();

            bool bRet = query.genHmac(_globalParam.signKey, _globalParam.merchantCertPath, _globalParam.password);
            string reqData = query.getReqString();
            CommUtil commUtil = new CommUtil();
            Console.WriteLine("commUrl=" + _globalParam.commUrl);
            Console.WriteLine("reqData=" + reqData);
            string recv = IPosMUtil.httpRequest(_globalParam.commUrl, reqData);
            Console.WriteLine("recv=" + recv);

            // Only queryOrder stops on an empty reply. In that case it returns before parsing and
            // before signature verification.
            if (string.IsNullOrEmpty(recv))
            {
                _cyviLorOrderRes.errMsg = "服务器没有返回！请重新操作！";
                return _cyviLorOrderRes;
            }

            bRet = _cyviLorOrderRes.parseSource(recv);

            if (!_cyviLorOrderRes.verifyHmac(_globalParam.signKey))
            {
                _cyviLorOrderRes.errMsg = "签名校验不通过4";
                return _cyviLorOrderRes;
            }

            return _cyviLorOrderRes;
        }

        public CyviLorRefundRes refund(CyviLorRefundReq refund)
        {
            GlobalParam _globalParam = GlobalParam.getInstance();

            CyviLorRefundRes _cyviLorRefundRes = new CyviLorRefundRes();

            bool bRet = refund.genHmac(_globalParam.signKey, _globalParam.merchantCertPath, _globalParam.password);
            string reqData = refund.getReqString();
            CommUtil commUtil = new CommUtil();
            Console.WriteLine("commUrl=" + _globalParam.commUrl);
            Console.WriteLine("reqData=" + reqData);
            string recv = IPosMUtil.httpRequest(_globalParam.commUrl, reqData);
            Console.WriteLine("recv=" + recv);
            bRet = _cyviLorRefundRes.parseSource(recv);

            if (!_cyviLorRefundRes.verifyHmac(_globalParam.signKey))
            {
                _cyviLorRefundRes.errMsg = "签名校验不通过5";
                return _cyviLorRefundRes;
            }

            return _cyviLorRefundRes;
        }

        /// <summary>
        /// The only call that stops before sending when genHmac returns false; it then sets retCode
        /// to "FAILED". It posts to tokenUrl rather than commUrl.
        /// </summary>
        public CyviLorToken tokenRequest(CyviLorOrderReq order)
        {
            CyviLorToken _cyviLorToken = new CyviLorToken();
            GlobalParam _globalParam = GlobalParam.getInstance();

            if (!order.genHmac(_globalParam.signKey, _globalParam.merchantCertPath, _globalParam.password))
            {
                _cyviLorToken.retCode = "FAILED";
                _cyviLorToken.errMsg = "genHmac failed";
                return _cyviLorToken;
            }

            string reqData = order.getReqString();
            CommUtil commUtil = new CommUtil();
            string recv = IPosMUtil.httpRequest(_globalParam.tokenUrl, reqData);
            bool bRet = _cyviLorToken.parseSource(recv);

            if (!_cyviLorToken.verifyHmac(_globalParam.signKey))
            {
                _cyviLorToken.errMsg = "签名校验不通过1";
                return _cyviLorToken;
            }

            return _cyviLorToken;
        }
    }
}
