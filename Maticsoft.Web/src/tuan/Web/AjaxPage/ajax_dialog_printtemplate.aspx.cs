/*
 * Builds the data for a print-template dialog after checking that the caller is a logged-in
 * manager, either by the cookie named by admin or by a request value that IsManagerByDecryptValue
 * accepts. The action parameter picks the mode. For "add" and "edit" only actionstring is set. For
 * "print" it loads one order by oid, or a batch of orders chosen by a where clause that must match
 * the one stored in the session. Each order becomes an ordered set of recipient, sender and
 * product text fields, and the list is serialized as JSON into printdata.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Collections.Specialized;
using Maticsoft.DBUtility;
using Utils;
using Maticsoft.BLL;
using Maticsoft.Model;

namespace tuan.Web.AjaxPage
{
    public partial class ajax_dialog_printtemplate : tuanWeb.BasePage
    {
        private string Action = string.Empty;
        /// <summary>
        /// Ends up as "add", "edit|&lt;id&gt;" or "print|&lt;template id&gt;", and stays empty for
        /// any other action or when no row is printed.
        /// </summary>
        protected string actionstring = string.Empty;
        /// <summary>
        /// JSON of the print list, or empty when nothing was loaded.
        /// </summary>
        protected string printdata = string.Empty;

        protected override void OnLoad(EventArgs e)
        {
            //验证是否登陆
            if (GetCookie(admin) == string.Empty)
            {
                // With no cookie, the request value named by admin is checked instead; it must be
                // non-empty and pass IsManagerByDecryptValue.
                string adminValue = Helper.GetString(Request[admin], string.Empty);
                if ((adminValue.Length == 0) || (!IsManagerByDecryptValue(adminValue)))
                {
                    // On failure only a JSON alert is written and the method returns, so
                    // actionstring and printdata stay empty.
                    Response.Write(WebSiteHelper.GetJson("您还没有登录或登录超时，请重新登录！", "alert"));
                    return;
                }
            }
            Action = Helper.GetString(Request["action"], string.Empty);
            if (Action == "add")
            {
                actionstring = "add";
            }
            else if (Action == "edit")
            {
                // 0 is passed as the fallback for id, so id=12 gives "edit|12".
                actionstring = "edit|" + Helper.GetInt(Request["id"], 0).ToString();
            }
            else if (Action == "print")
            {
                int oid = Helper.GetInt(Request["oid"], 0);
                // A positive oid selects single-order printing; any other value falls through to
                // batch printing.
                if (oid > 0)
                {
                    // The inner query joins the order to Category through Express_id to get Ename,
                    // then matches template_print by template_name. The left joins keep the order
                    // even with no matching express or template, which leaves the template columns
                    // null.
                    DataTable dt = DbHelperSQL.Query("select t.Realname,t.mobile,t.Zipcode,t.Address,t.Remark,t.result,template_print.template_value,template_print.id,express_no,t.Id as orderid,t.Team_id as teamid,t.Quantity as quantity,express_no from (" + "select [Order].*,Category.Ename from [Order] left join Category on([Order].Express_id=Category.Id)" + ")t left join template_print on(t.Ename=template_print.template_name) where t.id=" + oid).Tables[0];
                    List<object> printlist = new List<object>();
                    // Data is built only for exactly one row; zero rows, or several when more than
                    // one template shares the name, leave printdata empty.
                    if (dt.Rows.Count == 1)
                    {
                        DataRow m = dt.Rows[0];
                        //当前模板的编号
                        actionstring = "print|" + m["id"].ToString();
                        OrderedDictionary od1 = new OrderedDictionary();
                        //固定
                        od1.Add("orderid", m["orderid"].ToString());
                        od1.Add("express_no", m["express_no"].ToString());
                        // Each text field gets a trailing space, so an empty or null value still
                        // becomes " ".
                        od1.Add("textBlock6", m["realname"].ToString() + " ");
                        od1.Add("textBlock10", m["remark"].ToString() + " ");
                        od1.Add("textBlock9", m["zipcode"].ToString() + " ");
                        od1.Add("textBlock8", m["address"].ToString() + " ");
                        od1.Add("textBlock7", m["mobile"].ToString() + " ");
                        //发货人
                        NameValueCollection SystemConfig = new Maticsoft.Web.SystemConfig().GetSystem();
                        // The sender fields come from the system configuration rather than from
                        // the order.
                        od1.Add("textBlock5", SystemConfig["zipcode"] + " ");
                        od1.Add("textBlock11", SystemConfig["remark"] + " ");
                        od1.Add("textBlock4", SystemConfig["address"] + " ");
                        od1.Add("textBlock3", SystemConfig["danwei"] + " ");
                        od1.Add("textBlock2", SystemConfig["mobile"] + " ");
                        od1.Add("textBlock1", SystemConfig["sendname"] + " ");
                        //权衡使用商品
                        if (Convert.ToInt32(m["teamid"]) > 0)
                        {
                            // A positive order team id means a single product, described from the
                            // order's own result and quantity, e.g.
                            // "订单编号:15,产品(ID:7,<bulletin>,数量:2)".
                            od1.Add("textBlock12", "订单编号:" + m["orderid"].ToString() + ",产品(ID:" + m["teamid"].ToString() + "," + Maticsoft.BLL.Order.Getbulletin(m["result"].ToString()) + ",数量:" + m["quantity"] + ")");
                        }
                        else
                        {
                            string strresult = "订单编号:" + m["orderid"].ToString();
                            // Otherwise the products are read from orderdetail sorted by teamid,
                            // and one "产品(...)" part is appended per row. For example, two rows
                            // give two parts after the order number.
                            DataTable dt2 = DbHelperSQL.SelectByFilter("teamid,num,result", "order_id=" + m["orderid"], "teamid asc", "orderdetail");
                            for (int i1 = 0; i1 < dt2.Rows.Count; i1++)
                            {
                                DataRow m2 = dt2.Rows[i1];
                                strresult += ",产品(ID:" + m2["teamid"] + ",总数量:" + m2["num"] + "," + Maticsoft.BLL.Order.Getbulletin(m2["result"].ToString()) + ")";
                            }
                            od1.Add("textBlock12", strresult);
                        }
                        printlist.Add(od1);

                        OrderedDictionary root = new OrderedDictionary();
                        // The list is stored under the key held in order, so the JSON is one
                        // object whose single member is the array.
                        root.Add(order, printlist);
                        printdata = JsonHelper.GetJsonFromObject(root);
                    }
                }
                else
                {
                    //批量打印:只打印本会话的未打印订单列表给出的条件
                    string where1 = Helper.GetString(Request["where"], string.Empty);
                    // A batch is printed only if the posted where string is non-empty and exactly
                    // equal to the value kept in Session["printwhere"].
                    if (where1.Length > 0 && where1 == Convert.ToString(Session["printwhere"]))
                    {
                        // Only after that match is the string turned from Base64 into bytes and
                        // URL-decoded as UTF-8 into the SQL condition.
                        where1 = HttpUtility.UrlDecode(Convert.FromBase64String(where1), System.Text.Encoding.UTF8);
                        // Columns are aliased to the same names used in the single-order query, so
                        // the row-building code below reads identical fields. The inner join to
                        // User drops orders without a user, and rows come out by pay_time
                        // ascending.
                        DataTable dt = DbHelperSQL.Query("select order_realname as realname,t.order_mobile as mobile,order_zipcode as zipcode,order_address as address,t.Remark,t.result,template_print.template_value,template_print.id,express_no,order_id as orderid,t.Team_id as teamid,t.Quantity as quantity from (" + "select t.*,Category.Ename from (" + "select [Order].Id as order_id,User_id,Email,Username,Quantity,Origin,Service,Credit,[order].Money as order_money,Express,[Order].Create_time as order_create_time,Pay_time,[user].mobile as user_mobile,state,team_id,pay_id,Express_no,[order].mobile as order_mobile,Express_id,[order].Address as order_address,express_xx,[order].Realname as order_realname,[order].Zipcode as order_zipcode,Remark,result from [Order] inner join [User] on([Order].User_id=[User].Id) where " + where1 + ")t left join Category on([t].Express_id=Category.Id)" + ")t left join template_print on(t.Ename=template_print.template_name) order by pay_time asc").Tables[0];
                        List<object> printlist = new List<object>();
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            DataRow m = dt.Rows[i];
                            //当前模板的编号
                            actionstring = "print|" + m["id"].ToString();
                            OrderedDictionary od1 = new OrderedDictionary();
                            //固定
                            od1.Add("orderid", m["orderid"].ToString());
                            od1.Add("express_no", m["express_no"].ToString());
                            od1.Add("textBlock6", m["realname"].ToString() + " ");
                            od1.Add("textBlock10", m["remark"].ToString() + " ");
                            od1.Add("textBlock9", m["zipcode"].ToString() + " ");
                            od1.Add("textBlock8", m["address"].ToString() + " ");
                            od1.Add("textBlock7", m["mobile"].ToString() + " ");
                            //发货人
                            NameValueCollection SystemConfig = new Maticsoft.Web.SystemConfig().GetSystem();
                            od1.Add("textBlock5", SystemConfig["zipcode"] + " ");
                            od1.Add("textBlock11", SystemConfig["remark"] + " ");
                            od1.Add("textBlock4", SystemConfig["address"] + " ");
                            od1.Add("textBlock3", SystemConfig["danwei"] + " ");
                            od1.Add("textBlock2", SystemConfig["mobile"] + " ");
                            od1.Add("textBlock1", SystemConfig["sendname"] + " ");
                            //权衡使用商品
                            if (Convert.ToInt32(m["teamid"]) > 0)
                            {
                                od1.Add("textBlock12", "订单编号:" + m["orderid"].ToString() + ",产品(ID:" + m["teamid"].ToString() + "," + Maticsoft.BLL.Order.Getbulletin(m["result"].ToString()) + ",数量:" + m["quantity"] + ")");
                            }
                            else
                            {
                                string strresult = "订单编号:" + m["orderid"].ToString();
                                // This uses the same orderdetail lookup as the single-order
                                // branch, run once per order that has no team id.
                                DataTable dt2 = DbHelperSQL.SelectByFilter("teamid,num,result", "order_id=" + m["orderid"], "teamid asc", "orderdetail");
                                for (int i1 = 0; i1 < dt2.Rows.Count; i1++)
                                {
                                    DataRow m2 = dt2.Rows[i1];
                                    strresult += ",产品(ID:" + m2["teamid"] + ",总数量:" + m2["num"] + "," + Maticsoft.BLL.Order.Getbulletin(m2["result"].ToString()) + ")";
                                }
                                od1.Add("textBlock12", strresult);
                            }
                            printlist.Add(od1);
                        }

                        // The root is serialized even when no rows matched, giving an empty list.
                        OrderedDictionary root = new OrderedDictionary();
                        root.Add(order, printlist);
                        printdata = JsonHelper.GetJsonFromObject(root);
                    }
                }
            }
        }
    }
}
