using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.BLL;
using Maticsoft.Model;
using tuanWeb;
using Utils;
using System.Text;
using System.Xml;

namespace Maticsoft.Web.order
{
    /// <summary>
    /// Order detail page shown only to the order's owner. The sections rendered depend on the
    /// team's delivery type.
    /// </summary>
    public class view : FBasePage
    {
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlForm form1;
        protected Literal ltCard;
        protected Literal ltCoupon;
        protected Literal ltExpress;
        protected Literal ltExpressInfo;
        protected Literal ltPickUp;
        protected Literal ltState;
        protected tuan.Web.UserControls.MyWebside MyWebside1;

        public string strOrderID = "";
        public string strCurrency = "";
        public string strTeamID = "";
        public string strOrderCTime = "";
        public string strState = "";
        public string strPrice = "";
        public string strQuantity = "";
        public string strOrigin = "";
        public string strTeamTitle = "";
        public string catename = "";
        public string kuaino = "";
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public string wuliu = "";
        public void GetExpress()
        { }
        public string Getkuai(string code,string kuaidi)
        {
            StringBuilder expressStringbuilder = new StringBuilder();
            expressStringbuilder.Append("<table>");
            // The lookup runs only when both the company code and the tracking number are present.
            // Otherwise an empty table is returned.
            if (code != "" && kuaidi != "")
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external entities and DTDs in the reply are not fetched.
                    doc.XmlResolver = null;
                    // The KuaidiUrl app setting overrides the default service address. The query
                    // carries the company code, the number and show=1.
                    doc.Load((System.Configuration.ConfigurationManager.AppSettings["KuaidiUrl"] ?? "http://api.kuaidi100.com/apione") + "?com="+code+"&nu="+kuaidi+"&show=1");
                    XmlNode root = doc.SelectSingleNode("/xml/data");
                    expressStringbuilder.Append("<tr><td width='30%'>时间</td><td>内容</td></tr>");
                    // Only the first entry is shown. Its first child is the time and its second
                    // the content.
                    expressStringbuilder.Append("<tr><td>" + root.ChildNodes[0].InnerText + "</td><td>" + root.ChildNodes[1].InnerText + "</td></tr>");
                }
                catch
                {
                    // Any failure, whether network, parsing or a missing node, shows "no result"
                    // instead of an error.
                    expressStringbuilder.Append("<tr><td>查询无结果</td></tr>");
                }
            }          
            expressStringbuilder.Append("</table>");
            return expressStringbuilder.ToString();
        }
        public string GetTeam(string id)
        {
            Maticsoft.Model.Team model = new Maticsoft.Model.Team();
            Maticsoft.BLL.Team bll = new Maticsoft.BLL.Team();
            model = bll.GetModel(Convert.ToInt32(id));
            if (model != null)
            {
                return model.Title;
            }
            return "";
        }
        /// <summary>
        /// Voucher row in the same layout as the item rows: credit × 1 = credit.
        /// </summary>
        private void initCard(string cardId)
        {
            StringBuilder sb = new StringBuilder();
            Maticsoft.BLL.Card cardBll = new Maticsoft.BLL.Card();
            Maticsoft.Model.Card card = cardBll.GetModel(cardId);
            sb.Append("<tr>");
            sb.Append(" <td class=\"left\">代金券：" + cardId + "</td>");
            sb.Append("<td>" + card.Credit + "</td>");
            sb.Append("<td>x</td>");
            sb.Append("<td>1</td>");
            sb.Append("<td>=</td>");
            sb.Append("<td class=\"total\"><span class=\"money\">" + strCurrency + "</span>" + card.Credit + "</td>");
            // Consumption is matched case-insensitively against "Y".
            if (card.consume.ToUpper() == "Y")
            {
                sb.Append("<td class=\"status\">已使用</td>");
            }
            else
            {
                sb.Append("<td class=\"status\">-</td>");
            }
            sb.Append("</tr>");
            ltCard.Text = sb.ToString();
        }

        private void initCoupon()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" class=\"data-table\">");
            sb.Append("<tr>");
            sb.Append(" <th>优惠券：</th>");
            Maticsoft.BLL.Coupon couponBLL = new Maticsoft.BLL.Coupon();
            Maticsoft.Model.Team t = new Maticsoft.Model.Team();
            t = new Maticsoft.BLL.Team().GetModel(Convert.ToInt32(strTeamID));
            // Coupons are listed only once istuan accepts the current and minimum counts. Before
            // that, a notice says they will be issued automatically.
            if (Maticsoft.BLL.Team.istuan(Convert.ToInt32(t.Now_number.ToString()), Convert.ToInt32(t.Min_number)))
            {
                DataSet ds = couponBLL.GetList(" Order_id=" + strOrderID);
                sb.Append("<td class=\"other-coupon\">");
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            DataRow d = ds.Tables[0].Rows[i];
                            sb.Append("<p>" + d["Id"] + " - " + d["Secret"] + "</p>");
                        }
                    }
                }
                sb.Append("</td>");
                sb.Append("</tr>");
            }
            else
            {
                sb.Append("<td class=\"other-coupon\">" + ASSystem.Couponname + "将在团购成功后，由系统自动发放</td>");
                sb.Append("</td>");
                sb.Append("</tr>");
            }
            sb.Append("<tr>");
            sb.Append(" <th>使用方法：</th>");
            sb.Append(" <td>至商家消费时，请出示" + ASSystem.Couponname + "，配合商家验证券的编号及密码</td>");
            sb.Append("</tr>");
            sb.Append("</table>");
            ltCoupon.Text = sb.ToString();
        }

        /// <summary>
        /// Called with the order id, which is used to load the order whose fare is shown.
        /// </summary>
        private void initExpress(int TeamID)
        {
            StringBuilder sb = new StringBuilder();
            Maticsoft.BLL.Order orderBLL = new Maticsoft.BLL.Order();
            Maticsoft.Model.Order orderModel = new Maticsoft.Model.Order();
            orderModel = orderBLL.GetModel(TeamID);

            sb.Append("<tr>");
            sb.Append("<td class=\"left\">快递</td>");
            sb.Append("<td>" +orderModel.Fare.ToString()+ "</td>");
            sb.Append("<td>x</td>");
            sb.Append("<td>1</td>");
            sb.Append("<td>=</td>");
            sb.Append("<td class=\"total\"><span class=\"money\">" + strCurrency + "</span>" + orderModel.Fare.ToString() + "</td>");
            sb.Append("<td class=\"status\">-</td>");
            sb.Append("</tr>");
            ltExpress.Text = sb.ToString();
        }

        private void initExpressInfo(Maticsoft.Model.Order mOrder)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" class=\"data-table\">");
            sb.Append(" <tr>");
            sb.Append(" <th>快递：</th>");
            // An Express_id of 0 means the order has not shipped, and a waiting notice is shown.
            if (mOrder.Express_id > 0)
            {
                Maticsoft.BLL.Category bllCategory = new Maticsoft.BLL.Category();
                DataSet ds = bllCategory.GetList(" Zone='express' and id=" + mOrder.Express_id);
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        if (ds.Tables[0].Rows[0]["name"] != null && ds.Tables[0].Rows[0]["name"].ToString() != "")
                        {
                            sb.Append("<td>" + ds.Tables[0].Rows[0]["name"].ToString() + "：" + mOrder.Express_no + "</td>");
                        }
                    }
                }
            }
            else
            {
                sb.Append(" <td class=\"other-coupon\">请耐心等待发货</td>");
            }
            sb.Append("</tr>");
            // The category's Ename is the company code used for tracking. catename and kuaino are
            // also exposed to the page.
            if (mOrder.Express_id > 0)
            {
                DataSet dd = new Maticsoft.BLL.Category().GetList(" Zone='express' and id="+mOrder.Express_id);
                if (dd.Tables[0].Rows.Count > 0)
                {
                    catename = dd.Tables[0].Rows[0]["Ename"].ToString();
                    kuaino = mOrder.Express_no;
                   // The loading image is set only when there is a tracking number to query.
                   if(mOrder.Express_no!=""){
                        wuliu="<img src='/upfile/img/loading.gif'/>";
                    }
                    sb.Append("<tr>");
                    sb.Append("<th>物流信息：</th>");
                    sb.Append("<td></td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td id='wu' style='color:red' colspan='2'>"+Getkuai(dd.Tables[0].Rows[0]["Ename"].ToString(),mOrder.Express_no) + "</td>");
                    sb.Append("</tr>");
                }
            }
            sb.Append("<tr>");
            sb.Append(" <th>收件人：</th>");
            sb.Append("<td>" + mOrder.Realname + "</td>");
            sb.Append(" </tr>");
            sb.Append("<tr>");
            sb.Append("<th>收件地址：</th>");
            sb.Append("<td>" + mOrder.Address + "</td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append(" <th>手机号码：</th>");
            sb.Append("<td>" + mOrder.Mobile + "</td>");
            sb.Append("</tr>");
            sb.Append("</table>");
            ltExpressInfo.Text = sb.ToString();
        }

        private void initPage()
        {
            if (Request["id"] != null && Request["id"].ToString() != "")
            {
                strOrderID = Request["id"].ToString();
                Maticsoft.Model.Order orderModel = new Maticsoft.BLL.Order().GetModel(int.Parse(strOrderID));
                // A missing order or another user's order redirects to the index.
                if (orderModel == null || orderModel.User_id != ASUser.Id)
                {
                    Response.Redirect("~/index.aspx");
                    Response.End();
                }
                // The hour and minute are joined by a hyphen, so 14:05 shows as "14-05".
                strOrderCTime = orderModel.Create_time.ToString("yyyy-MM-dd HH-mm");
                strTeamID = orderModel.Team_id.ToString();
                Maticsoft.Model.Team mTeam = new Maticsoft.BLL.Team().GetModel(int.Parse(strTeamID));

                // States other than "pay" and "unpay" leave the status text empty.
                if (orderModel.State == "pay")
                {
                    strState = "交易成功";
                }
                if (orderModel.State == "unpay")
                {
                    strState = "-";
                }
                if (ASSystem != null)
                {
                    strCurrency = ASSystem.Currency;
                }
                strPrice = orderModel.Price.ToString();
                strQuantity = orderModel.Quantity.ToString();
                // Goods total only, without the fare. For example, 20 × 3 = 60.
                strOrigin = (float.Parse(strPrice) * float.Parse(strQuantity)).ToString();
                if (orderModel.Express == "Y")
                {
                    initExpress(orderModel.Id);
                }
                if (orderModel.State == "pay")
                {
                    initStateInfo(orderModel);
                }
                // The team's delivery type picks the coupon, express or pickup section. Any other
                // type shows none of them.
                if (mTeam != null)
                {
                    strTeamTitle =mTeam.Title + "&nbsp;&nbsp;&nbsp;<font style='color:red'>"+Maticsoft.BLL.Order.Getbulletin(orderModel.Result)+"</font>";
                    // An empty Card_id means no voucher was used.
                    if (orderModel.Card_id != "")
                    {
                        initCard(orderModel.Card_id);
                    }
                    if (mTeam.Delivery == "coupon")
                    {
                        initCoupon();
                    }
                    else if (mTeam.Delivery == "express")
                    {
                        initExpressInfo(orderModel);
                    }
                    else if (mTeam.Delivery == "pickup")
                    {
                        initPickUp(mTeam);
                    }
                }
                else
                {
                    // Without the team, the express section is shown as the fallback.
                    initExpressInfo(orderModel);
                }
            }
        }

        private void initPickUp(Maticsoft.Model.Team mTeam)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" class=\"data-table\">");
            sb.Append("<tr>");
            sb.Append("<th>自取：</th>");
            sb.Append("<td class=\"other-coupon\"></td>");
            sb.Append("</tr>");
            sb.Append(" <tr>");
            sb.Append("<th>取货地址：</th>");
            sb.Append("<td>" + mTeam.Address + "</td>");
            sb.Append("</tr>");
            sb.Append(" <tr>");
            sb.Append("<th>联系电话：</th>");
            sb.Append("<td>" + mTeam.Mobile + "</td>");
            sb.Append("</tr>");
            sb.Append("</table>");
            ltPickUp.Text = sb.ToString();
        }

        /// <summary>
        /// Total row for paid orders. It uses Origin, which includes the fare.
        /// </summary>
        private void initStateInfo(Maticsoft.Model.Order mOrder)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<tr>");
            sb.Append(" <td class=\"left\"></td>");
            sb.Append("<td></td>");
            sb.Append("<td></td>");
            sb.Append("<td></td>");
            sb.Append("<td></td>");
            sb.Append("<td class=\"total\"><span class=\"money\">" + strCurrency + "</span>" + mOrder.Origin + "</td>");
            sb.Append("<td class=\"status\">交易成功</td>");
            sb.Append("</tr>");
            ltState.Text = sb.ToString();
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.User.Identity.IsAuthenticated)
            {
                Response.Redirect("~/account/Login.aspx");
            }
            if (!Page.IsPostBack)
            {
                if (Request["id"] != null)
                {
                    // A non-numeric id shows an error and renders nothing.
                    if (Utility.IsNum(Request["id"].ToString()))
                    {
                        initPage();
                    }
                    else
                    {
                        SetError("对不起，参数非法");
                    }
                }
            }
        }
    }
}
