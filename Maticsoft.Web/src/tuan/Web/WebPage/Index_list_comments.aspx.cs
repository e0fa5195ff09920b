/*
 * Lists user reviews with their deals and authors for an administrator, and handles the per-row
 * "process" and "delete" actions on the same page. OnLoad builds a SQL filter from the optional
 * deal-id text box and the "s" query value. When "Id" or "del" is present it runs that action and
 * redirects back. It then renders the header row and one page of up to 30 rows into two literals,
 * plus pager HTML. Action links carry the session's ActionKey, and an action runs only when the
 * "key" query value matches it and the admin cookie is non-empty.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Text;
using System.Data.SqlClient;

using Utils;
using Maticsoft.DBUtility;
using Maticsoft.Web;
using tuanWeb;


namespace tuan.Web.WebPage
{
    public partial class Index_list_comments : HelpBBasePage
    {
        protected Maticsoft.BLL.Userreview userreviewBll = new Maticsoft.BLL.Userreview();
        protected Maticsoft.Model.Userreview userreviewModel = new Maticsoft.Model.Userreview();
        protected Maticsoft.BLL.UserInfo userinfobll = new Maticsoft.BLL.UserInfo();
        protected Maticsoft.Model.UserInfo userinfomodel = new Maticsoft.Model.UserInfo();
        /// <summary>
        /// Status filter chosen by "s": 0 for all, 1 for "Y" (processed), 2 for "N" (unprocessed).
        /// It is kept so that pager links repeat the filter; for example, type 2 appends
        /// "&amp;s=N".
        /// </summary>
        protected int type = 0; 
        /// <summary>
        /// Base filter that hides rows with state 2. Later conditions are appended after it, and
        /// each one ends with a space, so the next one can follow directly.
        /// </summary>
        string where = "1=1 and t1.state!=2 ";
        protected string pagerhtml = string.Empty;
        /// <summary>
        /// Per-row status set by the switch in getContent and read straight afterwards to choose
        /// what the operation cell shows.
        /// </summary>
        int result = 0;
        public NameValueCollection _system = new NameValueCollection();
        public Maticsoft.Web.SystemConfig sysmodel = new SystemConfig();
        protected Maticsoft.BLL.System systembll = new Maticsoft.BLL.System();
        protected Maticsoft.Model.System systemmodel = new Maticsoft.Model.System();
        /// <summary>
        /// 本会话的操作码:处理、删除链接带上它,别的网站引来的链接没有它,不处理
        /// </summary>
        protected string ActionKey
        {
            // On first read this creates a GUID in "N" format (32 hex digits, no hyphens) and then
            // reuses it for the whole session. Links rendered on one request therefore match the
            // key checked on a later one.
            get
            {
                if (Session["actionkey"] == null)
                {
                    Session["actionkey"] = Guid.NewGuid().ToString("N");
                }
                return Session["actionkey"].ToString();
            }
        }
        #region 页面初始化

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);


            _system = sysmodel.GetSystem();
            HeaderControl1.Select = "index";

            // Used as the redirect target when the browser sends no referrer.
            string returnUrl = Request.Url.GetLeftPart(UriPartial.Path); // without a referrer back to the list, not to the action again

            // With a referrer, the redirect returns to the exact list URL the admin clicked from,
            // keeping its page number and status filter.
            if (Request.UrlReferrer != null)
            {
                returnUrl = Request.UrlReferrer.AbsoluteUri;
            }

            if (txttitle.Text != null && txttitle.Text.ToString() != "")
            {
                int teamId;
                // Non-numeric text is ignored, so only an integer reaches the filter; for example,
                // "12" appends " and team.Id=12 ".
                if (int.TryParse(txttitle.Text, out teamId))
                {
                    where = where + " and team.Id=" + teamId + " ";
                }
            }




            string resultMessage = "";
            //处理评论
            if (Request.QueryString["Id"] != null && Request.QueryString["Id"].ToString() != "")
            {
                // The action runs only when the admin cookie is set and non-empty and the "key"
                // value equals this session's ActionKey.
                if (GetCookie(admin) != null && GetCookie(admin).ToString() != "" && Request.QueryString["key"] == ActionKey)
                {
                    string user_id = GetCookie(admin);
                    // Convert.ToInt32 throws on a non-numeric Id. The cookie value is passed as
                    // the operator id. An empty return means success; any other text is shown as
                    // the error.
                    resultMessage = ActionHelper.Manager_SetValidUserReview(Convert.ToInt32(Request.QueryString["Id"].ToString()), _system, Convert.ToInt32(GetCookie(admin)));
                    if (resultMessage == "")
                    {
                        SetSuccess("处理成功");
                    }
                    else
                    {
                        SetError(resultMessage);
                    }
                }
                else
                {
                    SetError("请重新登录");
                }
                // Response.Redirect(string) ends the response, so the list below is not rendered
                // for an action request.
                Response.Redirect(returnUrl);
            }

            //删除评论
            if (Request.QueryString["del"] != null && Request.QueryString["del"].ToString() != "")
            {
                if (GetCookie(admin) != null && GetCookie(admin).ToString() != "" && Request.QueryString["key"] == ActionKey)
                {
                    resultMessage = ActionHelper.Manager_DeleteUserReview(Convert.ToInt32(Request.QueryString["del"].ToString()),Convert.ToInt32(GetCookie(admin)));
                    if (resultMessage == "")
                    {
                        SetSuccess("删除成功");
                    }
                    else
                    {
                        // Unlike the process branch, the helper's message is replaced here by a
                        // fixed failure text.
                        SetError("删除失败");
                    }
                }
                else
                {
                    SetError("删除失败");
                }
                Response.Redirect(returnUrl);
            }

            if (Request.QueryString["s"] != null && Request.QueryString["s"].ToString() != "")
            {
                string subList = Request.QueryString["s"].ToString();
                // Values other than "Y" and "N" leave both the filter and type unchanged, so every
                // review not in state 2 is listed.
                switch (subList)
                {
                    case "Y":
                        where = where + "and t1.state=1 ";
                        type = 1;
                        break;
                    case "N":
                        where = where + "and t1.state=0 ";
                        type = 2;
                        break;
                }
            }
            getTitle();
            getContent();

        }
        #endregion
        #region
        private void getContent()
        {
            int curpage = 1;
            // The page number is read only on GET requests, with 1 passed as the fallback value to
            // Helper.GetInt.
            if (Request.HttpMethod == "GET" && Request.QueryString["page"] != null)
            {

                curpage = Helper.GetInt(Request.QueryString["page"], 1);
               
            }

            systemmodel = systembll.GetModel(1);
            _system = sysmodel.GetSystem();
            // The list is built only when the "navUserreview" system setting is "1"; otherwise
            // Literal2 is left untouched and no pager is produced.
            if (_system["navUserreview"] != null && _system["navUserreview"].ToString() == "1")
            {
                string fields = "t1.Id,t1.team_id,t1.admin_id,t1.Email,t1.user_id,username,Title,comment,t1.create_time,rebate_price,t1.state";


                // The derived table t1 left-joins reviews to their users, so a review keeps its
                // row even without a matching user. The team join then supplies Title, and the
                // filter refers to the t1.state and team.Id columns.
                string tablename = @"(select rebate_price,admin_id, userreview.Id,userreview.state , user_id,team_id,username,Email,userreview.create_time,comment  from userreview left join [User] on  userreview.user_id=[User].Id)t1 left join team on t1.team_id=team.Id";

            
                 // The newest reviews come first, 30 per page. The same 30 is passed to
                 // getPageUrl, so the two values must change together.
                 Maticsoft.DBUtility.Pagers pagers = DbHelperSQL.SelectByPager(fields,where, "create_time desc", curpage,30, tablename, "", "");
                 StringBuilder sb = new StringBuilder();
                 if (pagers != null && pagers.MyData.Rows.Count > 0)
                 {
                     for (int i = 0; i < pagers.MyData.Rows.Count; i++)
                     {
                         DataRow dr = pagers.MyData.Rows[i];
                         // Rows at even indexes (0, 2, 4, and so on) get the 'alt' class, which
                         // gives alternating row styling.
                         if (i % 2 == 0)
                         {
                             sb.Append("<tr class='alt'>");
                         }
                         else
                         {
                             sb.Append("<tr>");
                         }
                         sb.Append("<td><a class='deal-title' href='../team.aspx?id=" + dr["team_id"] + "' target='_blank'>" + Server.HtmlEncode(dr["Title"].ToString()) + "</td>");
                         sb.Append("<td>");
                         sb.Append("<font style='color:red'>" + Server.HtmlEncode(dr["Email"].ToString()) + "</font><br>");
                         sb.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=userview&Id=" + dr["user_id"] + "'>" + Server.HtmlEncode(dr["username"].ToString()) + "</a><br>");
                         sb.Append("</td>");
                         sb.Append("<td>" + Server.HtmlEncode(dr["comment"].ToString()) + "</td>");//评论内容
                         sb.Append("<td>" + dr["rebate_price"] + "</td>");//返利金额
                         // Only state 1 counts as processed; 0 and any other value fall back to
                         // unprocessed. State 2 never arrives because the base filter excludes it.
                         switch (Convert.ToInt32(dr["state"].ToString()))
                         {
                             case 0:
                                 result = 0;



                                 sb.Append("<td>未处理</td>");
                                 break;
                             case 1:
                                 result = 1;
                                 sb.Append("<td>已处理</td>");
                                 break;

                             default:
                                 result = 0;

                                 sb.Append("<td>未处理</td>");

                                 break;
                         }
                         sb.Append("<td>" + dr["create_time"] + "</td>");//创建时间
                         sb.Append("<td >");
                         if (result == 0)
                         {
                             sb.Append("<a href='Index_list_comments.aspx?Id="+dr["Id"].ToString()+"&key=" + ActionKey + "'>处理</a>|");
                             sb.Append("<a href='Index_list_comments.aspx?del="+dr["Id"].ToString() + "&key=" + ActionKey + "'>删除</a>");
                         }
                         else if (result == 1)
                         {
                             // An admin_id of 0 marks a review processed without an operator.
                             // Otherwise the operator's user record is loaded, which costs one
                             // lookup for each processed row on the page.
                             if (Convert.ToInt32(dr["admin_id"].ToString())==0)
                             {
                                 sb.Append("自动处理");
                             }
                             else
                             {
                                 userinfomodel = userinfobll.GetModel(Convert.ToInt32(dr["admin_id"].ToString()));
                                 sb.Append(userinfomodel.Username);
                             }
                         }
                         sb.Append("</td>");
                         sb.Append("</td>");
                     }

                     // The URL template uses {0} for the page number and carries the status
                     // filter. For example, with type 1 it is
                     // "Index_list_comments.aspx?page={0}&s=Y". The pager is built only when the
                     // page has rows.
                     pagerhtml = getPageUrl(30, pagers.TotalRecords, curpage, "Index_list_comments.aspx?page={0}" + (type == 1 ? "&s=Y" : type == 2 ? "&s=N" : ""));
                    
                 }
                 // This is assigned even when no rows matched, leaving the table body empty.
                 Literal2.Text = sb.ToString();
            }
           
        }
        #endregion

        #region 添加返回的分页数字
        private string getPageUrl(int pagesize, int records, int currentPage, string url)
        {
            // Stores the pager HTML in the field as well as returning it; the caller then assigns
            // the returned value to the same field.
            pagerhtml = Utils.WebSiteHelper.GetPagerHtml(pagesize, records, currentPage, url);
            return pagerhtml;
        }
        #endregion

        #region
        /// <summary>
        /// Writes the seven column headings into Literal1, in the same order as the seven cells
        /// getContent writes for each row.
        /// </summary>
        private void getTitle()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<tr >");
            sb.Append("<th width='200' style='height: 42px'>项目名称</th>");
            sb.Append("<th width='160' style='height: 42px'>用户名称</th>");
            sb.Append("<th width='200' style='height: 42px'>评价内容</th>");
            sb.Append("<th width='70' style='height: 42px'>返利金额</th>");
            sb.Append("<th width='60' style='height: 42px'>评论状态</th>");
            sb.Append("<th width='150' style='height: 42px'>评价时间</th>");
            sb.Append("<th width='100' style='height: 42px'>操作员</th>");
            sb.Append("</tr>");
            Literal1.Text = sb.ToString();
        }


        #endregion

    }
}
