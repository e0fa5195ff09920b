/*
 * Serves AJAX requests about coupons, and the "action" request value picks the branch. "dialog"
 * returns the coupon dialog markup, "query" reports a coupon's status, "consume" checks the secret
 * and redeems the coupon, "card" returns cart markup, and "sms" texts the coupon to its owner.
 * OnLoad reads every request value up front, storing orderid and detailid in fields. The branches
 * share the BLL objects and overwrite the model fields with fresh lookups. Query and consume both
 * load the coupon through GetPartnerCoupon and reply with an "updater" JSON aimed at the element
 * "coupon-dialog-display-id". Replies are written directly to the response, as JSON from
 * WebSiteHelper.GetJson except for the plain-text fallback.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Utils;
using Maticsoft.Model;
using Maticsoft.BLL;

namespace Maticsoft.Web.ajax
{
    public partial class coupon : tuanWeb.BasePage
    {
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // A missing action becomes an empty string, which no branch matches, so it ends in the
            // plain-text fallback at the bottom.
            string action = Helper.GetString(Request["action"], string.Empty);
            string id = Helper.GetString(Request["id"], string.Empty);
            // The encoded id is the form echoed back inside the HTML status messages built below.
            string idHtml = HttpUtility.HtmlEncode(id);
            string secret = Helper.GetString(Request["secret"], string.Empty);
            // Both values default to 0 and are read only by the "card" branch.
            orderid = Helper.GetInt(Request["orderid"], 0);
            detailid = Helper.GetInt(Request["detailid"], 0);
            string htmlString = string.Empty;
            string descString = string.Empty;
            // Loads system record 1. Only the sms branch uses it, taking the abbreviation shown in
            // the message text.
            sysmodel = sysbll.GetModel(1);
            // Only "dialog" and "query" are handled here, and both return. Every other action
            // falls through to the if-chain below.
            switch (action)
            {
                
                case "dialog":
                    htmlString = WebSiteHelper.LoadPageString("~/ajaxpage/ajax_dialog_coupon.aspx");
                    Response.Write(WebSiteHelper.GetJson(htmlString, "dialog"));
                    return;
                case "query":
                    // For a logged-in partner, another partner's coupon comes back null here, so
                    // it is reported as invalid rather than revealed.
                    couponmodel = GetPartnerCoupon(id);
                    if (couponmodel != null)
                    {
                        partnermodel= partnerBLL.GetModel(couponmodel.Partner_id);
                        teammodel = teambll.GetModel(couponmodel.Team_id);
                        // When isEnable is true, the coupon is reported as invalid together with
                        // its recorded consume time.
                        if (couponbll.isEnable(id))
                        {
                            descString = "[" + couponmodel.Id + "]无效";
                            descString += "<br>消费于：[" + couponmodel.Consume_time + "]";
                        }
                        else
                        {
                            // Query passes Expire_time unchanged, whereas consume passes the same
                            // day moved to 23:59:59, so the two branches can judge the last day
                            // differently.
                            if (!couponbll.isTime(couponmodel.Expire_time))
                            {
                                descString = "#[" + idHtml + "]&nbsp;已过期<br>过期日期：[" + couponmodel.Expire_time.ToString("yyyy-MM-dd") + "]";
                            }
                            else
                            {
                                // The not-started check runs only when a start time is set. A true
                                // result from getStart_time means the validity period has not
                                // begun.
                                if (couponmodel.Start_time != null && couponbll.getStart_time((DateTime)couponmodel.Start_time))
                                {
                                    descString = "#[" + idHtml + "]&nbsp;未开始";
                                    descString += "<br>有效期：[" + couponmodel.Start_time.Value.ToString("yyyy-MM-dd") + "至" + couponmodel.Expire_time.ToString("yyyy-MM-dd") + "]";
                                }
                                else
                                {
                                    // teammodel was loaded from the coupon's Team_id above, so the
                                    // product name shown is the one the coupon was issued for.
                                    descString = "#[" + idHtml + "]&nbsp;有效<br>[" + teammodel.Product + "]<br>有效期[";
                                    // With no start time, the period prints as "至" followed by the
                                    // expiry date alone.
                                    if (couponmodel.Start_time != null)
                                    {
                                        descString += couponmodel.Start_time.Value.ToString("yyyy-MM-dd");
                                    }
                                    descString += "至" + couponmodel.Expire_time.ToString("yyyy-MM-dd") + "]";
                                }
                            }
                        }
                    }
                    else
                    {
                        descString = "#[" + idHtml + "]&nbsp;无效";
                    }
                    // OrderedDictionary keeps "html" ahead of "id" in the JSON, and "id" names the
                    // page element the updater fills.
                    OrderedDictionary json = new OrderedDictionary();
                    json.Add("html", descString);
                    json.Add("id", "coupon-dialog-display-id");
                    Response.Write(WebSiteHelper.GetJson(json, "updater"));
                    return;
	            default:
					break;
            }
            if ("card" == action)
            {
                // The cart page receives the order and detail ids in its query string.
                // Response.End stops the request, so nothing below runs.
                htmlString = WebSiteHelper.LoadPageString("/UserControls/shopcart.aspx?order_id=" + orderid + "&detailid=" + detailid);
                Response.Write(WebSiteHelper.GetJson(htmlString, "dialog"));
                Response.End();
            }
            else if (action=="consume")
            {
                //消费:只有商户或管理员可以消费
                couponmodel = GetPartnerCoupon(id);
                // Only partners or managers may redeem. Anyone else gets the same "invalid" reply
                // as for a missing coupon.
                if (couponmodel != null && (IsPartner || IsManage))
                {
                    partnermodel = partnerBLL.GetModel(couponmodel.Partner_id);
                    teammodel = teambll.GetModel(couponmodel.Team_id);
                    // Upper-casing both sides makes the secret check case-insensitive, so "ab12"
                    // matches "AB12".
                    if (couponmodel.Secret.ToUpper() != secret.ToUpper())
                    {
                        // descString is still empty at this point, so the message starts with a
                        // line break.
                        descString = descString + "<br>[" + idHtml + "]编号密码不正确<br>本次消费失败";
                    }
                    else
                    {
                        if (couponbll.isEnable(id))
                        {
                            descString = descString + "<br>#[" + idHtml + "]&nbsp;已消费";
                            descString += "<br>消费于：[" + couponmodel.Consume_time + "]";
                            descString += "<br>本次消费失败";
                        }
                        else
                        {
                            // Expire_time is formatted as that day's 23:59:59 and parsed back. An
                            // expiry stored at 00:00 therefore still counts through the end of
                            // that day.
                            if (!couponbll.isTime(DateTime.Parse(couponmodel.Expire_time.ToString("yyyy-MM-dd 23:59:59"))))
                            {
                                descString = "#[" + idHtml + "]&nbsp;已过期";
                                descString += "<br>过期时间：[" + couponmodel.Expire_time.ToString("yyyy-MM-dd") + "]";
                                descString += "<br>本次消费失败";
                            }
                            else
                            {
                                // This reply states the validity period but, unlike the other
                                // refusals here, adds no "本次消费失败" line.
                                if (couponmodel.Start_time != null && couponbll.getStart_time((DateTime)couponmodel.Start_time))
                                {
                                    descString = "#[" + idHtml + "]&nbsp;未开始";
                                    descString += "<br>有效期：[" + couponmodel.Start_time.Value.ToString("yyyy-MM-dd") + "至" + couponmodel.Expire_time.ToString("yyyy-MM-dd") + "]";
                                }
                                else
                                {
                                    // Marks the coupon consumed with "Y", the client IP and the
                                    // current time. The model is then reloaded so the values below
                                    // come from the stored record.
                                    couponbll.updatebycid(id, Request.UserHostAddress, DateTime.Now, "Y");

                                    couponmodel = couponbll.GetModel(id);
                                    ordermodel = orderbll.GetModel(couponmodel.Order_id);

                                    // A positive Credit is paid to the coupon owner. An "income"
                                    // flow row tagged "coupon" with Detail_id set to the coupon id
                                    // records the payment. Updatemoney then receives the credit
                                    // and the user's current balance.
                                    if (couponmodel.Credit > 0)
                                    {
                                        Maticsoft.BLL.Flow flowBLL2 = new Maticsoft.BLL.Flow();
                                        Maticsoft.Model.Flow flowModel2 = new Maticsoft.Model.Flow();
                                        flowModel2.User_id = couponmodel.User_id;
                                        flowModel2.Detail_id = couponmodel.Id;
                                        flowModel2.Direction = "income";
                                        flowModel2.Money = (decimal)couponmodel.Credit;
                                        flowModel2.Action = "coupon";
                                        flowModel2.Create_time = DateTime.Now;
                                        flowBLL2.Add(flowModel2);
                                        userbll.Updatemoney(couponmodel.User_id, (decimal)couponmodel.Credit, userbll.GetModel(couponmodel.User_id).Money);
                                    }

                                    descString = "【" + idHtml + "】有效";
                                    // The coupon is read again so the reply shows the consume time
                                    // just written by updatebycid.
                                    descString += "<br>消费时间：【" + couponbll.GetModel(id).Consume_time + "】";
                                    descString += "本次消费成功";
                                }
                            }
                        }
                    }
                }
                else
                {
                    descString = "#[" + idHtml + "]&nbsp;无效<br>本次消费失败";
                }

                OrderedDictionary json = new OrderedDictionary();
                json.Add("html", descString);
                json.Add("id", "coupon-dialog-display-id");
                Response.Write(WebSiteHelper.GetJson(json, "updater"));
            }
            else if (action == "sms")
            {
                //发送短信
                string SMSText = "";
                // SMS loads the coupon directly, without the partner filter used by query and
                // consume.
                couponmodel = couponbll.GetModel(id);

                if (couponmodel != null)
                {
                    #region 判断是否超过5次

                    // Non-managers may send at most 5 texts per coupon. The count lives in the
                    // coupon's Sms field and grows only after a successful send.
                    if (couponbll.GetModel(id).Sms >= 5 && !IsManage)
                    {
                        SMSText = WebSiteHelper.GetJson("短信发送优惠券最多5次", "alert");
                        Response.Write(SMSText);
                        return;
                    }

                    #endregion

                    #region 判断60秒内
                    
                    teammodel = teambll.GetModel(couponmodel.Team_id);
                    int ss = 0;
                    // ss is the whole number of seconds left before another send is allowed. For
                    // example, with smsinterval "60" and a last send 20 seconds ago, 60 − 20 = 40,
                    // so the user is told to wait 40 seconds.
                    if (couponmodel.Sms_time!=null)
                    {
                        DateTime dates = DateTime.Parse(couponmodel.Sms_time.ToString());
                        TimeSpan ss1;
                        // When no interval is configured, ss is Sms_time minus now, which is zero
                        // or negative for any past send, so no wait applies.
                        if (ASSystem.smsinterval!="")
                        {
                            ss1 = dates.AddSeconds(double.Parse(ASSystem.smsinterval.ToString())) - DateTime.Now;
                            ss = (int)ss1.TotalSeconds;
                        }
                        else
                        {
                            ss1 = dates - DateTime.Now;
                            ss = (int)ss1.TotalSeconds;
                        }
                    }
                    
                    if (ss > 0)
                    {
                        SMSText = WebSiteHelper.GetJson("你好，请在" + ss + "秒后，再次尝试短信发送优惠券", "alert");
                        Response.Write(SMSText);
                        return;
                    }

                    #endregion

                    // && binds tighter than ||, so the manager exemption lifts only the ownership
                    // check. An unauthenticated request is always refused.
                    if (couponmodel == null || this.Page.User.Identity.IsAuthenticated == false || couponmodel.User_id != userbll.Getuserid(this.Page.User.Identity.Name) && !IsManage)
                    {
                        SMSText = WebSiteHelper.GetJson("非法下载", "alert");
                        Response.Write(SMSText);
                        return;
                    }
                    else
                    {
                        List<string> Receivers = new List<string>();
                        // The text goes to the mobile number of the user who owns the coupon, not
                        // to the requester.
                        Receivers.Add(userbll.GetModel(couponmodel.User_id).Mobile);
                        string coupName = "";
                        if (sysmodel!=null)
                        {
                            coupName = sysmodel.abbreviation;
                        }
                        // The message carries the coupon id and secret along with the product and
                        // the expiry date in Chinese date format.
                        SMSText = "已发送--【" + coupName + "项目：" + teammodel.Product + "，编号：" + couponmodel.Id + "，密码：" + couponmodel.Secret + "，有效期至：" + couponmodel.Expire_time.ToString("yyyy年MM月dd日") + "】";
                        // The count and timestamp are updated only when sending succeeds, so a
                        // failed send uses up neither the limit nor the cooldown.
                        if (SendSMS(Receivers, SMSText))
                        {
                            SMSText = (WebSiteHelper.GetJson(SMSText, "alert"));
                            couponmodel.Sms += 1;
                            couponmodel.Sms_time = DateTime.Now;
                            couponbll.Update(couponmodel);
                            Response.Write(SMSText);
                        }
                        else
                        {
                            SMSText = WebSiteHelper.GetJson("短信发送失败", "alert");
                            Response.Write(SMSText);
                        }
                    }
                }
            }
            else
            {
                // Reached for any action other than the five handled ones, including an empty
                // action.
                Response.Write("对不起，没有此优惠券");
            }
        }
        /// <summary>
        /// 取得优惠券；商户登录时，其他商户的优惠券视为无效
        /// </summary>
        private Maticsoft.Model.Coupon GetPartnerCoupon(string id)
        {
            // The ownership check applies only to partners, matching Partner_id as text against
            // the "partnerid" cookie. Managers and other callers get any coupon that exists.
            Maticsoft.Model.Coupon model = couponbll.GetModel(id);
            if (model != null && IsPartner && model.Partner_id.ToString() != GetCookie("partnerid"))
            {
                return null;
            }
            return model;
        }
        /// <summary>
        /// Each page instance creates its own BLL objects. The model fields start empty and are
        /// replaced by lookups in OnLoad.
        /// </summary>
        public Maticsoft.BLL.System sysbll =new Maticsoft.BLL.System ();
        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();

        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();

        public Maticsoft.BLL.Coupon couponbll = new Maticsoft.BLL.Coupon();
        public Maticsoft.Model.Coupon couponmodel = new Maticsoft.Model.Coupon();
        public Maticsoft.BLL.Partner partnerBLL =new Maticsoft.BLL.Partner ();
        public Maticsoft.Model.Partner partnermodel = new Maticsoft.Model.Partner();

        public Maticsoft.BLL.UserInfo userbll =new Maticsoft.BLL.UserInfo ();
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        /// <summary>
        /// Set from the request in OnLoad and passed to the cart page by the "card" branch.
        /// </summary>
        protected int orderid = 0;
        protected int detailid = 0;
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
    }
}
