using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;
namespace Maticsoft.Web.biz
{
   /// <summary>
    /// 功能:账户信息
    /// </summary>
    public partial class settings : tuanWeb.FBasePage
    {
         protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.Page.IsPostBack)
            {
                //加载表单信息
                initPage();

                //加载编辑器
                IncludeEditorJS();

            }
        }

        /// <summary>
        /// 加载表单信息
        /// </summary>
        private void initPage()
        {
            // Without a partnerid cookie the partner is sent to login. Response.Redirect(url) ends
            // the response, so the lines below run only with a non-empty cookie.
            if (GetCookie("partnerid") == null ||GetCookie("partnerid")=="")
            {
                Response.Redirect("login.aspx");
            }

            string id = GetCookie("partnerid").ToString();

            // int.Parse throws on a non-numeric cookie value. When no partner is found, the form
            // fields stay empty.
            Maticsoft.Model.Partner partner = new Maticsoft.BLL.Partner().GetModel(int.Parse(id));

            if (partner != null)
            {
                partnercreateusername.Value = partner.Username;
                settingspassword.Value = partner.Password;
                settingspasswordconfirm.Value = partner.Password;
                partnercreatetitle.Value = partner.Title;
                partnercreatehomepage.Value = partner.Homepage;
                partnercreatecontact.Value = partner.Contact;
                partnercreateaddress.Value = partner.Address;
                partnercreatephone.Value = partner.Phone;
                partnercreatemobile.Value = partner.Mobile;
                partnercreatelocation.Value = partner.Location;
                partnercreateother.Value = partner.Other;
                partnercreatebankname.Value = partner.Bank_name;
                partnercreatebankuser.Value = partner.Bank_user;
                partnercreatebankno.Value = partner.Bank_no;
                // hfPwd carries the stored password, so leaving the password box blank on submit
                // keeps it unchanged.
                hfPwd.Value = partner.Password;
            }
        }

        /// <summary>
        /// 表单提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void submit_ServerClick(object sender, EventArgs e)
        {
            var bll = new Maticsoft.BLL.Partner();
            var model = new Maticsoft.Model.Partner();

            if (GetCookie("partnerid") != null && GetCookie("partnerid").ToString() != "")
            {
                model = bll.GetModel(Convert.ToInt32(GetCookie("partnerid").ToString()));

                //如果两次密码不匹配
                if (settingspassword.Value == "")
                {
                    model.Password = hfPwd.Value;
                }
                else if (this.settingspassword.Value != this.settingspasswordconfirm.Value)
                {
                    SetError("两次密码不一样！");
                    Response.Redirect("settings.aspx");
                }
                else
                {
                    // The stored form is the MD5 of the password followed by PassWordKey, so any
                    // check against it must append the same key before hashing.
                    model.Password = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(this.settingspassword.Value + PassWordKey, "md5");
                }

                // A blank username keeps the stored one. Every other field is overwritten, even
                // when empty.
                if (partnercreateusername.Value != "")
                {
                    model.Username = this.partnercreateusername.Value;
                }
           
                model.Title = this.partnercreatetitle.Value;
                model.Homepage = this.partnercreatehomepage.Value;
                model.Contact = this.partnercreatecontact.Value;
                model.Address = this.partnercreateaddress.Value;
                model.Phone = this.partnercreatephone.Value;
                model.Mobile = this.partnercreatemobile.Value;
                model.Location = this.partnercreatelocation.Value;
                model.Other = this.partnercreateother.Value;
                model.Bank_name = this.partnercreatebankname.Value;
                model.Bank_user = this.partnercreatebankuser.Value;
                model.Bank_no = this.partnercreatebankno.Value;
                bll.Update(model);
                SetSuccess("修改信息成功！");
                Response.Redirect("settings.aspx");
            }
            else
            {
                Response.Redirect("login.aspx");
            }
        }
    }
}
