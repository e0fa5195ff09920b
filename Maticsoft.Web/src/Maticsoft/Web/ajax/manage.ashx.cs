using System;
using System.Collections.Generic;
using System.Web;
using System.Text;
using System.Data;
using System.Collections.Specialized;
using System.Threading;
using Maticsoft.Model;
using Maticsoft.BLL;
using Maticsoft.DBUtility;
using Utils;

namespace Maticsoft.Web.ajax
{
    /// <summary>
    /// This handles the admin ajax actions chosen by the "action" parameter. Each reply is a JSON
    /// envelope typed "alert", "dialog", "eval" or "updater" for the client script.
    /// </summary>
    public class manage : tuanWeb.BasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            // Every action needs a non-empty admin cookie. Without one, only the login alert is
            // written and nothing else runs.
            if (GetCookie(admin) == string.Empty)
            {
                Response.Write(WebSiteHelper.GetJson("您还没有登录或登录超时，请重新登录！", "alert"));
                return;
            }

            string str;
            string sAction = Helper.GetString(Request["action"], string.Empty);
            string detailId  = Helper.GetString(Request["detailid"], string.Empty);
            // HttpRequest key lookups ignore case, so "Id" and "id" read the same value. Id only
            // gates the InviteView and showbuy branches, while tid supplies the number.
            string Id = Helper.GetString(Request["Id"], string.Empty);
            string pageIndex = Helper.GetString(Request["pageIndex"], string.Empty);
            string tid = Helper.GetString(Request["id"], string.Empty);
            string orderview = Helper.GetString(Request["orderview"], string.Empty);
            string rid = Helper.GetString(Request["rid"], string.Empty);
            string nid = Helper.GetString(Request["nid"], string.Empty);
            string orderid = Helper.GetString(Request["orderid"], string.Empty);
            if (rid != string.Empty) {
                rid = rid.ToLower();
            }
            if ("teamdetail" == sAction)//显示团购明细
            {
                if (!CheckUserAuth(tuanWeb.BasePage.team)) {
                    Response.Write(WebSiteHelper.GetJson("您没有项目管理的操作权限", "alert"));
                    Response.End();
                    return;
                }
                str = WebSiteHelper.LoadPageString("~/ajaxPage/manage_ajax_dialog_teamdetail.aspx?id=" + tid);
                Response.Write(WebSiteHelper.GetJson(str, "dialog"));
                
            }
            else if ("userview" == sAction)
            {
                if (!CheckUserAuth(admin) || !CheckUserAuth(order)) {
                    Response.Write(WebSiteHelper.GetJson("您不具备系统管理权限", "alert"));
                    return;
                }

                str = WebSiteHelper.LoadPageString("~/webpage/ajaxPage/Ajax_user.aspx?Id=" + Helper.GetInt(tid,0).ToString());
                Response.Write(WebSiteHelper.GetJson(str, "dialog"));
                
            }
            else if ("InviteView" == sAction && Id != "" && pageIndex != "")
            {
                str = "<div class=\"guanbi\"><span style='float:right;width:35px;padding-right:20px;background:url(" + WWWprefix + "upfile/Manager/i/bg-newbie-close.gif) no-repeat 100% 50%;*background-position:100% 45%;color:#2f2f2f;cursor:pointer;font-weight:normal;' onclick=\"return X.boxClose();\"  id=\"order-pay-dialog-close\">关闭</span></div><iframe width='700px' style='background_color:#FFFFFF;height:500px;' frameborder='0' src=\"" + Page.ResolveUrl("~/webpage/ajaxPage/Index_Yaoqing.aspx?Id=" + Helper.GetInt(tid, 0).ToString() + "&pageIndex=" + Helper.GetInt(pageIndex, 0).ToString() + "\"></iframe></font>");
                Response.Write(WebSiteHelper.GetJson(str, "dialog"));
                
            }
            else if ("showbuy" == sAction && Id != "" && pageIndex != "")
            {
                str = "<div class=\"guanbi\"><span style='float:right;width:35px;padding-right:20px;background:url(" + WWWprefix + "upfile/Manager/i/bg-newbie-close.gif) no-repeat 100% 50%;*background-position:100% 45%;color:#2f2f2f;cursor:pointer;font-weight:normal;' onclick=\"return X.boxClose();\"  id=\"order-pay-dialog-close\">关闭</span></div><iframe width='700px' style='background_color:#FFFFFF;height:500px;' frameborder='0' src=\"" + Page.ResolveUrl("~/webpage/ajaxPage/showorder.aspx?Id=" + Helper.GetInt(tid, 0).ToString() + "&pageIndex=" + Helper.GetInt(pageIndex, 0).ToString() + "\"></iframe></font>");
                Response.Write(WebSiteHelper.GetJson(str, "dialog"));
                
            }
            else if ("orderview" == sAction)//显示订单明细
            {
                if (!CheckUserAuth(tuanWeb.BasePage.order)) {
                    Response.Write(WebSiteHelper.GetJson("您没有项订单管理的操作权限", "alert"));
                    Response.End();
                    return;
                }

                str = WebSiteHelper.LoadPageString("~/webpage/ajaxPage/manage_ajax_dialog_orderview.aspx?orderview=" + Helper.GetInt(orderview, 0) + "&pagenum=" + Request["pagenum"] + "&y=" + Request["y"]);
                Response.Write(WebSiteHelper.GetJson(str, "dialog"));
                
            }
            else if ("noticesms" == sAction)//发送券短信
            {
                if (!CheckUserAuth(tuanWeb.BasePage.team))
                {
                    Response.Write(WebSiteHelper.GetJson("您没有项目管理权限", "alert"));
                    return;
                }

                // nid is how many rows have been handled so far. With a page size of 1, page rn =
                // nid + 1 is the next row, so nid 0 reads row 1.
                int rn = Helper.GetInt(nid, 0) + 1;
                Pagers ps;
                // The left join yields one row per coupon, or one row with empty coupon columns
                // for an order without coupons. The two-key sort keeps row positions stable
                // between the repeated requests.
                ps = DbHelperSQL.SelectByPager("*", string.Empty, "Create_time asc,couponcreatetime asc", rn, 1, "(select [Order].*,Coupon.Id as couponid,Coupon.Create_time as couponcreatetime,Secret,Expire_time from [Order] left join Coupon on(Coupon.Order_id=[Order].Id) where [Order].Team_id=" + Helper.GetInt(tid, 0) + ") tx1 ", string.Empty, string.Empty);
                // With a page size of 1, TotalPage equals the row count. Once rn passes it, every
                // row has been handled.
                if (rn > ps.TotalPage)
                {
                    Response.Write(WebSiteHelper.GetJson("发送完毕", "alert"));
                    return;
                }
                var object_1 = ps.MyData.Rows[0];
                Maticsoft.BLL.Team team_1_service;
                Maticsoft.Model.Team team_1_model;
                Maticsoft.BLL.Coupon coupon_1_service;
                // An empty couponid means the join found no coupon. Quantity coupons are created
                // and each one is texted separately.
                if (object_1["couponid"].ToString() == String.Empty)//补发短信新建券，这种情况为很少见，一般不会出现
                {
                    team_1_service = new Maticsoft.BLL.Team();
                    team_1_model = team_1_service.GetModel(Convert.ToInt32(object_1["Team_id"]));
                    coupon_1_service = new Maticsoft.BLL.Coupon();
                    int quantityorder_1 = Convert.ToInt32(object_1["Quantity"]);
                    for (int i_1 = 0; i_1 < quantityorder_1; i_1++)
                    {
                        Maticsoft.Model.Coupon coupon_1_model=new Maticsoft.Model.Coupon();
						coupon_1_model.Team_id=Convert.ToInt32(object_1["Team_id"]);
						coupon_1_model.Order_id=Convert.ToInt32(object_1["id"]);
						coupon_1_model.Type="consume";
						coupon_1_model.Credit=team_1_model.Credit;
						coupon_1_model.Consume="N";
						coupon_1_model.User_id=Convert.ToInt32(object_1["User_id"]);
						coupon_1_model.Create_time=DateTime.Now;
						coupon_1_model.Expire_time=team_1_model.Expire_time;
						coupon_1_model.Partner_id=team_1_model.Partner_id;
						coupon_1_model.Id=Helper.GetRandomString(12);
						coupon_1_model.Secret=Utility.GetCouponpass();
						coupon_1_model.Sms=coupon_1_model.Sms + 1;
						coupon_1_model.Sms_time=DateTime.Now;
                        coupon_1_service.Add(coupon_1_model);
                        //发券短信
                        List<string> mobile_1 = new List<string>();
                        mobile_1.Add(object_1["mobile"].ToString());
                        string msg_1 = ASSystem.abbreviation + "项目：" + team_1_model.Product + "，编号：" + coupon_1_model.Id + "，密码：" + coupon_1_model.Secret + "，有效期至：" + coupon_1_model.Expire_time.ToString("yyyy年MM月dd日");
                        SendSMS(mobile_1, msg_1);
                        //规划下一次发送信息
                        rn++;
                    }
                }
                else
                {
                    team_1_service = new Maticsoft.BLL.Team();
                    team_1_model = team_1_service.GetModel(Convert.ToInt32(object_1["Team_id"]));
                    coupon_1_service = new Maticsoft.BLL.Coupon();
                    Maticsoft.Model.Coupon coupon_1_model = coupon_1_service.GetModel(object_1["couponid"].ToString());
                    coupon_1_model.Sms = coupon_1_model.Sms + 1;
                    coupon_1_model.Sms_time = DateTime.Now;
                    coupon_1_service.Update(coupon_1_model);
                    //发券短信
                    List<string> mobile_1 = new List<string>();
                    mobile_1.Add(object_1["mobile"].ToString());
                    string msg_1 = ASSystem.abbreviation + "项目：" + team_1_model.Product + "，编号：" + coupon_1_model.Id + "，密码：" + coupon_1_model.Secret + "，有效期至：" + coupon_1_model.Expire_time.ToString("yyyy年MM月dd日");
                    SendSMS(mobile_1, msg_1);
                    //规划下一次发送信息
                    rn++;
                }
                // The client runs this script, which calls X.misc.noticesms again with the index
                // of the last row handled (rn - 1). That repeats the loop until the "done" alert.
                Response.Write(WebSiteHelper.GetJson("X.misc.noticesms(" + Helper.GetInt(tid, 0) + "," + (rn - 1) + ");", "eval"));
                return;
            }
            else if ("noticesmssubscribe" == sAction)//发送订阅短信
            {
                if (!CheckUserAuth(tuanWeb.BasePage.team)) {
                    Response.Write(WebSiteHelper.GetJson("您没有项目管理权限", "alert"));
                    return;
                }
                Maticsoft.BLL.Team team_1_service;
                Maticsoft.Model.Team team_1_model;

                team_1_model = new Maticsoft.Model.Team();
                team_1_service = new Maticsoft.BLL.Team();
                team_1_model = team_1_service.GetModel(Helper.GetInt(tid,0));
                //计算出当前索引，
                //nid 为已发送数量
                int pageindex = Helper.GetInt(nid, 0);
                if (pageindex == 0)
                {
                    pageindex = 1;
                }
                else {
                    if (pageindex % 20 > 0)
                    {
                        pageindex = pageindex / 20 + 1;
                    }
                    else {
                        pageindex = pageindex / 20;
                    }
                    pageindex++;
                }
                // Only a nid of -20 or lower leaves pageindex at 0 or below. For example, -25
                // gives -1 + 1 = 0, and then nothing is written.
                if (pageindex > 0)
                {
                    Pagers ps = DbHelperSQL.SelectByPager("*", "City_id=" + team_1_model.City_id + " and Enable='Y'", "id asc", pageindex, 20, "Smssubscribe", string.Empty, string.Empty);
                    if (pageindex > ps.TotalPage)
                    {
                        Response.Write(WebSiteHelper.GetJson("订阅短信发送完毕", "alert"));
                        return;
                    }
                    DataTable dt = ps.MyData;
                    // This is the count of rows through the end of this page, and it becomes the
                    // new nid. A full page 2 gives 40.
                    int recnum = (ps.CurrentPage - 1) * 20 + dt.Rows.Count;
                    nid = recnum.ToString();
                    List<string> mobileList = new List<string>();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        mobileList.Add(dt.Rows[i]["Mobile"].ToString());
                    }
                    // One SMS call covers the whole page of up to 20 numbers. On failure the
                    // client gets an alert and the loop stops.
                    if (SendSMS(mobileList, ASSystemArr["sitename"] + "今日团购:" + team_1_model.Product))
                    {
                        Response.Write(WebSiteHelper.GetJson("X.misc.noticenextsms(" + Helper.GetInt(tid, 0) + "," + nid + ");", "eval"));
                        return;
                    }
                    else {
                        Response.Write(WebSiteHelper.GetJson("短信发送失败请检查设置", "alert"));
                        return;
                    }
                }

            }
            else if ("noticesubscribe" == sAction)//发送订阅信息
            {
                if (!CheckUserAuth(tuanWeb.BasePage.team))
                {
                    Response.Write(WebSiteHelper.GetJson("您不具备项目管理的权限", "alert"));
                    Response.End();
                    return;
                }
                // The first call stores a time 10 minutes back, so the first mail is not delayed.
                if (Session["time"] == null) {
                    Session.Add("time", DateTime.Now.AddMinutes(-10));
                }
                DateTime last = (DateTime)Session["time"];
                Maticsoft.BLL.Team teamdao = new Maticsoft.BLL.Team();
                Maticsoft.Model.Team team_1_model=new Maticsoft.Model.Team();
                team_1_model = teamdao.GetModel(Helper.GetInt(tid,0));
                int si = 0;
                // si is the wait between mails in seconds. It stays 0 when mailinterval is not
                // set.
                if (ASSystem.mailinterval != null) {
                    si = (int)ASSystem.mailinterval;
                }


                
                
                Pagers ps;
                // One Mailer row is handled per request, at 1-based position nid + 1.
                int rn = Helper.GetInt(nid, 0) + 1;
                
                if (rn > 0)
                {
                    // A team with City_id 0 mails every subscriber. Otherwise only subscribers of
                    // that city are mailed.
                    string sql = " 1=1";
                    if (team_1_model.City_id != 0) {
                        sql = "City_id="+team_1_model.City_id;
                    }

                    ps = DbHelperSQL.SelectByPager("*", sql, "id asc", rn, 1, "Mailer",string.Empty,string.Empty);
                    if (rn > ps.TotalPage)
                    {
                        Response.Write(WebSiteHelper.GetJson("clearTimeout(outtime);alert('订阅邮件发送完毕');", "eval"));
                        return;
                    }
                    DataTable dt = ps.MyData;
                    //给定时间发送，请求后发送间隔时间。---begin

                    TimeSpan ts = DateTime.Now - last;
                    rn = int.Parse(nid) + 1;
                    nid = rn.ToString();
                    // ts.Seconds is only the 0–59 seconds part of the elapsed time. For example, 1
                    // min 5 s gives 5, so with si 30 the thread sleeps 25 s.
                    if (ts.Seconds - si < 0)
                    {
                        // This blocks the request thread for the rest of the interval before
                        // sending.
                        Thread.Sleep((si - ts.Seconds) * 1000);
                        List<string> toList = new List<string>();
                        toList.Add(dt.Rows[0]["Email"].ToString());
                        string err = string.Empty;
                        if (SendMail(toList, ASSystemArr["sitename"] + "今日团购:" + team_1_model.Product, WebSiteHelper.LoadPageString("~/Template/mail_subscribe_team.aspx?mailid=" + dt.Rows[0]["id"] + "&teamid=" + team_1_model.Id.ToString()), out err))
                        {
                            // The client re-arms a timer of (si + 300) * 1000 ms, for example
                            // 310000 ms when si is 10. If no reply arrives in that time, the user
                            // is asked whether to continue.
                            Response.Write(WebSiteHelper.GetJson("clearTimeout(outtime);X.misc.noticenext(" + Helper.GetInt(tid, 0) + "," + nid + ");outtime=setTimeout(\"if(window.confirm('超时时间已到，是否继续发送')){X.misc.noticenext(" + Helper.GetInt(tid, 0) + "," + nid + ")};\"," + (si + 300) * 1000 + ");", "eval"));
                        }
                        else
                        {
                            Response.Write(WebSiteHelper.GetJson("clearTimeout(outtime);if(window.confirm('邮件发送失败，原因:" + err + "\\r\\n是否继续')){X.misc.noticenext(" + Helper.GetInt(tid, 0) + "," + nid + ")}", "eval"));

                        }

                    }
                    else {
                        List<string> toList = new List<string>();
                        string err = string.Empty;
                        toList.Add(dt.Rows[0]["Email"].ToString());
                        if (SendMail(toList, ASSystemArr["sitename"] + "今日团购:" + team_1_model.Product, WebSiteHelper.LoadPageString("~/Template/mail_subscribe_team.aspx?mailid=" + dt.Rows[0]["id"] + "&teamid=" + team_1_model.Id.ToString()), out err))
                        {
                            Response.Write(WebSiteHelper.GetJson("clearTimeout(outtime);X.misc.noticenext(" + Helper.GetInt(tid, 0) + "," + nid + ");outtime=setTimeout(\"if(window.confirm('超时时间已到，是否继续发送')){X.misc.noticenext(" + Helper.GetInt(tid, 0) + "," + nid + ")};\"," + (si + 300) * 1000 + ");", "eval"));
                        }
                        else
                        {
                            Response.Write(WebSiteHelper.GetJson("clearTimeout(outtime);if(window.confirm('邮件发送失败，原因：" + err + "\\r\\n是否继续')){X.misc.noticenext(" + Helper.GetInt(tid, 0) + "," + nid + ")}", "eval"));
                        }
                    }
                    //给定时间发送--end
                    Session["time"] = DateTime.Now;
                }
            }
            else if ("categoryedit" == sAction)
            {
                if (!CheckUserAuth(admin) ) {
                    Response.Write(WebSiteHelper.GetJson("您不具备系统管理权限", "alert"));
                    return;
                }
                // Admin rights were already required above, so this passes when IsManage or
                // IsSupper is set.
                if ((IsManage && CheckUserAuth(admin)) || IsSupper)
                {
                    string update = string.Empty;
                    if (Request["update"] != null)
                    {
                        update = "&update=" + Helper.GetString(Request["update"],string.Empty);
                    }
                    str = WebSiteHelper.LoadPageString("~/WebPage/ajaxPage/Type.aspx?zone=" + Helper.GetString( Request["zone"],string.Empty) + update);
                    Response.Write(WebSiteHelper.GetJson(str, "dialog"));
                }
            }
            else {//与manage公用一个方法
                switch(sAction)
                {
                    case "authorization":
                        if (!CheckUserAuth(admin))
                        {
                            Response.Write(WebSiteHelper.GetJson("您不具备系统管理权限", "alert"));
                        }
                        else
                        {
                            str = WebSiteHelper.LoadPageString("~/WebPage/ajaxPage/Ajax_Manager_Type.aspx?id=" + tid);
                            Response.Write(WebSiteHelper.GetJson(str, "dialog"));
                        }
                        return;
					case "teamcoupon":
                        if (!CheckUserAuth(tuanWeb.BasePage.team))
                        {
                            Response.Write(WebSiteHelper.GetJson("您没有项目管理权限", "alert"));
                        }
                        else {
                            string fieldNames="*";
                            string filter = string.Empty;
                            string orderBy="id asc";
                            // The inner query counts the existing coupons for each paid order of
                            // the team, with isnull turning "none" into 0. Only orders whose
                            // quantity exceeds that count are kept.
                            DataTable dt = DbHelperSQL.SelectByFilter(fieldNames, filter, orderBy, "(select * from (select id,quantity,isnull(num,0) as num,mobile,user_id "+
                                                               " from [order] left join (select count(*) as num,order_id from coupon where team_id="+Helper.GetInt(tid, 0)+
                                                               " group by order_id)t on([order].id=[t].order_id) where team_id="+Helper.GetInt(tid, 0)+" and state='pay')t where quantity>num)t");
                            for (int k = 0; k < dt.Rows.Count; k++)
                            {
                                DataRow object_1 = dt.Rows[k];
                                Maticsoft.Model.Team team_1_model;
                                team_1_model = new Maticsoft.BLL.Team().GetModel(Convert.ToInt32(tid));
                                Maticsoft.Model.UserInfo user_11 = new Maticsoft.BLL.UserInfo().GetModel(Convert.ToInt32(object_1["user_id"]));
                                Maticsoft.BLL.Coupon coupon_1_service;
                                coupon_1_service = new Maticsoft.BLL.Coupon();
                                int quantityorder_1 = Convert.ToInt32(object_1["Quantity"]);
                                int hasnum = Convert.ToInt32(object_1["num"]);
                                // Only the missing coupons are made. For example, quantity 3 with
                                // 1 existing coupon creates 2.
                                for (int i_1 = hasnum; i_1 < quantityorder_1; i_1++)
                                {
                                    Maticsoft.Model.Coupon coupon_1_model = new Maticsoft.Model.Coupon();
                                    coupon_1_model.Team_id = Convert.ToInt32(tid);
                                    coupon_1_model.Order_id = Convert.ToInt32(object_1["id"]);
                                    coupon_1_model.Type = "consume";
                                    coupon_1_model.Credit = team_1_model.Credit;
                                    coupon_1_model.Consume = "N";
                                    coupon_1_model.User_id = Convert.ToInt32(object_1["User_id"]);
                                    coupon_1_model.Create_time = DateTime.Now;
                                    coupon_1_model.Expire_time = team_1_model.Expire_time;
                                    coupon_1_model.Partner_id = team_1_model.Partner_id;
                                    coupon_1_model.Id = Helper.GetRandomString(12);
                                    coupon_1_model.Secret = Utility.GetCouponpass();
                                    coupon_1_model.Sms = coupon_1_model.Sms + 1;
                                    coupon_1_model.Start_time = team_1_model.Start_time;
                                    coupon_1_model.Sms_time = DateTime.Now;
                                    coupon_1_service.Add(coupon_1_model);
                                    //发券短信
                                    List<string> mobile_1 = new List<string>();
                                    mobile_1.Add(user_11.Mobile);
                                    string msg_1 = ASSystem.abbreviation + "项目：" + team_1_model.Product + "，编号：" + coupon_1_model.Id + "，密码：" + coupon_1_model.Secret + "，有效期至：" + coupon_1_model.Expire_time.ToString("yyyy年MM月dd日");
                                    SendSMS(mobile_1, msg_1);
                                }
                                //发送团购券信息短信 end
                            }
                            SetSuccess("自动发券完毕");
                        }
						return;
					case "updateorder":
						if (!CheckUserAuth(tuanWeb.BasePage.order))
						{
							Response.Write(WebSiteHelper.GetJson("您没有项订单管理的操作权限", "alert"));
							return;
						}
						int orderid_=Helper.GetInt(Request["orderid"],0);
						int expressid_=Helper.GetInt(Request["expressid"],0);
						// ExecuteSql returns the number of affected rows, which is 0 when no order
						// has that id.
						if(DbHelperSQL.ExecuteSql("update [order] set Express_id='"+expressid_+"' where id="+orderid_)>0)
						{
							Response.Write(WebSiteHelper.GetJson("$('#orderbutton"+orderid_+"').val('保存成功')", "eval"));
						}
						else
						{
							Response.Write(WebSiteHelper.GetJson("$('#orderbutton"+orderid_+"').val('保存失败')", "eval"));
						}
                        Response.End();
						return;
					case "freight"://显示编辑运费的窗口
						str=WebSiteHelper.LoadPageString("~/webpage/ajaxpage/manage_expressprice.aspx?id="+tid);
                        Response.Clear();
						Response.Write(WebSiteHelper.GetJson(str,"dialog"));
						Response.End();
						return;
					case "freightedit":
						if (!CheckUserAuth(admin))
						{
							Response.Write(WebSiteHelper.GetJson("您不具备系统管理权限", "alert"));
							return;
						}
						decimal oneprice=Helper.GetDecimal(Request["oneprice"],0);
						decimal twoprice=Helper.GetDecimal(Request["twoprice"],0);
						using(tuanDataBase dbHelper=new tuanDataBase(false)) {
							Utils.DBHelper.ExpressPrice_Edit(dbHelper,Helper.GetInt(tid,0),oneprice,twoprice);
						}
						SetSuccess("运费设置成功");
						Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.AbsoluteUri : "/WebPage/Type_KuaidiGongsi.aspx", false);
                        Response.End();
						return;
					case "nocitysview"://显示不配送区域编辑窗口
						str=WebSiteHelper.LoadPageString("~/webpage/ajaxpage/nocitysview.aspx?expressid="+tid);
                        Response.Clear();
						Response.Write(WebSiteHelper.GetJson(str,"dialog"));
						Response.End();
						return;
					case "nocitysedit":
                        Response.Clear();
						if (!CheckUserAuth(admin))
						{
							Response.Write(WebSiteHelper.GetJson("您不具备系统管理权限", "alert"));
							return;
						}
						// Nothing is written when tid is not positive. act "no" passes true and
						// any other act passes false.
						if(Helper.GetInt(tid,0)>0)
                        {
							int cityid=Helper.GetInt(Request["cityid"],0);
							if(Helper.GetString(Request["act"],string.Empty)=="no") {
								Utils.ActionHelper.Manager_SetNoCitys(cityid,Helper.GetInt(tid,0),true);
							}
							else {
								Utils.ActionHelper.Manager_SetNoCitys(cityid,Helper.GetInt(tid,0),false);
							}
						}
						return;
					case "adminremark"://显示管理留言
						str=WebSiteHelper.LoadPageString("~/webpage/ajaxpage/manage_getorder_adminremark.aspx?id="+Helper.GetInt(tid,0));
						Response.Clear();
						// OrderedDictionary keeps "id" before "html" in the JSON. The "updater"
						// envelope names the element to replace.
						OrderedDictionary upobj=new OrderedDictionary();
						upobj.Add("id","adminremark");
						upobj.Add("html",str);
						Response.Write(WebSiteHelper.GetJson(upobj,"updater"));
						Response.End();
						return;
					case "submitadminremark"://保存管理员留言
						string content_=Helper.GetString(Request.Form["content"],String.Empty);
						// Empty content is not stored, and this action writes no response in
						// either case.
						if(content_.Length >0)//内容不为空才记录
						{
							ActionHelper.Manager_AddReMark(AsUser.Id,content_,Helper.GetInt(tid,0));
						}
						break;
					default:
						break;
                }
            }
        }
    }
}
