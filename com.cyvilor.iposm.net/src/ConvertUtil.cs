/*
 * Translates between the merchant-facing request and result objects and the CyviLor gateway
 * objects, in both directions. Every outgoing converter fills the same head block from two
 * sources. Per-call fields (callback, notify targets, IP) come from the merchant object.
 * Merchant-wide settings (merchant id, sign type, version, certificate) come from the GlobalParam
 * singleton, and IPosMUtil.getTicks supplies a fresh requestId. Each converter fixes head.type to
 * pick the operation, except the two order builders, which take it from the caller. Incoming
 * converters flatten head and body fields into one merchant result and turn string amounts back
 * with IPosMUtil.getAmountForYuan.
 */
using System;
namespace com.cyvilor.iposm.net
{
	public class ConvertUtil
	{
		/// <summary>
		/// Takes status and errMsg from the body and returnCode and message from result.head, so
		/// head must be set or the member access throws NullReferenceException.
		/// </summary>
		public static MerchantCommPayRes commToRes(CyviLorCommResult result)
		{
			return new MerchantCommPayRes
			{
				errMsg = result.errMsg,
				status = result.status,
				returnCode = result.head.returnCode,
				message = result.head.message
			};
		}
		/// <summary>
		/// Builds a DOVOID request that voids the authorization named by obj.authorizeNo; the
		/// callback and notify fields come from obj, the merchant identity from GlobalParam.
		/// </summary>
		public static CyviLorPadCancelReq padCancelReqMerToHi(MerchantPadCancelReq obj)
		{
			GlobalParam param = GlobalParam.getInstance();
			CyviLorPadCancelReq req = new CyviLorPadCancelReq();
			req.head.callbackUrl = obj.callbackUrl;
			req.head.ipAddress = obj.ipAddress;
			req.head.merchantId = param.merchantId;
			req.head.notifyEmail = obj.notifyEmail;
			req.head.notifyMobile = obj.notifyMobile;
			req.head.notifyUrl = obj.notifyUrl;
			// The requestId is generated here for each conversion, not taken from obj.
			req.head.requestId = IPosMUtil.getTicks();
			req.head.signType = param.signType;
			// The certificate is attached only when signType is exactly "RSA" (an ordinal,
			// case-sensitive compare); any other or empty sign type leaves merchantCert as the new
			// request had it. The same check appears in every outgoing converter in this class.
			if (!string.IsNullOrEmpty(param.signType) && param.signType.Equals("RSA")) 
			{
				req.head.merchantCert = IPosMUtil.GetPublicCertStr(param.merchantCertPath, param.password);
			}
			req.head.type = "DOVOID";
			req.head.version = param.version;
			req.authorizeNo = obj.authorizeNo;
			return req;
		}
		/// <summary>
		/// Copies message and returnCode from obj.head and status from the reply body.
		/// </summary>
		public static MerchantPadCancelRes padCancelResMerToHi(CyviLorPadCancelRes obj)
		{
			return new MerchantPadCancelRes
			{
				message = obj.head.message,
				returnCode = obj.head.returnCode,
				status = obj.status
			};
		}
		/// <summary>
		/// Builds a DOCAPTURE request against an earlier authorization, carrying the amount to
		/// capture.
		/// </summary>
		public static CyviLorPadOKReq padOKReqMerToHi(MerchantPadOKReq obj)
		{
			GlobalParam param = GlobalParam.getInstance();
			CyviLorPadOKReq req = new CyviLorPadOKReq();
			req.head.callbackUrl = obj.callbackUrl;
			req.head.ipAddress = obj.ipAddress;
			req.head.merchantId = param.merchantId;
			req.head.notifyEmail = obj.notifyEmail;
			req.head.notifyMobile = obj.notifyMobile;
			req.head.notifyUrl = obj.notifyUrl;
			req.head.requestId = IPosMUtil.getTicks();
			req.head.signType = param.signType;
			if (!string.IsNullOrEmpty(param.signType) && param.signType.Equals("RSA")) 
			{
				req.head.merchantCert = IPosMUtil.GetPublicCertStr(param.merchantCertPath, param.password);
			}
			req.head.type = "DOCAPTURE";
			req.head.version = param.version;
			// The double amount becomes the gateway's string form through
			// IPosMUtil.getAmountStrForFen; payResultToRes and refundResMerToHi use
			// getAmountForYuan for the reverse direction.
			req.amount = IPosMUtil.getAmountStrForFen(obj.amount);
			req.authorizeNo = obj.authorizeNo;
			// This converter always sends completeFlag as "0".
			req.completeFlag = "0";
			return req;
		}
		public static MerchantPadOKRes padOKResMerToHi(CyviLorPadOKRes obj)
		{
			return new MerchantPadOKRes
			{
				authorizeNo = obj.authorizeNo,
				message = obj.head.message,
				returnCode = obj.head.returnCode,
				status = obj.status
			};
		}
		/// <summary>
		/// Maps a MerchantCommPayReq to an order request whose head.type is chosen by the caller.
		/// It does not call pay.validate, so unchecked values pass straight through. It differs
		/// from payToOrder only in copying pay.userToken.
		/// </summary>
		public static CyviLorOrderReq payCommToOrder(MerchantCommPayReq pay, string type)
		{
			GlobalParam param = GlobalParam.getInstance();
			CyviLorOrderReq order = new CyviLorOrderReq();
			order.head.callbackUrl = pay.callbackUrl;
			order.head.ipAddress = pay.ipAddress;
			order.head.merchantId = param.merchantId;
			order.head.notifyEmail = pay.notifyEmail;
			order.head.notifyMobile = pay.notifyMobile;
			order.head.notifyUrl = pay.notifyUrl;
			order.head.requestId = IPosMUtil.getTicks();
			order.head.signType = param.signType;
			if (!string.IsNullOrEmpty(param.signType) && param.signType.Equals("RSA")) 
			{
				order.head.merchantCert = IPosMUtil.GetPublicCertStr(param.merchantCertPath, param.password);
			}
			order.head.type = type;
			order.head.version = param.version;
			// Fixed values for every order built here: allowNote "1", authorizeMode "WEB", and
			// empty banks and pageStyle.
			order.allowNote = "1";
			order.amount = IPosMUtil.getAmountStrForFen(pay.amount);
			order.authorizeMode = "WEB";
			order.banks = "";
			// string.Concat on the enum yields its name, so CurrencyEnum.CNY is sent as "CNY".
			order.currency = string.Concat(pay.currency);
			// Booleans become text: deliverFlag true gives "1" and false gives "0"; invoiceFlag
			// below follows the same rule.
			if (pay.deliverFlag) 
			{
				order.deliverFlag = "1";
			}
			else 
			{
				order.deliverFlag = "0";
			}
			if (pay.invoiceFlag) 
			{
				order.invoiceFlag = "1";
			}
			else 
			{
				order.invoiceFlag = "0";
			}
			order.orderDate = pay.orderDate;
			order.orderId = pay.orderId;
			order.pageStyle = "";
			// period is sent as decimal text, so 3 becomes "3". periodUnit is cast to int first,
			// so the unit goes out as its numeric enum value, not its name as currency does.
			order.period = string.Concat(pay.period);
			order.periodUnit = string.Concat((int)pay.periodUnit);
			order.productDesc = pay.productDesc;
			order.productId = pay.productId;
			order.productName = pay.productName;
			order.reserved = pay.reserved;
			order.userToken = pay.userToken;
			return order;
		}
		/// <summary>
		/// Maps an order result back to the merchant, choosing by head.type whether head.payNo
		/// lands in authorizeNo or payNo.
		/// </summary>
		public static MerchantPayResult payResultToRes(CyviLorOrderRes result)
		{
			// For type DOAHTORIZATION, B2C-DOGUARANTEE or C2C-DOGUARANTEE, head.payNo is returned
			// as authorizeNo and payNo is null. For any other type, including null, it is returned
			// as payNo and authorizeNo is null. Example: type "B2C-DOGUARANTEE" with payNo "P1"
			// gives authorizeNo "P1" and payNo null.
			string type = result.head.type;
			return new MerchantPayResult
			{
				amount = IPosMUtil.getAmountForYuan(result.amount),
				authorizeNo = ((type != null && (type.Equals("DOAHTORIZATION") || type.Equals("B2C-DOGUARANTEE") || type.Equals("C2C-DOGUARANTEE"))) ? result.head.payNo : null),
				payNo = ((type != null && (type.Equals("DOAHTORIZATION") || type.Equals("B2C-DOGUARANTEE") || type.Equals("C2C-DOGUARANTEE"))) ? null : result.head.payNo),
				banks = result.banks,
				contractName = result.contractName,
				errMsg = result.errMsg,
				invoiceTitle = result.invoiceTitle,
				message = result.head.message,
				mobile = result.mobile,
				orderId = result.orderId,
				payDate = result.payDate,
				reserved = result.reserved,
				returnCode = result.head.returnCode,
				status = result.status,
				amtItem = result.amtItem
			};
		}
		/// <summary>
		/// Same mapping as payCommToOrder, but for a MerchantTokenPayReq, which has no userToken
		/// field.
		/// </summary>
		public static CyviLorOrderReq payToOrder(MerchantTokenPayReq pay, string type)
		{
			GlobalParam param = GlobalParam.getInstance();
			CyviLorOrderReq order = new CyviLorOrderReq();
			order.head.callbackUrl = pay.callbackUrl;
			order.head.ipAddress = pay.ipAddress;
			order.head.merchantId = param.merchantId;
			order.head.notifyEmail = pay.notifyEmail;
			order.head.notifyMobile = pay.notifyMobile;
			order.head.notifyUrl = pay.notifyUrl;
			order.head.requestId = IPosMUtil.getTicks();
			order.head.signType = param.signType;
			if (!string.IsNullOrEmpty(param.signType) && param.signType.Equals("RSA")) 
			{
				order.head.merchantCert = IPosMUtil.GetPublicCertStr(param.merchantCertPath, param.password);
			}
			order.head.type = type;
			order.head.version = param.version;
			order.allowNote = "1";
			order.amount = IPosMUtil.getAmountStrForFen(pay.amount);
			order.authorizeMode = "WEB";
			order.banks = "";
			order.currency = string.Concat(pay.currency);
			if (pay.deliverFlag) 
			{
				order.deliverFlag = "1";
			}
			else 
			{
				order.deliverFlag = "0";
			}
			if (pay.invoiceFlag) 
			{
				order.invoiceFlag = "1";
			}
			else 
			{
				order.invoiceFlag = "0";
			}
			order.orderDate = pay.orderDate;
			order.orderId = pay.orderId;
			order.pageStyle = "";
			order.period = string.Concat(pay.period);
			order.periodUnit = string.Concat((int)pay.periodUnit);
			order.productDesc = pay.productDesc;
			order.productId = pay.productId;
			order.productName = pay.productName;
			order.reserved = pay.reserved;
			// Always empty here, because the source request carries no user token.
			order.userToken = "";
			return order;
		}
		/// <summary>
		/// Builds an ORDERSEARCH request that looks up one order by obj.orderId.
		/// </summary>
		public static CyviLorQueryReq queryMerToHi(MerchantQueryOrderReq obj)
		{
			GlobalParam param = GlobalParam.getInstance();
			CyviLorQueryReq req = new CyviLorQueryReq();
			req.head.callbackUrl = obj.callbackUrl;
			req.head.ipAddress = obj.ipAddress;
			req.head.merchantId = param.merchantId;
			req.head.notifyEmail = obj.notifyEmail;
			req.head.notifyMobile = obj.notifyMobile;
			req.head.notifyUrl = obj.notifyUrl;
			req.head.requestId = IPosMUtil.getTicks();
			req.head.signType = param.signType;
			if (!string.IsNullOrEmpty(param.signType) && param.signType.Equals("RSA")) 
			{
				req.head.merchantCert = IPosMUtil.GetPublicCertStr(param.merchantCertPath, param.password);
			}
			req.head.type = "ORDERSEARCH";
			req.head.version = param.version;
			req.orderId = obj.orderId;
			return req;
		}
		/// <summary>
		/// Builds an ORDERREFUND request for obj.orderId, converting the refund amount with
		/// getAmountStrForFen as the order builders do.
		/// </summary>
		public static CyviLorRefundReq refundReqMerToHi(MerchantRefundReq obj)
		{
			GlobalParam param = GlobalParam.getInstance();
			CyviLorRefundReq req = new CyviLorRefundReq();
			req.head.callbackUrl = obj.callbackUrl;
			req.head.ipAddress = obj.ipAddress;
			req.head.merchantId = param.merchantId;
			req.head.notifyEmail = obj.notifyEmail;
			req.head.notifyMobile = obj.notifyMobile;
			req.head.notifyUrl = obj.notifyUrl;
			req.head.requestId = IPosMUtil.getTicks();
			req.head.signType = param.signType;
			if (!string.IsNullOrEmpty(param.signType) && param.signType.Equals("RSA")) 
			{
				req.head.merchantCert = IPosMUtil.GetPublicCertStr(param.merchantCertPath, param.password);
			}
			req.head.type = "ORDERREFUND";
			req.head.version = param.version;
			req.amount = IPosMUtil.getAmountStrForFen(obj.amount);
			req.orderId = obj.orderId;
			return req;
		}
		/// <summary>
		/// Copies the refund reply and converts its string amount back to a number with
		/// getAmountForYuan.
		/// </summary>
		public static MerchantRefundRes refundResMerToHi(CyviLorRefundRes obj)
		{
			return new MerchantRefundRes
			{
				amount = IPosMUtil.getAmountForYuan(obj.amount),
				message = obj.head.message,
				orderId = obj.orderId,
				returnCode = obj.head.returnCode,
				status = obj.status
			};
		}
		/// <summary>
		/// Takes sessionid and errMsg from the token body and returnCode and message from
		/// token.head.
		/// </summary>
		public static MerchantTokenPayRes tokenToRes(CyviLorToken token)
		{
			return new MerchantTokenPayRes
			{
				sessionid = token.sessionid,
				returnCode = token.head.returnCode,
				message = token.head.message,
				errMsg = token.errMsg
			};
		}
	}
}
