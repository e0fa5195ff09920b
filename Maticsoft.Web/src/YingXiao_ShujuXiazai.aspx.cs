using System;
using System.Text;
using System.Web;

public partial class WebPage_YingXiao_ShujuXiazai : tuanWeb.MarketBBasePage
{
    #region ReloadPage事件
    protected UserControls_FooterControl FooterControl1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected tuan.Web.WebPage.UserControls.YingXiao YingXiao1;
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.HeaderControl1.Select = "yingxiao";
        if (!IsPostBack)
        {
            setUpload();
        }
        // This runs on any POST, the page's own postback included, but only when at least one
        // city_id box is ticked; with none ticked the field is absent and the page just renders.
        if (Request.HttpMethod == "POST")
        {
            if (Request.Form["city_id"] != null)
            {                
                // Checked boxes sharing one name arrive as a single comma-joined value, e.g.
                // "3,7,12".
                string ids = Request.Form["city_id"].ToString();
                xiazai(ids);
            }
        }
    }
    #endregion

    /// <summary>
    /// 下载设置列表--会员数据
    /// </summary>
    private void setUpload()
    {
        StringBuilder i = new StringBuilder();
        Maticsoft.BLL.Category bll = new Maticsoft.BLL.Category();
        foreach (Maticsoft.Model.Category model in bll.GetModelList("Zone='city'"))
        {
            i.Append("<input type='checkbox' name='city_id' value='" + model.Id + "' checked />&nbsp;" + HttpUtility.HtmlEncode(model.Name) + "&nbsp;&nbsp;");
        }
        Literal1.Text = i.ToString();
    }
    /// <summary>
    /// 下载会员数据
    /// </summary>
    /// <param name="id"></param>
    private void xiazai(string id)
    {
        StringBuilder i = new StringBuilder();
        Maticsoft.BLL.UserInfo bll = new Maticsoft.BLL.UserInfo();
        i.Append("<html>");
        i.Append("<meta http-equiv=content-type content=\"text/html; charset=UTF-8\">");
        i.Append("<body><table border='1'>");
        i.Append("<tr class='alt'>");
        i.Append("<td>ID</td>");
        i.Append("<td>用户Email</td>");
        i.Append("<td>真实姓名</td>");
        i.Append("<td>手机号码</td>");
        i.Append("</tr>");
        int j = 0;
        string[] idarr = id.Split(',');
        for (int k = 0; k < idarr.Length; k++)
        {
            // Each entry is parsed and re-rendered as an integer, so only digits reach the IN
            // list; an empty or non-numeric entry throws FormatException and nothing is
            // downloaded.
            idarr[k] = int.Parse(idarr[k].Trim()).ToString();
        }
        id = string.Join(",", idarr);
        foreach (Maticsoft.Model.UserInfo model in bll.GetModelList("City_id in ("+id+")"))
        {
            // Rows alternate with the first data row plain, since the header row already carries
            // class alt.
            if (j % 2 == 0)
            {
                i.Append("<tr>");
            }
            else
            {
                i.Append("<tr class='alt'>");
            }
            j++;
            i.Append("<td align='left'>" + model.Id + "</td>");
            i.Append("<td align='left'>" + HttpUtility.HtmlEncode(model.Email) + "</td>");
            i.Append("<td align='left'>" + HttpUtility.HtmlEncode(model.Realname) + "</td>");
            i.Append("<td align='left'>" + HttpUtility.HtmlEncode(model.Mobile) + "</td>");
            i.Append("</tr>");
        }

        i.Append("</table></body></html>");
        // Headers and buffer are cleared so only the table reaches the client; Response.End stops
        // the page markup from being appended to the file.
        Response.ClearHeaders();
        Response.Clear();
        Response.Expires = 0;
        Response.Buffer = true;
        Response.AddHeader("Accept-Language", "zh-tw");
        // The name is "mobile_" plus today's date as yyyy-MM-dd with an .xls extension,
        // URL-encoded as UTF-8.
        Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("mobile_" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".xls", System.Text.Encoding.UTF8));
        Response.ContentType = "Application/octet-stream";
        Response.Write(i.ToString());
        Response.End();
    }
}
