using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;
using Maticsoft.Model;
using Maticsoft.BLL;
using System.Collections.Specialized;
using Maticsoft.Web.password;
using tuanWeb;
public class WebPage_User_Bianji : tuanWeb.SystemBBasePage
{
    protected HtmlInputText address;
    protected HtmlInputText email;
    protected UserControls_FooterControl FooterControl1;
    protected HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected HtmlInputHidden Hidden1;
    protected HtmlInputText manager;
    protected HtmlInputText mobile;
    protected HtmlInputText password;
    protected HtmlInputText qq;
    protected HtmlInputText realname;
    protected HtmlInputText secret;
    protected HtmlGenericControl SPAN1;
    protected HtmlInputSubmit submit;
    protected HtmlInputText username;
    protected tuan.Web.WebPage.UserControls.YongHu YongHu11;
    protected HtmlInputText zipcode;

    /// <summary>
    /// Kept in ViewState so the edited user survives the postback from the submit button. Reading
    /// it before it is set throws, because the stored value is null.
    /// </summary>
    private int ID
    {
        get { return Convert.ToInt32(ViewState["_ID"].ToString()); }
        set { ViewState["_ID"] = value; }
    }

    protected NameValueCollection curUser = new NameValueCollection();
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "user";

        if (!IsPostBack)
        {
            //传值判断
            if (Request.QueryString["id"] != null)
            {
                // An empty "id" becomes -1, meaning no user is loaded and the form stays blank.
                if (Request.QueryString["id"].ToString() != "")
                {
                    ID = Convert.ToInt32(Request.QueryString["id"].ToString());
                }
                else
                {
                    ID = -1;
                }
            }
            else
            {
                // With no "id" at all, the page redirects away and ends the response, so ID is
                // never read.
                Response.Redirect("Users.aspx", true);
            }
            if (ID > -1)
            {
                selectUser();
            }

        }


    }

    /// <summary>
    /// 显示选择用户的信息
    /// </summary>
    private void selectUser()
    {
        Maticsoft.BLL.UserInfo ui = new Maticsoft.BLL.UserInfo();
        // Filters by the numeric ID. If nothing matches, the inputs keep their empty values. With
        // several matches, the last one wins.
        foreach (Maticsoft.Model.UserInfo item in ui.GetModelList("id=" + ID))
        {
            curUser = Helper.GetObjectProtery((object)item);
            email.Value = item.Email;
            username.Value = item.Username;
            realname.Value = item.Realname;
            qq.Value = item.Qq;
            zipcode.Value = item.Zipcode;
            address.Value = item.Address;
            mobile.Value = item.Mobile;
            secret.Value = item.Secret;
            manager.Value = item.Manager;

        }
    }
    protected void submit_ServerClick(object sender, EventArgs e)
    {
        updateUser();
    }

    /// <summary>
    /// 修改用户信息
    /// </summary>
    private void updateUser()
    {
        Maticsoft.BLL.UserInfo ui = new Maticsoft.BLL.UserInfo();
        Maticsoft.Model.UserInfo info = new Maticsoft.Model.UserInfo();
        // Starts from the stored record so fields not on this form keep their values. The user
        // must still exist, or the assignments below fail on null.
        info = ui.GetModel(ID);
        info.Email = email.Value;
        info.Username = username.Value;
        info.Realname = realname.Value;
        info.Qq = qq.Value;
        // A blank password box leaves the stored password as it is. Otherwise it is replaced by
        // the PassWord.MD5 value.
        if (password.Value != string.Empty)
            info.Password = PassWord.MD5(password.Value);

        info.Zipcode = zipcode.Value;
        info.Address = address.Value;
        info.Mobile = mobile.Value;
        info.Secret = secret.Value;
        info.Manager = manager.Value;
        ui.Update(info);
        SetSuccess("修改用户信息成功");
        // Redirects to the same URL so the result page is a fresh GET, and refreshing it does not
        // resubmit the form.
        Response.Redirect(Request.Url.AbsoluteUri);
        Response.End();
    }
    protected void zipcode_ServerChange(object sender, EventArgs e)
    {

    }
}
