using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;



namespace Maticsoft.Web.WebPage
{
    public class DiaoCha_Wenti_Xuanxiang :tuanWeb.SystemBBasePage
    {
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected Maticsoft.Web.WebPage.UserControls.DiaoCha DiaoCha1;
        protected UserControls_FooterControl FooterControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected Literal Literal1;
        protected Literal Literal2;
        protected Literal Literal3;
        protected Literal Literal4;

        BLL.vote_options voo = new BLL.vote_options();
        Maticsoft.BLL.vote_question voq = new BLL.vote_question();
        Model.vote_options vo = new Model.vote_options();
        Model.vote_question vq = new Model.vote_question();
        private string sql = "1=1 ";//每次查询的选择条件
        private int pageSize = Convert.ToInt32(PageIndex.PageIndex.pageIndex);//设置显示的条数    

        private int Id
        {
            set
            {
                ViewState["_Id"] = value;
            }
            get
            {
                // Only OnLoad sets this, and only when the query string has id. Reading it before
                // then throws, because the ViewState entry is null.
                return int.Parse(this.ViewState["_Id"].ToString());
            }
        }
        protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            // Runs after OnLoad, so sql already holds the question_id filter. The subquery reuses
            // that filter, so the Ids it skips come from the same question. Example: NewPageIndex
            // 3 with pageSize 10 skips the top 20 Ids.
            sql = sql + " and  Id not in(select top " + (e.NewPageIndex - 1) * pageSize + " Id from vote_options where " + sql + ") ";//查询出从第几条开始的数据库
            getQuationContent(pageSize, 10, sql);
        }

        private void getQuationContent(int pageSum, int pageIndex, string where)
        {
            StringBuilder builderTop = new StringBuilder();
            builderTop.Append("<tr >");
            builderTop.Append("<th width='40'>ID</th>");
            builderTop.Append("<th width='300'>名称</th>");
            builderTop.Append("<th width='50'>状态</th>");
            builderTop.Append("<th width='50'>排序</th>");
            builderTop.Append("<th width='200'>操作</th>");
            builderTop.Append("</tr>");

            StringBuilder builderBottom = new StringBuilder();
            int i = 0;
            foreach (Maticsoft.Model.vote_options vo in voo.GetList(pageSum, pageIndex, where))
            {
                // The first row (i = 0) gets class 'alt', and rows alternate from there.
                if (i % 2 != 0)
                {
                    builderBottom.Append("<tr>");
                }
                else
                {
                    builderBottom.Append("<tr class='alt'>");
                }
                builderBottom.Append("<td width='40'>" + vo.id + "</td>");
                builderBottom.Append("<td width='300'>" + HttpUtility.HtmlEncode(vo.name) + "</td>");
                if (vo.is_show == 1)
                {
                    builderBottom.Append("<td width='50'>显示</td>");
                }
                else
                {
                    builderBottom.Append("<td width='50'>隐藏</td>");
                }
                builderBottom.Append("<td width='50'>" + vo.order + "</td>");
                builderBottom.Append("<td class='op'>");
                // action=1 shows an option and action=0 hides it. An is_show value other than 0 or
                // 1 gets no toggle link, and the status column shows it as hidden.
                if (vo.is_show == 0)
                {
                    builderBottom.Append("<a href='DiaoCha_Wenti_Xuanxiang.aspx?action=1&opid=" + vo.id + "&id=" + Request.QueryString["id"] + "'>显示</a>");
                }
                else if (vo.is_show == 1)
                {
                    builderBottom.Append("<a href='DiaoCha_Wenti_Xuanxiang.aspx?action=0&opid=" + vo.id + "&id=" + Request.QueryString["id"] + "'>隐藏</a>");
                }
                // Edit and delete links carry the question Id from ViewState, so clicking them
                // returns to the same question's list.
                builderBottom.Append("<a href='DiaoCha_Wenti_Xuanxiang_Bianji.aspx?question_id=" + Id + "&id=" + vo.id + "'>编辑</a>");
                builderBottom.Append("<a href=\"javascript: if(confirm('确认删除？')) window.location.href = 'DiaoCha_Wenti_Xuanxiang.aspx?del=" + vo.id + "&id=" + Id + "'\">删除</a>");
                builderBottom.Append("</td>");
                builderBottom.Append("</tr>");
                i++;
            }

            this.Literal3.Text = builderTop.ToString();
            this.Literal4.Text = builderBottom.ToString();
        }

        private void getQuationTitleAndNewTitle(int id)
        {
            StringBuilder builderTop = new StringBuilder();
            StringBuilder builderBottom = new StringBuilder();
            List<Maticsoft.Model.vote_question> votet = voq.GetModelList("id=" + id);
            foreach (Maticsoft.Model.vote_question votet1 in votet)
            {
                builderTop.Append("<h2>'" + HttpUtility.HtmlEncode(votet1.Title) + "'选项列表</h2>");
                builderBottom.Append("<a href='DiaoCha_Wenti_Xuanxiang_Tianjia.aspx?add=" + id + "'>添加新选项</a>");
            }
            this.Literal1.Text = builderTop.ToString();
            this.Literal2.Text = builderBottom.ToString();
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The delete and the show/hide change run before the list is built, so the table
            // rendered below already reflects them.
            if (Request.QueryString["del"] != null)
            {
                voo.Delete(int.Parse(Request.QueryString["del"].ToString()));
                SetSuccess("删除成功！");
            }
            if (Request["action"] != null)
            {
                // The option to change comes from the opid request value, and the new is_show
                // value is the action value.
                Upoption(Convert.ToInt32(Request["action"]));
            }
            if (Request.QueryString["id"] != null)
            {
                Id = int.Parse(Request.QueryString["id"].ToString());
                getQuationTitleAndNewTitle(Id);
                sql = sql + " and question_id='" + int.Parse(Request.QueryString["id"].ToString()) + "' ";
                getQuationContent(pageSize, 10, sql);
            }
            // Runs even without id. The pager then counts against the bare "1=1 " filter, which
            // spans every option.
            pageSum(sql, pageSize);
        }
        /// <summary>
        /// 分页控件的显示的内容
        /// </summary>
        private void pageSum(string where, int count)
        {
            this.AspNetPager1.AlwaysShow = true;
            this.AspNetPager1.CurrentPageIndex = 0;
            this.AspNetPager1.PageSize = count;
            this.AspNetPager1.RecordCount = voo.GetModelList(where).Count;
            this.AspNetPager1.DataBind();
        }
        /// <summary>
        /// 上线下线
        /// </summary>
        /// <param name="ishow"></param>
        public void Upoption(int ishow)
        {
            vo = voo.GetModel(Convert.ToInt32(Request["opid"]));
            vo.is_show = ishow;
            voo.Update(vo);
        }
    }
}
