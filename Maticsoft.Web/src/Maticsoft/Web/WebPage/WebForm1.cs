using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Maticsoft.Web.WebPage
{
    /// <summary>
    /// Edit form for one vote option. A GET fills the fields from question_id and id in the query
    /// string, and a POST saves them and goes back to the question's option list.
    /// </summary>
    public class WebForm1 : tuanWeb.SystemBBasePage
    {
        protected System.Web.UI.WebControls.Literal bianji;
        protected Maticsoft.Web.WebPage.UserControls.DiaoCha DiaoCha1;
        protected UserControls_FooterControl FooterControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.Literal Literal2;
        protected System.Web.UI.WebControls.Literal Literal3;
        protected System.Web.UI.WebControls.Literal Literal4;
        protected System.Web.UI.HtmlControls.HtmlInputText name;
        protected System.Web.UI.HtmlControls.HtmlInputText ordername;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // getEdit runs only on first load, so posted field values are not overwritten. setEdit
            // runs on every POST, whether or not it is a postback.
            if(!IsPostBack)
            {
                getEdit();
            }
            if(Request.HttpMethod.Equals("POST"))
            {
                setEdit();
            }
        }

        private Maticsoft.BLL.vote_question voqs = new Maticsoft.BLL.vote_question();
        private Maticsoft.BLL.vote_options vops = new Maticsoft.BLL.vote_options();
        private void getEdit()
        {
            Maticsoft.Model.vote_question voq = new Maticsoft.Model.vote_question();
            Maticsoft.Model.vote_options vop = new Maticsoft.Model.vote_options();
            StringBuilder sbbr = new StringBuilder();
            StringBuilder sbin = new StringBuilder();
            StringBuilder sbsh = new StringBuilder();
            StringBuilder bt = new StringBuilder();
            StringBuilder sbhidden = new StringBuilder();

            if(Request.QueryString["question_id"] != null)
            {
                voq = voqs.GetModel(Convert.ToInt32(Request.QueryString["question_id"].ToString()));
                if(voq != null)
                {
                    bt.Append("   <h2>'" + voq.Title + "</h2>");
                }
                // The hidden question_id is written even when no question is found, so the POST
                // that follows still carries it.
                sbhidden.Append("<input type='hidden' name='question_id' value='" + Request.QueryString["question_id"] + "' />");
            }
            if(Request.QueryString["id"] != null)
            {
                vop = vops.GetModel(Convert.ToInt32(Request.QueryString["id"].ToString()));
                if(vop != null)
                {
                    name.Value = vop.name;
                    // Any is_br other than 1 preselects the 0 radio. The same rule applies to
                    // is_input and is_show, so each group always renders with one option checked.
                    if(vop.is_br == 1)
                    {
                        sbbr.Append("<input type='radio' name='is_br' value='1' checked />换行");
                        sbbr.Append("<input type='radio' name='is_br' value='0' />不换行");
                    }
                    else
                    {
                        sbbr.Append("<input type='radio' name='is_br' value='1' />换行");
                        sbbr.Append("<input type='radio' name='is_br' value='0' checked />不换行");
                    }
                    if(vop.is_input == 1)
                    {
                        sbin.Append("<input type='radio' name='is_input' value='1' checked />有");
                        sbin.Append(" <input type='radio' name='is_input' value='0' />无");
                    }
                    else
                    {
                        sbin.Append("<input type='radio' name='is_input' value='1' />有");
                        sbin.Append(" <input type='radio' name='is_input' value='0' checked/>无");
                    }
                    if(vop.is_show == 1)
                    {
                        sbsh.Append(" <input type='radio' name='is_show' value='1' checked/>显示");
                        sbsh.Append(" <input type='radio' name='is_show' value='0' />隐藏");
                    }
                    else
                    {
                        sbsh.Append(" <input type='radio' name='is_show' value='1' />显示");
                        sbsh.Append(" <input type='radio' name='is_show' value='0' checked/>隐藏");
                    }
                    ordername.Value = vop.order.ToString();
                    // options_id is emitted only when the option exists. setEdit parses it with
                    // int.Parse together with question_id and the three radio groups.
                    sbhidden.Append("<input type='hidden' name='options_id' value='" + Request.QueryString["id"] + "' />");
                }
            }
            // The literals are assigned even when empty, so a missing question or option renders
            // blank sections.
            bianji.Text = bt.ToString();
            Literal1.Text = sbbr.ToString();
            Literal2.Text = sbin.ToString();
            Literal3.Text = sbsh.ToString();
            Literal4.Text = sbhidden.ToString();

        }

        /// <summary>
        /// Builds the option from the posted fields and overwrites the stored record that has the
        /// posted id.
        /// </summary>
        private void setEdit()
        {
            Maticsoft.Model.vote_options vop = new Maticsoft.Model.vote_options();
            vop.id = int.Parse(Request.Form["options_id"].ToString());
            vop.question_id = int.Parse(Request.Form["question_id"].ToString());
            vop.name = name.Value;
            vop.is_br = int.Parse(Request.Form["is_br"].ToString());
            vop.is_input = int.Parse(Request.Form["is_input"].ToString());
            vop.is_show = int.Parse(Request.Form["is_show"].ToString());
            vop.order = int.Parse(ordername.Value);
            vops.Update(vop);
            // Returns to the option list of the posted question_id.
            Response.Redirect("DiaoCha_Wenti_Xuanxiang.aspx?id=" + Request.Form["question_id"].ToString());

        }
    }
}
