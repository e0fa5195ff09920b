using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;
using System.Data.SqlClient;
using Maticsoft.Model;
using Maticsoft.DBUtility;
using System.Web.SessionState;
using Maticsoft.BLL;
using tuanWeb;
using Utils;

namespace Maticsoft.Web.WebPage
{
    /// <summary>
    /// Shows one question on a team and saves the administrator's answer to it.
    /// </summary>
    public class Index_XiangmuDabianEdit : tuanWeb.HelpBBasePage
    {
        protected UserControls_FooterControl FooterControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected UserControls_HeaderControl HeaderControl1;

        protected Maticsoft.Web.WebPage.UserControls.Index Index1;

        protected NameValueCollection all = new NameValueCollection();
        protected NameValueCollection ask = new NameValueCollection();
        protected Maticsoft.Model.Ask askm = null;
        protected NameValueCollection team = new NameValueCollection();
        protected Maticsoft.Model.Team teamm = null;
        protected NameValueCollection user = new NameValueCollection();
        protected Maticsoft.Model.UserInfo userm = null;



        /// <summary>
        /// 初始化页面
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // A missing or non-numeric id becomes 0.
            int ID = Utils.Helper.GetInt(Request["id"], 0); //ID
            // The answer is saved only on POST and only if the question exists. The question is
            // read again below, so the page shows the saved text.
            if (Request.HttpMethod == "POST") //是http post动作
            {
                Maticsoft.BLL.Ask askBll = new Maticsoft.BLL.Ask();
                askm = askBll.GetModel(ID);
                if (askm != null)
                {
                    askm.Comment = Request["comment"];
                    askBll.Update(askm);
                    SetSuccess("项目答疑答复成功！");
                }
            }

            // ID is an int, so it is concatenated into the SQL. The inner joins return no row when
            // the question's user or team is missing.
            DataTable dt = DbHelperSQL.SelectByFilter("*", "", "id asc", "(select ask.*,[user].username,team.title from ask,[user],team where ask.User_id=[user].id and ask.team_id=team.id and ask.id=" + ID + ") as t1");
            // Copies the columns of row 0 into all for the page markup.
            all = Utils.Helper.GetObjectProteryByDataTable(dt, 0);
        }
    }
}
