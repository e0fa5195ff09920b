namespace Maticsoft.Web.vote
{
    using Maticsoft.Model;
    using Maticsoft.BLL;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Text;


    /// <summary>
    /// 调查问卷
    /// </summary>
    public class index : tuanWeb.FBasePage
    {
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlForm form1;
        protected Literal ltQuesstion;
        protected HtmlInputSubmit submit;

        public string strAbbreviation = string.Empty;
      

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (ASSystem != null) strAbbreviation = ASSystem.abbreviation;

            if (!Page.IsPostBack)
            {
                initList();
            }            
        }

		#region 初始化列表
        private void initList()
        {
            // Response.Redirect with one argument ends the response, so an anonymous visitor never
            // reaches the rest of this method.
            if (!User.Identity.IsAuthenticated)
            {
                Response.Redirect("../account/Login.aspx");
            }
           
            StringBuilder sb = new StringBuilder();
            DataSet dsQuestion = new Maticsoft.BLL.vote_question().GetList(" is_show=1 order by [order] desc");
            if (dsQuestion.Tables.Count > 0)
            {
                if (dsQuestion.Tables[0].Rows.Count > 0)
                {
                    for (int x = 0; x < dsQuestion.Tables[0].Rows.Count; x++)
                    {
                        DataRow drQuestion = dsQuestion.Tables[0].Rows[x];
                        string qType = drQuestion["Type"].ToString();
                        string qName = drQuestion["Title"].ToString();
                        string qId = drQuestion["ID"].ToString();
                        sb.Append("<li id=\"vote-list-" + (x + 1).ToString() + "\">");//需要有ID，否则无法检测数据
                        // Every question posts a hidden field named q. The browser joins them into
                        // one comma-separated value, such as "3,5,9", which submit_ServerClick
                        // splits.
                        string[] lis = new string[] { "<h4 id=\"title", qId, "\">", (x + 1).ToString(), "、", qName, "<input type='hidden' id='q' name='q' value='" + qId + "'></h4>" };
                        sb.Append(string.Concat(lis));
                        sb.Append("<div class=\"choices\">");
                        DataSet dsChoices = new Maticsoft.BLL.vote_options().GetList(" question_id=" + qId + " and is_show=1 order by [order]");
                        if (dsChoices.Tables.Count > 0 && dsChoices.Tables[0].Rows.Count > 0)
                        {
                            for (int y = 0; y < dsChoices.Tables[0].Rows.Count; y++)
                            {
                                DataRow drChoices = dsChoices.Tables[0].Rows[y];
                                string oName = drChoices["name"].ToString();
                                string oBr = drChoices["is_br"].ToString();
                                string oIsInput = drChoices["is_input"].ToString();
                                string oId = drChoices["ID"].ToString();
                                // The input type comes from the question's Type. The shared name
                                // op+qId groups the options, and several checked values post as
                                // one comma-joined value.
                                sb.Append("<input type=\"" + qType + "\" value=\"" + oId + "\"  name=\"op" + qId + "\" class=\"choice\"/>");
                                sb.Append("<label class=\"text\" for=\"label-" + qId + "-" + oId + "\">" + oName + "</label>");
                                if (oIsInput == "1")
                                {
                                    // The text box is named txt plus the option id, so the submit
                                    // handler can find it from the chosen option value.
                                    sb.Append("<input type=\"text\" class=\"f-text\" name=\"txt" + oId + "\" id=\"input" + oId + "\" onfocus=\"document.getElementById('label-" + qId + "-" + oId + "').checked = true;\" onblur=\"document.getElementById('label-" + qId + "-" + oId + "').checked = this.value ? true : false;\">");
                                }
                                if (oBr == "1")
                                {
                                    sb.Append("<br>");
                                }
                            }
                        }
                        sb.Append("</div>");
                        sb.Append("</li>");
                    }
                }
                else
                {
                    // This runs only when the question query returns a table with no rows. The
                    // submit button is hidden so an empty form cannot be posted.
                    sb.Append("暂无调查！");
                    submit.Visible = false;
                }
            }
            ltQuesstion.Text = sb.ToString();
        }
		#endregion

		#region 表单提交
        private bool result = false;
        protected void submit_ServerClick(object sender, EventArgs e)
        {
            // The id stays 0 when no user row matches the signed-in name.
            int feedback_id = 0;

            string User_submit = this.Page.User.Identity.Name;
            Maticsoft.BLL.UserInfo usermodel = new Maticsoft.BLL.UserInfo();
            string _where = "";
            // Single quotes are doubled because the name is placed inside a quoted SQL literal.
            _where = string.Format(" Username='{0}'", User_submit.Replace("'", "''"));
            DataSet userinfo = usermodel.GetList(_where);
            if (userinfo.Tables.Count > 0 && userinfo.Tables[0].Rows.Count > 0)
            {
                feedback_id = int.Parse(userinfo.Tables[0].Rows[0]["id"].ToString());
            }
            Maticsoft.BLL.vote_feedback_question Bll = new Maticsoft.BLL.vote_feedback_question();
            string[] qids = Request.Form["q"].ToString().Split(',');
            bool added = false;
            for (int x = 0; x < qids.Length; x++)
            {
                int qid = int.Parse(qids[x]);
                // A question with no option chosen posts no op field and is skipped.
                if (Request.Form["op" + qid] != null)
                {
                    Maticsoft.BLL.vote_feedback_question Bll2 = new Maticsoft.BLL.vote_feedback_question();
                    // Repeat check per user and question. Once result is true it stays true for
                    // every later question in this request.
                    if (Bll2.GetModelList("feedback_id=" + feedback_id + " and question_id=" + qid).Count > 0)
                    {
                        result = true;
                    }
                    if (!result)
                    {
                        string[] opions = Request.Form["op" + qid].ToString().Split(',');
                        for (int y = 0; y < opions.Length; y++)
                        {
                            Maticsoft.Model.vote_feedback_question Model = new Maticsoft.Model.vote_feedback_question();
                            Model.question_id = qid;
                            Model.feedback_id = feedback_id;
                            Model.options_id = Convert.ToInt32(opions[y].ToString());
                            Bll.Add(Model);
                            added = true;
                            if (Request.Form["txt" + opions[y]] != null && Request.Form["txt" + opions[y]].ToString() != "")
                            {
                                string vaule = Request.Form["txt" + opions[y]].ToString();
                                Maticsoft.BLL.vote_feedback_input input_bll = new Maticsoft.BLL.vote_feedback_input();
                                Maticsoft.Model.vote_feedback_input input_model = new Maticsoft.Model.vote_feedback_input();
                                input_model.feedback_id = feedback_id;
                                input_model.options_id = Convert.ToInt32(opions[y].ToString());
                                input_model.value = vaule;
                                input_bll.Add(input_model);
                            }
                        }
                    }
                    else
                    {
                        SetError("您已经参与过调查!");
                        // The redirect ends the response, so later questions are not processed.
                        // Answers already added earlier in the loop remain stored.
                        Response.Redirect("index.aspx");
                    }
                }
            }
            // 所有问题的答案记下后再记一次提交
            if (!result && added)
            {
                Maticsoft.BLL.vote_feedback fback_bll = new Maticsoft.BLL.vote_feedback();
                Maticsoft.Model.vote_feedback fback_model = new Maticsoft.Model.vote_feedback();
                fback_model.Addtime = DateTime.Now;
                fback_model.User_id = feedback_id;
                fback_model.Username = User_submit;
                fback_model.Ip = global::System.Web.HttpContext.Current.Request.UserHostAddress;
                fback_bll.Add(fback_model);
                SetSuccess("您的调查结果已提交！");
                Response.Redirect("index.aspx");
            }
        }
		#endregion
    }
}
