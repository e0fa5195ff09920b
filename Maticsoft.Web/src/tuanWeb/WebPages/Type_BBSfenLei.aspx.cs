using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace tuanWeb.WebPages
{
    public partial class WebPage_Type_BBSfenLei : tuanWeb.SystemBBasePage
    {
        /// <summary>
        /// Skips the first (NewPageIndex - 1) * pageSize public category ids; page 3 with pageSize
        /// 20 skips the top 40. sql is reinitialised each request, so only one exclusion is
        /// present.
        /// </summary>
        protected void AspNetPager1_PageChanging(Object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            this.sql = sql + " and  Id not in(select top " + (e.NewPageIndex - 1) * pageSize + " Id from Category where Zone='public') ";
            bbsFenlei(pageSize, 10, sql);
        }
        Maticsoft.BLL.Category cate = new Maticsoft.BLL.Category();
        string sql = "1=1 and Zone='public' ";

        int pageSize = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);

        private void bbsFenlei(int pageSize, int indexPage, string where)
        {

            StringBuilder strHTML = new StringBuilder();
            strHTML.Append("<tr>");
            strHTML.Append("<th width='50' style='height: 63px'>ID</th>");
            strHTML.Append("<th width='250' style='height: 63px'>中文名称</th>");
            strHTML.Append("<th width='250' style='height: 63px'>英文名称</th>");
            strHTML.Append("<th width='60' style='height: 63px'>首字母</th>");
            strHTML.Append("<th width='150' style='height: 63px'>自定义分组</th>");
            strHTML.Append("<th width='40' nowrap style='height: 63px'>导航</th>");
            strHTML.Append("<th width='40' nowrap style='height: 63px'>排序</th>");
            strHTML.Append("<th width='100' style='height: 63px'>操作</th>");
            strHTML.Append("</tr>");
            Literal1.Text = strHTML.ToString();
            StringBuilder strHTML2 = new StringBuilder();
            int i = 0;

            // Alternating starts with class 'alt' on the first row because i is still 0 there.
            foreach (Maticsoft.Model.Category model in cate.GetList1(pageSize, indexPage, where))
            {
                if (i % 2 != 0)
                {
                    strHTML2.Append("<tr>");
                }
                else
                {
                    strHTML2.Append("<tr class='alt'>");
                }
                i++;
                strHTML2.Append("<td>" + model.Id + "</td>");
                strHTML2.Append("<td>" + model.Name + "</td>");
                strHTML2.Append("<td>" + model.Ename + "</td>");
                strHTML2.Append("<td>" + model.Letter + "</td>");
                strHTML2.Append("<td>" + model.Czone + "</td>");
                // Only "Y" counts as shown in navigation; any other value is listed as hidden.
                if (model.Display == "Y")
                {
                    strHTML2.Append("<td> 显示</td>");
                }
                else
                {
                    strHTML2.Append("<td>隐藏</td>");
                }

                strHTML2.Append("<td>" + model.Sort_order + "</td>");
                strHTML2.Append("<td class='op'>");
                strHTML2.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=categoryedit&zone=" + model.Zone + "&update=" + model.Id + "'>编辑</a>｜" + "<a href='Type_BBSfenLei.aspx?remove=" + model.Id + "'>删除</a>");
                strHTML2.Append("</td>");
                strHTML2.Append("</tr>");
            }

            Literal2.Text = strHTML2.ToString();
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            HeaderControl1.Select = "leibie";
            if (!IsPostBack)
            {
                // The delete runs on a GET and then redirects to the bare page. The remove
                // parameter is dropped, so a refresh does not delete again.
                if (Request.QueryString["remove"] != null && Request.QueryString["remove"].ToString() != "")
                {
                    cate.Delete(System.Convert.ToInt32(Request.QueryString["remove"].ToString()));
                    SetSuccess("删除成功");
                    Response.Redirect("Type_BBSfenLei.aspx");
                }
                bbsFenlei(pageSize, 10, sql);
            }

            // Runs on every request, postbacks included. The record count uses the base filter
            // without the paging exclusion, so it covers all public categories.
            pageSum(sql, pageSize);
        }


        private void pageSum(string where, int count)
        {
            this.AspNetPager1.AlwaysShow = true;
            this.AspNetPager1.CurrentPageIndex = 1;
            this.AspNetPager1.PageSize = count;
            this.AspNetPager1.RecordCount = cate.GetModelList(where).Count;
            this.AspNetPager1.DataBind();
        }
    }
}
