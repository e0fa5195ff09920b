using System;
using System.Web;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;

namespace Maticsoft.Web.WebPage
{
    /// <summary>
    /// Exports paid group-buy orders as an HTML table sent with an .xls file name, so a spreadsheet
    /// program opens it. The export runs only on POST; a GET just shows the filter form.
    /// </summary>
    public class YingXiao_ShujuXiazai_Team : tuanWeb.MarketBBasePage
    {
        Maticsoft.BLL.Category categoryBll = new Maticsoft.BLL.Category();
        Maticsoft.Model.Category categorymodel = new Maticsoft.Model.Category();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public Maticsoft.Model.orderdetail orderModel = new Maticsoft.Model.orderdetail();
        protected UserControls_FooterControl FooterControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        private int[] GNum;
        private string[] GResult;
        private int[] GteamID;
        private string[] GteamName;
        protected UserControls_HeaderControl HeaderControl1;

        public int j = 0;
        private bool result = false;
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        public Maticsoft.Model.Team teamModel = new Maticsoft.Model.Team();
        private int teamID;
        private string teamName;
        protected tuan.Web.WebPage.UserControls.YingXiao YingXiao1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Page.Header.Controls.Add(new LiteralControl("<script src='" + WebRoot + "upfile/js/datePicker/WdatePicker.js'></script>\r\n"));
            if (Request.HttpMethod == "POST")
            {
                // All three filter groups must be posted, or the user is sent back with an error.
                if (Request.Form["state[]"] != null  && Request.Form["service[]"] != null && Request["receive"] != null)
                {
                    string teamid = "";
                    if (Request.Form["team_id"] != null && Request.Form["team_id"].ToString() != "")
                    {
                        teamid = Request.Form["team_id"].ToString();
                    } else
                    {
                        // "0" means no deal filter.
                        teamid = "0";
                    }
                    string state = Request.Form["state[]"].ToString();
                    string service = Request.Form["service[]"].ToString();
                    string receive = Request.Form["receive"].ToString();
                    xiazai(teamid, state, service, receive);

                }

                else
                {
                    SetError("-ERR ERR_NO_DATA");
                    Response.Redirect("YingXiao_ShujuXiazai_Team.aspx");
                }
            }
        }

        private void xiazai(string teamid, string state, string service, string receive)
        {
            System.Text.StringBuilder strResult = new System.Text.StringBuilder();
            if (state == "" || service == "" || receive == "")
            {
                SetError("-ERR ERR_NO_DATA");
                Response.Redirect("YingXiao_ShujuXiazai_Team.aspx");
            }
            else
            {
                string strWhere = " 1=1  ";
                if (teamid != "0")
                {
                    int teamIdValue;
                    if (!int.TryParse(teamid, out teamIdValue))
                    {
                        // A team_id that does not parse becomes -1, so the filter always holds a
                        // number rather than the posted text.
                        teamIdValue = -1;
                    }
                    // Matches either the order's own Team_id or a detail row's teamid, so
                    // multi-deal orders (Team_id 0) that contain the deal are also found.
                    strWhere = strWhere + " and (Team_id=" + teamIdValue + " or teamid=" + teamIdValue + ")";    
                }
                
                if (Request.Form["txtstart"] != null && Request.Form["txtend"] != null && Request.Form["txtstart"].ToString() != "" && Request.Form["txtend"].ToString() != "")
                {
                    // Widens the range to whole days: start gets 0:0:0 and end gets 23:59:59, so
                    // orders paid on the end date are included.
                    strWhere = strWhere + " and (Pay_time between '" + Utils.Helper.GetDateTime(Request.Form["txtstart"], DateTime.Now).ToString("yyyy-MM-dd 0:0:0") + "' and '" + Utils.Helper.GetDateTime(Request.Form["txtend"], DateTime.Now).ToString("yyyy-MM-dd 23:59:59") + "') ";
                }
                string[] states = state.Split(',');
                // A condition is added only when exactly one state is ticked; with several ticked,
                // no state condition is added and every state passes.
                if (states.Length < 2 && states.Length > 0)
                {
                    strWhere = strWhere + " and State='" + states[0].ToString().Replace("'", "''") + "'";
                }
                string[] receives = receive.Split(',');
                // Same rule as for states: "0" alone keeps orders with Express_id 0, any other
                // single value keeps Express_id>0, and both ticked adds nothing.
                if (receives.Length < 2 && receives.Length > 0)
                {
                    if (receives[0] == "0")
                    {
                        strWhere = strWhere + " and Express_id=0 ";
                    }
                    else
                    {
                        strWhere = strWhere + " and Express_id>0 ";
                    }
                }
                string[] services = service.Split(',');
               
                string ids = "";
                // Split never returns an empty array, so the IN list is always added. Example:
                // "alipay,credit" gives 'alipay','credit'. Quotes inside values are doubled.
                if (services.Length > 0)
                {
                    for (int i = 0; i < services.Length; i++)
                    {
                        if (i != 0)
                        {
                            ids = ids + ",'" + services[i].Replace("'", "''") + "'";
                        }
                        else
                        {
                            ids = ids + "'" + services[i].Replace("'", "''") + "'";
                        }
                    }
                    strWhere = strWhere + " and [Service] in ( " + ids + " )";
                }
                // The UTF-8 meta tag lets the spreadsheet read the Chinese headers correctly.
                strResult.Append("<html>");
                strResult.Append("<meta http-equiv=content-type content=\"text/html; charset=UTF-8\">");
                strResult.Append("<body><table border='1'>");
                strResult.Append("<tr>");
                strResult.Append("<td>ID</td>");
                strResult.Append("<td align='left'>订单号</td>");
                strResult.Append("<td>支付方式</td>");
                strResult.Append("<td>单价</td>");
                strResult.Append("<td>数量</td>");
                strResult.Append("<td>运费</td>");
                strResult.Append("<td>总金额</td>");
                strResult.Append("<td>支付款</td>");
                strResult.Append("<td>余额付款</td>");
                strResult.Append("<td>支付状态</td>");
                strResult.Append("<td>支付日期</td>");
                strResult.Append("<td>备注</td>");
                strResult.Append("<td>快递信息</td>");
                strResult.Append("<td>用户名</td>");
                strResult.Append("<td>用户邮箱</td>");
                strResult.Append("<td>用户手机</td>");
                strResult.Append("<td>收件人</td>");
                strResult.Append("<td>邮政编码</td>");
                strResult.Append("<td>送货地址</td>");
                strResult.Append("<td>支付号</td>");
                strResult.Append("</tr>");
                // The joins return one row per orderdetail row, so a multi-item order comes back
                // several times.
                DataTable dt = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("*", strWhere, "pay_time", "[order] left join orderdetail on [order].Id=orderdetail.order_id left join [user] on User_id=[user].Id");
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Holds the Id of the last order written. Only the first of consecutive rows
                    // with the same Id produces a line.
                    int zhiding = 0;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (zhiding != Convert.ToInt32(dt.Rows[i]["Id"].ToString()))
                        {
                            zhiding = Convert.ToInt32(dt.Rows[i]["Id"].ToString());
                            strResult.Append("<tr>");
                            strResult.Append("<td>");
                            strResult.Append("【" + dt.Rows[i]["Id"] + "】");
                            strResult.Append("</td>");
                            // Team_id 0 marks an order spanning several deals. Its items come from
                            // orderdetail joined to team and are kept in the G* arrays, which are
                            // rebuilt for each such order and read again below.
                            if (Convert.ToInt32(dt.Rows[i]["Team_id"].ToString()) == 0)
                            {
                                result = true;
                                DataTable orderdatail = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("*", "Order_id=" + dt.Rows[i]["Id"], "Order_id", "orderdetail left join team on orderdetail.Teamid=team.Id");

                                GteamID = new int[orderdatail.Rows.Count];
                                GteamName = new string[orderdatail.Rows.Count];
                                GNum = new int[orderdatail.Rows.Count];
                                GResult = new string[orderdatail.Rows.Count];

                                if (orderdatail != null && orderdatail.Rows.Count > 0)
                                {
                                    for (int j = 0; j < orderdatail.Rows.Count; j++)
                                    {
                                        int x = Convert.ToInt32(orderdatail.Rows[j]["Teamid"].ToString());
                                        GteamID[j] = Convert.ToInt32(orderdatail.Rows[j]["Teamid"].ToString());
                                        GteamName[j] = orderdatail.Rows[j]["Title"].ToString();
                                        GNum[j] = Convert.ToInt32(orderdatail.Rows[j]["Num"].ToString());
                                        GResult[j] = orderdatail.Rows[j]["result"].ToString();
                                    }
                                }
                            }
                            else
                            {
                                // Single-deal order: id and title come from the Team record.
                                result = false;
                                teamModel = teambll.GetModel(Convert.ToInt32(dt.Rows[i]["Team_id"].ToString()));
                                if (teamModel != null)
                                {
                                    teamID = teamModel.Id;
                                    teamName = teamModel.Title;
                                }
                            }

                            strResult.Append("<td>");
                            if (result)
                            {
                                for (int j = 0; j < GteamID.Length; j++)
                                {

                                    strResult.Append("【项目" + GteamID[j] + "：" + GteamName[j] + "-" + "<font style='color:red'>" + Maticsoft.BLL.Order.Getbulletin(GResult[j].ToString()) + "</font>】");
                                }
                            }
                            else if (teamModel != null)
                            {
                                strResult.Append("【项目" + teamModel.Id + "：" + teamModel.Title + "-" + "<font style='color:red'>" + Maticsoft.BLL.Order.Getbulletin(dt.Rows[i]["result"].ToString()) + "</font>】");
                            }
                            strResult.Append("</td>");
                            strResult.Append("<td>");
                            #region
                            // Unknown service codes leave the cell empty.
                            switch (dt.Rows[i]["Service"].ToString())
                            {
                                case "yeepay":
                                    strResult.Append("易宝");
                                    break;
                                case "alipay":
                                    strResult.Append("支付宝");
                                    break;
                                case "tenpay":
                                    strResult.Append("财付通");
                                    break;
                                case "chinamobilepay":
                                    strResult.Append("移动支付");
                                    break;
                                case "chinabank":
                                    strResult.Append("网银在线");
                                    break;
                                case "credit":
                                    strResult.Append("余额付款");
                                    break;
                                case "cash":
                                    strResult.Append("线下支付");
                                    break;
                            }
                            #endregion
                            strResult.Append("</td>");
                            strResult.Append("<td>" + dt.Rows[i]["Price"].ToString() + "</td>");
                            // Total quantity, then the per-item breakdown with no separator
                            // between items. Example: two items "12" ×2 and "15" ×1 give
                            // "购买了3(1.项目:12:购买2件2.项目:15:购买1件)".
                            strResult.Append("<td>购买了" + dt.Rows[i]["Quantity"].ToString() + "(");

                            if (result)
                            {
                                for (int j = 0; j < GNum.Length; j++)
                                {
                                    strResult.Append(j + 1 + ".项目:" + GteamID[j].ToString() + ":购买" + GNum[j].ToString() + "件");
                                }
                            }
                            else
                            {
                                strResult.Append("1.项目:" + teamID + ":购买" + dt.Rows[i]["Quantity"].ToString() + "件");
                            }
                            strResult.Append(")</td>");

                            strResult.Append("<td>" + dt.Rows[i]["Fare"] + "</td>");
                            strResult.Append("<td>" + dt.Rows[i]["Origin"] + "</td>");
                            strResult.Append("<td>" + dt.Rows[i]["Money"] + "</td>");
                            strResult.Append("<td>" + dt.Rows[i]["Credit"] + "</td>");
                            strResult.Append("<td>" + dt.Rows[i]["State"] + "</td>");
                            strResult.Append("<td>" + dt.Rows[i]["Pay_time"] + "</td>");
                            // An empty remark is written as &nbsp; so the cell is not blank in the
                            // table.
                            if (dt.Rows[i]["Remark"].ToString() != "")
                            {
                                strResult.Append("<td>" + HttpUtility.HtmlEncode(dt.Rows[i]["Remark"].ToString()) + "</td>"); //备注处理
                            }
                            else
                            {
                                strResult.Append("<td>&nbsp;</td>");
                            }
                            // Express_id is looked up as a Category. When no category comes back,
                            // for example for orders without delivery, the cell gets &nbsp;.
                            categorymodel = categoryBll.GetModel(Convert.ToInt32(dt.Rows[i]["Express_id"].ToString()));
                            strResult.Append("<td>");
                            if (categorymodel != null)
                            {
                                strResult.Append(categorymodel.Name);
                            }
                            else
                            {
                                strResult.Append("&nbsp;");
                            }
                            strResult.Append("</td>");
                            strResult.Append("<td>" + HttpUtility.HtmlEncode(dt.Rows[i]["Username"].ToString()) + "</td>");
                            strResult.Append("<td>" + HttpUtility.HtmlEncode(dt.Rows[i]["Email"].ToString()) + "</td>");
                            strResult.Append("<td>" + HttpUtility.HtmlEncode(dt.Rows[i]["Mobile"].ToString()) + "</td>");
                            strResult.Append("<td>" + HttpUtility.HtmlEncode(dt.Rows[i]["Realname"].ToString()) + "</td>");
                            strResult.Append("<td>" + HttpUtility.HtmlEncode(dt.Rows[i]["Zipcode"].ToString()) + "</td>");
                            strResult.Append("<td>" + HttpUtility.HtmlEncode(dt.Rows[i]["Address"].ToString()) + "</td>");
                            strResult.Append("<td>" + dt.Rows[i]["Pay_id"].ToString() + "</td>");
                            strResult.Append("</tr>");
                        }
                    }
                }
                strResult.Append("</table></body></html>");
                // Discards everything already buffered for the page, including the script tag
                // added in OnLoad, so the file holds only the table.
                Response.ClearHeaders();
                Response.Clear();
                Response.Expires = 0;
                Response.Buffer = true;
                Response.AddHeader("Accept-Language", "zh-tw");
                // File name is team_yyyy-MM-dd.xls using the current date, URL-encoded as UTF-8.
                Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("team_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls", System.Text.Encoding.UTF8));
                Response.ContentType = "Application/octet-stream";
                Response.Write(strResult.ToString());
                // Response.End stops the rest of the page from rendering into the download. It
                // does this by raising ThreadAbortException.
                Response.End();
            }
        }
    }
}
