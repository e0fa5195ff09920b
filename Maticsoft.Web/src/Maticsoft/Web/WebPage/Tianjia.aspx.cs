using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Maticsoft.Model;
using Maticsoft.BLL;

namespace Maticsoft.Web.WebPage
{
    public partial class DiaoCha_Wenti_Xuanxiang_Tianjia : tuanWeb.SystemBBasePage
    {
        private Maticsoft.Model.vote_question qu = new Maticsoft.Model.vote_question();
        private Maticsoft.BLL.vote_options opt = new Maticsoft.BLL.vote_options();
        Maticsoft.BLL.vote_question que = new Maticsoft.BLL.vote_question();

        //取标题名称
        private void getTitleName(int id)
        {
            StringBuilder sb1 = new System.Text.StringBuilder();
            StringBuilder sb2 = new System.Text.StringBuilder();
            foreach (Maticsoft.Model.vote_question model in que.GetModelList("id=" + id))
            {
                sb1.Append("<h2>'" + model.Title + "'添加选项</h2>");
                // The hidden question_id is posted back and read by setContent.
                sb2.Append("<input type='hidden' name='question_id' value='" + model.id + "'/>");
            }

            Literal1.Text = sb1.ToString();
            Literal2.Text = sb2.ToString();
        }


        /// <summary>
        /// Reading before a value is stored throws, because ViewState returns null for a missing
        /// key.
        /// </summary>
        private string ID
        {
            get
            {
                return ViewState["ID"].ToString();
            }
            set
            {
                ViewState["ID"] = value;
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Request.QueryString["add"] != null)
            {
                // Kept in ViewState so the redirect after a POST can return to the same question.
                ID = Request.QueryString["add"].ToString();//问题ID
                
                
                if (ID != null)
                {
                    getTitleName(int.Parse(ID));
                }
            }
            
            // Every POST adds one option.
            if (Request.HttpMethod == "POST")
            {
                setContent();
            }
        }

        /// <summary>
        /// 页面赋值
        /// </summary>
        private void setContent()
        {
            Maticsoft.Model.vote_options model = new Maticsoft.Model.vote_options();
            // Every field is required. A missing or non-numeric value throws before Add runs.
            model.question_id = int.Parse(Request.Form["question_id"].ToString());
            model.name = Request.Form["name"].ToString();
            model.is_br = int.Parse(Request.Form["is_br"].ToString());
            model.is_input = int.Parse(Request.Form["is_input"].ToString());
            model.is_show = int.Parse(Request.Form["is_show"].ToString());
            model.order = int.Parse(Request.Form[tuanWeb.BasePage.order].ToString());

            opt.Add(model);
            // Returns to the option list of the same question.
            Response.Redirect("DiaoCha_Wenti_Xuanxiang.aspx?"+"id="+ID);
        }
    }
}
