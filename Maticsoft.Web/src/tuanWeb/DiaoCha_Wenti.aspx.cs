using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Web.Security;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.Web.PageIndex;

namespace tuanWeb
{
    public partial class WebPage_DiaoCha_Wenti : SystemBBasePage
    {
        Maticsoft.BLL.vote_question voqu = new Maticsoft.BLL.vote_question();
        private string sql = "";
        private int pageSize = Convert.ToInt32(PageIndex.pageIndex);
        /// <summary>
        /// 首页分页按钮事件
        /// </summary>
        /// <param name="src"></param>
        /// <param name="e"></param>
        protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            // This skips the rows of earlier pages with "not in (select top N)". For example,
            // pageSize 10 and new page 3 give top 20. The page object is new for each request, so
            // sql starts empty here. The event fires after OnLoad, so this output replaces the
            // list OnLoad already rendered.
            sql = (sql == "" ? "" : sql + " and ") + " Id not in(select top " + ((e.NewPageIndex - 1) * pageSize) + " Id from vote_question" + (sql == "" ? "" : " where " + sql) + ") ";
            wenTi(pageSize, 10, sql);
        }

        void delWenti(int id) {

            voqu.Delete(id);
            SetSuccess("删除成功!");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = "diaocha";

            // Delete and toggle run before the list is built, so the rendered table already
            // reflects them. int.Parse throws on a non-numeric value.
            if (Request.QueryString["del"] != null)
            {
                delWenti(int.Parse(Request.QueryString["del"].ToString()));
            }

           if(Request.QueryString["change_show"] != null)
            {
                // change_show carries the new is_show value and show carries the question id,
                // matching the links built in wenTi.
                setShow(int.Parse(Request.QueryString["change_show"].ToString()), int.Parse(Request.QueryString["show"].ToString()));
            }           
            
            // This reads the pager's page size before pageSum sets it to pageSize. On a first
            // request it is the control's declared size.
            wenTi(AspNetPager1.PageSize, 10, sql);



            pageSum(sql, pageSize);
        }

        private void pageSum(string where, int count)
        {

            this.AspNetPager1.AlwaysShow = true;
            // The pager resets to the first page. The record count loads every matching row and
            // counts them in memory.
            this.AspNetPager1.CurrentPageIndex = 0;
            AspNetPager1.PageSize = count;
            AspNetPager1.RecordCount = voqu.GetModelList(where).Count;

            this.AspNetPager1.DataBind();
        }

        private void updateWenti(int id)
        {
            Maticsoft.Model.vote_question model = new Maticsoft.Model.vote_question();
            foreach (Maticsoft.Model.vote_question onetyModel in voqu.GetModelList("id=" + id))
            {
                model.id = onetyModel.id;
                model.is_show = int.Parse(Request.QueryString["change_show"].ToString());
                model.order = onetyModel.order;
                model.Title = onetyModel.Title;
                model.Type = onetyModel.Type;
            }

            voqu.Update(model);
            SetSuccess("更新成功！");
        }
       
       
        private void wenTi(int pageSum, int index, string where)
        {
            StringBuilder theader = new StringBuilder();
            theader.Append("<tr>");
            theader.Append("<th width='40'>ID</th>");
            theader.Append("<th width='400'>标题</th>");
            theader.Append("<th width='100'>状态</th>");
            theader.Append("<th width='100'>排序</th>");
            theader.Append("<th width='300'>操作</th>");
            theader.Append("</tr>");
            StringBuilder tbody = new StringBuilder();
            Maticsoft.BLL.vote_question voqu = new Maticsoft.BLL.vote_question();
            int i = 0;
            foreach (Maticsoft.Model.vote_question model in voqu.GetList(pageSum, index, where))
            {
                // Rows 0, 2, 4… get the alt class, so the first row is shaded.
                if (i % 2 != 0)
                {
                    tbody.Append("<tr>");
                }
                else
                {
                    tbody.Append("<tr class='alt'>");
                }
                tbody.Append("<td>" + model.id + "</td>");

                tbody.Append("<td>" + HttpUtility.HtmlEncode(model.Title) + "</td>");
                // An is_show value other than 0 or 1 writes neither a status cell nor a toggle
                // link.
                if (model.is_show == 1)
                {
                    tbody.Append("<td>显示</td>");
                }
                else if (model.is_show == 0)
                {
                    tbody.Append("<td>隐藏</td>");
                }
                tbody.Append("<td>" + model.order + "</td>");
                
                tbody.Append("<td class='op'>");
                if (model.is_show == 1)
                {
                    tbody.Append("<a href='DiaoCha_Wenti.aspx?change_show=0&show=" + model.id + "'>隐藏</a>\t"); 
                }
                else if (model.is_show == 0)
                {
                    tbody.Append("<a href='DiaoCha_Wenti.aspx?change_show=1&show=" + model.id + "'>显示</a>\t"); 
                }
                tbody.Append("<a href='DiaoCha_Wenti_Xuanxiang.aspx?id=" + model.id + "'>选项</a>");
                tbody.Append("<a href='DiaoCha_Wenti_Bianji.aspx?edit=" + model.id + "'>编辑</a>");
                tbody.Append("<a href='DiaoCha_Wenti.aspx?del=" + model.id + "''>删除</a>");
                tbody.Append("</td>");
                tbody.Append("</tr>");
                i++;
            }

            Literal1.Text = theader.ToString();
            Literal2.Text = tbody.ToString();

        }


        private void setShow(int id,int id1)
        {
            Maticsoft.BLL.vote_question voqu = new Maticsoft.BLL.vote_question();
            Maticsoft.Model.vote_question voqu1 = new Maticsoft.Model.vote_question();

            // The full row is loaded, so Update keeps the other fields while only is_show changes.
            voqu1 = voqu.GetModel(id1);
            voqu1.is_show = id;
            voqu.Update(voqu1);
        }
    }
}
