using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;
using Maticsoft.Model;

public partial class WebPage_Index_YaoqingFanli : tuanWeb.HelpBBasePage
{
    public Maticsoft.BLL.UserInfo userInfo = new Maticsoft.BLL.UserInfo();
    public Maticsoft.Model.UserInfo usermodel = new UserInfo();
    public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
    public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
    public Maticsoft.Model.Order ordermodel = new Order();
    public Maticsoft.Model.Team teammodel = new Team();
    public Maticsoft.BLL.Invite invite = new Maticsoft.BLL.Invite();
    public Maticsoft.Model.Invite invitemodel = new Maticsoft.Model.Invite();
    public Maticsoft.Model.Flow flowmodel = new Flow();
    public Maticsoft.BLL.Flow flowbll = new Maticsoft.BLL.Flow();
    /// <summary>
    /// Default tab is the pending list; confirm and cancel links are shown only while type is "Y".
    /// </summary>
    public string type = "Y";
    public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
    public List<Maticsoft.Model.orderdetail> detaillist = new List<orderdetail>();
    //列表 
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        fanLi();
    }
    /// <summary>
    /// Rebuilds the header into Literal1 and the rows into Literal2, using the current sqlWhere and
    /// pager position, so it can be called again after any change.
    /// </summary>
    private void fanLi()
    {
        int recordCount;
        StringBuilder sb = new StringBuilder();
        sb.Append("<tr >");
        sb.Append("<th width='350' style='height: 42px'>项目</th>");
        sb.Append("<th width='150' style='height: 42px'>主动用户</th>");
        sb.Append("<th width='150' style='height: 42px'>被邀用户</th>");
        sb.Append("<th width='140' style='height: 42px'>邀买时间</th>");
        // The last header cell's label depends on type.
        if (type == "N" )
        {
            sb.Append("<th width='150' style='height: 42px'>操作</th>");
        }
        else
        {
            sb.Append("<th width='150' style='height: 42px'>操作员</th>");
        }
        sb.Append("</tr>");

        Maticsoft.BLL.Team bllteam = new Maticsoft.BLL.Team();
        Maticsoft.Model.Team modelteam = new Maticsoft.Model.Team();
        string fileds = " Invite.Id,User_id,Admin_id,User_ip,Other_user_id,Other_user_ip,Team_id,Pay,Credit,Buy_time,Invite.Create_time";
        List<Invite> inviteList = new List<Invite>();


        // Fetches one page of invites, newest purchase first; recordCount sets the pager's total.
        inviteList = invite.SearchInvite(AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, fileds, " order by Buy_time desc ", sqlWhere, out recordCount);
        AspNetPager1.RecordCount = recordCount;
        pages = AspNetPager1.CurrentPageIndex;
        int o = 0;
        StringBuilder sb2 = new System.Text.StringBuilder();
        int a;//被邀人号
        foreach (Invite i in inviteList)
        {
       
        // Rows at even positions (0, 2, 4…) get the 'alt' class.
        if (o % 2 != 0)
            {
                sb2.Append("<tr>");
            }

            else
            {
                sb2.Append("<tr class='alt'>");
            }
            o++;
            modelteam = bllteam.GetModel(i.Team_id);
                if (modelteam != null)
                {
                    sb2.Append("<td width='350' style='height: 42px'><a class='deal-title' href='../team.aspx?id=" + modelteam.Id + "' target='_blank'>" + modelteam.Title + "</td>");
                }
                else
                {
                    // When Team_id matches no team, each detail line is listed and numbered from
                    // 1, with its quantity.
                    detaillist = detailbll.Searchorderdetail(i.Id);
                    sb2.Append("<td width='350' style='height: 42px'>&nbsp;");
                    a = 0;
                    foreach (orderdetail omodel in detaillist)
                    {
                        a++;
                        sb2.Append("(<a class='deal-title' href='../team.aspx?id=" + omodel.Teamid + "' target='_blank'>");

                        sb2.Append(a+":");

                        // A detail whose team no longer exists still gets a link, but with an
                        // empty title.
                        sb2.Append(teambll.GetModel(Convert.ToInt32(omodel.Teamid)) != null ?

                           teambll.GetModel(Convert.ToInt32(omodel.Teamid)).Title + "<font style='color:red'>(" + omodel.Num + "件)</font>" : "");
                        sb2.Append( "</a>)<br>");
                    }
                    sb2.Append( "</td>");
                }


            
            // If no user matches User_id, the inviter cell is left out of the row.
            foreach (UserInfo umodel in userInfo.GetModelList("Id=" + i.User_id))
            {
                            sb2.Append("<td width='150' style='height: 42px'>");
                sb2.Append( "<font style='color:red'>"+HttpUtility.HtmlEncode(umodel.Email)+"</font><br>");
                           sb2.Append( "<a class='ajaxlink' href='/ajax/manage.aspx?action=userview&Id=" + umodel.Id + "'>" + HttpUtility.HtmlEncode(umodel.Username) + "</a><br>");
                 sb2.Append( HttpUtility.HtmlEncode(umodel.IP)+"<br>");
                 sb2.Append( "<font style='color:red'>" + HttpUtility.HtmlEncode(umodel.Mobile) + "</font>");
            sb2.Append( "</td>");
            }              
            
            sb2.Append( "<td width='150' style='height: 42px'>");
         a=i.Other_user_id;
            // The time cell, the action cell and the closing tag are written only when the invited
            // user exists.
            if (userInfo.GetModel(i.Other_user_id) != null)
            {
                sb2.Append("<font style='color:red'>" + HttpUtility.HtmlEncode(userInfo.GetModel(i.Other_user_id).Email) + "</font><br>");
                sb2.Append( "<a class='ajaxlink' href='/ajax/manage.aspx?action=userview&Id=" + userInfo.GetModel(i.Other_user_id).Id + "'>" + HttpUtility.HtmlEncode(userInfo.GetModel(i.Other_user_id).Username) + "</a><br>");
                sb2.Append( HttpUtility.HtmlEncode(userInfo.GetModel(i.Other_user_id).IP) + "<br>");
                sb2.Append("<font style='color:red'>" + HttpUtility.HtmlEncode(userInfo.GetModel(i.Other_user_id).Mobile) + "</font>");
                sb2.Append(  "</td>");
                sb2.Append( "<td width='140' style='height: 42px'>" + i.Create_time + "</td>");
                if (type == "Y")
                {
                       
                        // Confirm sends the invite Id as "confir" and cancel sends it as "del";
                        // OnLoad handles both before it lists.
                        sb2.Append("<td width='150' style='height: 42px'>" +"<a href='Index-YaoqingFanli.aspx?confir="	+i.Id	+"'>确认</a>&nbsp;&nbsp;&nbsp;"	+	 "    <a href='Index-YaoqingFanli.aspx?del="	+i.Id	+"'>取消</a>" + 	"</td>");
                }
                else
                {
                    sb2.Append("<td width='150' style='height: 42px'>" + HttpUtility.HtmlEncode(AsUser.Username) + "</td>");
                }
                sb2.Append( "</tr>");                
            } 
            
        }
        Literal1.Text = sb.ToString();
        Literal2.Text = sb2.ToString();
    }
    /// <summary>
    /// Credits the inviter with the bonus from the invitee's successful order. The invite must
    /// exist, because its model is used without a check. When there is no successful order, nothing
    /// changes and no message is shown. Order of steps: balance, then the invite's Admin_id and
    /// Credit, then an income flow row, then the list is redrawn.
    /// </summary>
    public void GetFanli(int id)
    {
        invitemodel = invite.GetModel(id);
        if (invitemodel.Credit > 0 || invitemodel.Pay == "C")
        {
            return;
        }
        usermodel= userInfo.GetModel(invitemodel.User_id);
        ordermodel = orderbll.GetSuccessorder(invitemodel.Other_user_id );
                if ((ordermodel!= null))
                {
                    teammodel = teambll.GetModel(ordermodel.Team_id);
                    if ((teammodel != null))
                    {
                        // A bonus of zero or less gives an error and credits nothing.
                        if (teammodel.Bonus > 0)
                        {
                            userInfo.Updatemoney(invitemodel.User_id, usermodel.Money,decimal.Parse( teammodel.Bonus.ToString()));
                            invitemodel.Admin_id = AsUser.Id;
                            invitemodel.Credit = teammodel.Bonus;
                            invite.Update(invitemodel);
                            flowmodel.User_id = invitemodel.User_id;
                            flowmodel.Detail_id = ordermodel.Pay_id;
                            flowmodel.Direction = "income";
                            flowmodel.Money =(decimal) invitemodel.Credit;
                            flowmodel.Action = "invite";
                            flowmodel.Create_time = System.DateTime.Now;
                            flowbll.Add(flowmodel);
                            fanLi();
                            SetSuccess("友情提示：返利成功");
                          
                        }
                        else
                        {
                            SetError("对不起，被邀请人购买的项目没有邀请返利");
                        }
                    }
                    else
                    {
                        // For an order with no matching single team, the highest Bonus among the
                        // teams in its details is used. Example: detail teams with bonuses 5 and
                        // 10 credit 10.
                        DataSet ds = Maticsoft.DBUtility.DbHelperSQL.Query("select top 1 max(Bonus) as bon,Id from Team where Id in (select Teamid from orderdetail where Order_id=" +
                            ordermodel.Id + ") group by Id order by max(Bonus) desc");
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            userInfo.Updatemoney(invitemodel.User_id, usermodel.Money, decimal.Parse(ds.Tables[0].Rows[0]["bon"].ToString()));
                            invitemodel.Admin_id = AsUser.Id;
                            invitemodel.Credit =int.Parse( ds.Tables[0].Rows[0]["bon"].ToString());
                            invite.Update(invitemodel);
                            flowmodel.User_id = invitemodel.User_id;
                            flowmodel.Detail_id = ordermodel.Pay_id;
                            flowmodel.Direction = "income";
                            flowmodel.Money = (decimal)invitemodel.Credit;
                            flowmodel.Action = "invite";
                            flowmodel.Create_time = System.DateTime.Now;
                            flowbll.Add(flowmodel);
                            fanLi();
                            SetSuccess("友情提示：返利成功");
                        }
                        else
                        {
                            SetError("友情提示：返利失败");
                        }
                    }

                }
    }
    /// <summary>
    /// Returns the class attribute for the selected tab, or an empty string otherwise.
    /// </summary>
    public string GetStyle(string s,string style)
    {
        string str = "";
        if (s == style)
        {
            str = "class='current'";
        }
        return str;
    }
    /// <summary>
    /// "Y" selects paid invites not yet credited, "P" credited ones, and "C" cancelled ones. Any
    /// other type leaves sqlWhere unchanged. The email is matched as a prefix, with quotes doubled.
    /// </summary>
    public void Getwhere(string type,string email)
    {
        string str = "";
        if (email != "")
        {
            str = " and email like '"+(email ?? string.Empty).Replace("'", "''")+"%'";
        }
        if (type == "Y")
        {
            sqlWhere = " Pay='" + type + "' and Credit=0"+str;
        }
        else if (type == "P")
        {
            sqlWhere =  " Credit>0"+str;
        }
        else if (type == "C")
        {
            sqlWhere = " Pay='" + type + "'"+str;
        }
    }
    /// <summary>
    /// Setting Pay to "C" moves the invite out of the pending list and into the cancelled list.
    /// </summary>
    public void NoRule(int id)
    {
        invitemodel = invite.GetModel(id);
        invitemodel.Pay = "C";
        invite.Update(invitemodel);
        fanLi();
    }
    /// <summary>
    /// The confirm and cancel actions run before the list is built, so the page shows their result.
    /// fanLi may run more than once per request.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "index";


        if (Request["confir"] != null)
        {
            GetFanli(Convert.ToInt32(Request["confir"]));
            
        }
        if (Request["del"] != null)
        {
            NoRule(Convert.ToInt32(Request["del"]));
        }
        if (Request.QueryString["s"] != null)
        {
            type = Request.QueryString["s"].ToString();
            Getwhere(type, "");
            fanLi();
        }
        else
        {
            fanLi();
        }
        // A POST filters by email within the current type, which comes from "s" or the default
        // "Y".
        if (Request.HttpMethod == "POST")
        {
            Getwhere(type, Request["memail"]);
            fanLi();
        }
    }
    #region 供子页面引用的属性
    /// <summary>
    /// Starts at 1 when ViewState holds nothing.
    /// </summary>
    public int pages
    {
        get
        {
            if (ViewState["pages"] != null)
            {
                return Convert.ToInt32(ViewState["pages"].ToString());
            }
            else
                return 1;
        }
        set
        {
            ViewState["pages"] = value;
        }
    }
    /// <summary>
    /// Kept in ViewState so paging postbacks reuse the same filter. The default equals the result
    /// of Getwhere("Y", "").
    /// </summary>
    public string sqlWhere
    {
        get
        {
            if (ViewState["sqlWhere"] != null)
            {
                return ViewState["sqlWhere"].ToString();
            }
            else
                return " Pay='Y' and Credit=0";
        }
        set
        {
            ViewState["sqlWhere"] = value;
        }
    }
    #endregion
}
