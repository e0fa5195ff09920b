using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using System.Text;
using Utils;
using System.Collections.Specialized;
using tuanWeb;
/// <summary>
/// Edits the global bulletin and one bulletin per city, all stored in the System record with Id 1.
/// </summary>
public class WebPage_Shezhi_GongGao : tuanWeb.SystemBBasePage
{
    protected HtmlTextArea bulletin;
    protected UserControls_FooterControl FooterControl1;
    protected HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Literal Literal1;
    protected Literal Literal2;
    protected Maticsoft.Web.WebPage.UserControls.SheZhi SheZhi1;

    StringBuilder sb1 = new StringBuilder();
    StringBuilder sb2 = new StringBuilder();
    Maticsoft.BLL.Category cateGory = new Maticsoft.BLL.Category();
    Maticsoft.BLL.System systems = new Maticsoft.BLL.System();
    Utils.WebSiteHelper webSiteHelper = new Utils.WebSiteHelper();
    NameValueCollection nvc = new NameValueCollection();


    /// <summary>
    /// 添加系统设置
    /// </summary>
    private void addSystem()
    {
        Maticsoft.Model.System model = new Maticsoft.Model.System();
        model = systems.GetModel(1);

        nvc = new NameValueCollection();


        // setCity renders a hidden "cityid" field and a "bulletin"+id textarea for each city, so
        // each id here keys its own city's text.
        string[] arraycity = Request.Form.GetValues("cityid");
        if (arraycity != null)
        {
            for (int i = 0; i < arraycity.Length; i++)
            {
                string value = Request.Form["bulletin" + arraycity[i]];
                nvc.Add(arraycity[i], value);
            }
        }

        //城市列表
        model.Gobalbulletin = Request.Form["bulletin"].ToString();
        model.bulletin = Utils.WebSiteHelper.BulletinListToJson(nvc);
        systems.Update(model);
        SetSuccess("设置成功");
    }
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // Any POST is saved before setCity runs, so the page redisplays the values just stored.
        if (Request.HttpMethod == "POST")
        {
            addSystem();
        }
        setCity();
        HeaderControl1.Select = "shezhi";
    }
    private void setCity()
    {
        foreach (Maticsoft.Model.System item in systems.GetModelList("Id=1"))
        {
            bulletin.Value = item.Gobalbulletin;
            // Keys in nvc are city ids as strings, matching the lookup below.
            nvc = Utils.WebSiteHelper.BulletinJsonToList(item.bulletin);

        }

        foreach (Maticsoft.Model.Category item in cateGory.GetModelList("Zone='city'"))
        {
            sb2.Append("<label>" + item.Name + "</label>");
            sb2.Append("<input name='cityid' type='hidden' value='" + item.Id + "' />");
            sb2.Append(" <textarea cols='45' rows='5' name='bulletin" + item.Id + "' class=\"f-textarea xheditor {upImgUrl:'/upload.aspx?immediate=1',urlType:'abs'}\">" + nvc[item.Id.ToString()] + "</textarea>");

        }
        Literal1.Text = sb1.ToString();
        Literal2.Text = sb2.ToString();

    }
}
