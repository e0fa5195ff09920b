using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Maticsoft.BLL;
using Maticsoft.Model;
using Utils;
using Wuqi.Webdiyer;
using Maticsoft.DBUtility;
using System.Collections.Generic;
using tuanWeb;

namespace Maticsoft.Web.biz
{
    public partial class index : tuanWeb.FBasePage
    {
        protected Maticsoft.Web.UserControls.bizhead bizhead1;
        protected UserControls_CFooterControl CFooterControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Literal ltTeam;
        protected Wuqi.Webdiyer.AspNetPager pager;

        #region 加载商品数据
        private void initPro()
        {
            // Response.Redirect(string) ends the response by default, so nothing below runs for a
            // request without a partner cookie.
            if (GetCookie("partnerid") == null || GetCookie("partnerid") == "")
            {
                Response.Redirect("login.aspx");
            }
            int _totalCount;
            StringBuilder sb = new StringBuilder();

            int partnerId;
            // If the cookie is not numeric, TryParse leaves partnerId at 0 and the filter becomes
            // Partner_id=0. Only the parsed integer is put into the filter text.
            int.TryParse(GetCookie("partnerid"), out partnerId);
            // Fetches 30 rows for the pager's current page. _totalCount gets the full match count,
            // which the pager needs.
            DataSet _ds = DbHelperSQL.Page(30, pager.CurrentPageIndex, "Team", "Partner_id=" + partnerId.ToString(), "", "*", out _totalCount);
            // tlist is read by row index below, so its order must match the row order of
            // Tables[0].
            List<Maticsoft.Model.Team> tlist = new Maticsoft.BLL.Team().DataTableToList(_ds.Tables[0]);
            if (_ds.Tables.Count > 0)
            {
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < _ds.Tables[0].Rows.Count; i++)
                    {
                        DataRow dr = _ds.Tables[0].Rows[i];
                        // The 1st, 3rd, 5th… rows (even i) get the "alt" class.
                        if (i % 2 != 0)
                        {
                            sb.Append("<tr  id='team-list-id-" + dr["id"] + "'>");
                        }
                        else
                        {
                            sb.Append("<tr class=\"alt\"  id='team-list-id-" + dr["id"] + "'>");
                        }
                        sb.Append("<td>" + dr["id"] + "</td>");
                        sb.Append("<td style=\"text-align:left;\"><a class=\"deal-title\" href=\"/team.aspx?id=" + dr["ID"].ToString() + "\" target=\"_blank\">" + dr["Title"].ToString() + "</a></td>");
                        Maticsoft.Model.Category _cate = new Maticsoft.BLL.Category().GetModel(int.Parse(dr["City_id"].ToString()));

                        // A City_id of 0, or one with no matching category, is shown as all
                        // cities.
                        if (int.Parse(dr["City_id"].ToString())!=0 && _cate != null)
                        {
                            sb.Append("<td>" + _cate.Name + "</td>");
                        }
                        else
                        {
                            sb.Append("<td>全部城市</td>");
                        }
                        sb.Append("<td>" + DateTime.Parse(dr["Begin_time"].ToString()).ToString("yyyy-MM-dd") + "<br/>" + DateTime.Parse(dr["End_time"].ToString()).ToString("yyyy-MM-dd") + "</td>");
                        sb.Append("<td>" + dr["Now_number"].ToString() + "/" + dr["Min_number"] + "</td>");
                        string currency = "";
                        if (ASSystem != null)
                        {
                            currency = ASSystem.Currency;
                        }
                        sb.Append("<td><span class=\"money\">" + currency + "</span>" + dr["Team_price"].ToString() + "<br/><span class=\"money\">" + currency + "</span>" + dr["Market_price"].ToString() + "</td>");
                        sb.Append("<td class=\"op\" nowrap><a href=\"/ajax/partner.aspx?action=teamdetail&id=" + dr["id"].ToString() + "\" class=\"ajaxlink\">详情</a>");
                        // Only the three success states add a download link. Every other state
                        // shows just the details link.
                        switch (GetState(tlist[i]))
                        {
                            case tuanWeb.TeamState.successbuy:
                            case tuanWeb.TeamState.successnobuy:
                            case tuanWeb.TeamState.successtimeover:
                                sb.Append("｜<a href=\"/biz/down.aspx?id=" + dr["id"].ToString() + "\" target=\"_blank\">下载</a></td>");
                                break;
                            case tuanWeb.TeamState.fail:
                                break;
                        }
                        sb.Append("</tr>");
                    }
                }
                else
                {
                    // colspan 6 matches the six columns written for each data row.
                    sb.Append("<tr><td colspan=\"6\">暂无数据！</td></tr>");
                }
            }
            ltTeam.Text = sb.ToString();
            pager.RecordCount = _totalCount;
        }
        #endregion

        #region 页面事件===

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Later postbacks come from the pager and are handled in pager_PageChanged.
            if (!Page.IsPostBack)
            {
                initPro();
            }
            
        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            initPro();
        }
        #endregion
    }
}
