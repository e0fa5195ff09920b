using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.DBUtility;
using System.Data.SqlClient;
using Utils;

namespace Maticsoft.Web.account
{
    #region 会员账户设置
    public partial class settings : tuanWeb.FBasePage
    {
        /// <summary>
        /// Starts false on every request. It is set true when no file is posted or when the
        /// extension is allowed, and it decides whether the record is saved.
        /// </summary>
        private bool fileok = false;
        public string strCurrency = "";
        public string strMoney = "";
        
        #region Load 加载设置
        protected override void OnLoad(EventArgs e)
        {
            MyWebside1.Select = "settings";
            base.OnLoad(e);
            if (!Page.IsPostBack)
            {
                // The city list must be filled before initPage sets city.Value, or no item can be
                // selected.
                initDropdown();
                //获得用户信息
                initPage();
                //获得系统设置信息
                GetSystemInfo();
            }
        }
        #endregion

        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();

        #region GetSystemInfo 获得系统信息
        private void GetSystemInfo()
        {
            DataSet dsSystem = new Maticsoft.BLL.System().GetList("");
            if (dsSystem != null && dsSystem.Tables.Count > 0 && dsSystem.Tables[0].Rows.Count > 0)
            {

                strCurrency = dsSystem.Tables[0].Rows[0]["Currency"].ToString();
            }
        }
        #endregion
        #region initPage 初始设置
        private void initDropdown()
        {
            DataTable dt = this.CityList;
            
            // The "0" entry comes first, so choosing it saves City_id 0.
            this.city.Items.Add(new ListItem("全部城市", "0"));
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    this.city.Items.Add(new ListItem(dt.Rows[i]["Name"].ToString(), dt.Rows[i]["id"].ToString()));
                }
            }
        }

        private void initPage()
        {
            //检测用户是否登陆
            if (!this.Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name == "")
            {
                Response.Redirect("Login.aspx");
            }
            string username = this.Page.User.Identity.Name;
            //获取个人信息
            Maticsoft.BLL.UserInfo bll = new Maticsoft.BLL.UserInfo();
            string strWhere = "";
            // Single quotes are doubled because the name goes straight into the SQL filter.
            strWhere = string.Format(" Username='{0}'", username.Replace("'", "''"));
            DataSet ds = bll.GetList(strWhere);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {                
                //隐藏值
                this.emails.Value = ds.Tables[0].Rows[0]["Email"].ToString();
                //头像
                if (ds.Tables[0].Rows[0]["Avatar"] == null || ds.Tables[0].Rows[0]["Avatar"].ToString() == "")
                {
                    this.avatar.Visible = false;
                }
                else
                {
                    this.avatar.Src = ds.Tables[0].Rows[0]["Avatar"].ToString();
                }
                this.username.Value = ds.Tables[0].Rows[0]["Username"].ToString();
                // Password fields start empty. Submit rehashes only when a new password is typed,
                // so an untouched form keeps the stored hash.
                this.hPwd.Value = string.Empty;
                this.password.Value = string.Empty;
                this.passwordconfirm.Value = string.Empty;
                this.qq.Value = ds.Tables[0].Rows[0]["Qq"].ToString();
                this.realname.Value = ds.Tables[0].Rows[0]["Realname"].ToString();
                this.zipcode.Value = ds.Tables[0].Rows[0]["Zipcode"].ToString();
                this.address.Value = ds.Tables[0].Rows[0]["Address"].ToString();
                this.mobile.Value = ds.Tables[0].Rows[0]["Mobile"].ToString();
                this.hID.Value = ds.Tables[0].Rows[0]["id"].ToString();
                this.hfManger.Value = ds.Tables[0].Rows[0]["Manager"].ToString();
                // Empty Money, Gender and City_id columns fall back to display defaults.
                if (ds.Tables[0].Rows[0]["Money"] == null || ds.Tables[0].Rows[0]["Money"].ToString() == "")
                {
                    this.strMoney = "0";
                }
                else
                {
                    this.strMoney = ds.Tables[0].Rows[0]["Money"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Gender"] == null || ds.Tables[0].Rows[0]["Gender"].ToString() == "")
                {
                    this.gender.Value="M" ;
                }
                else
                {
                    this.gender.Value = ds.Tables[0].Rows[0]["Gender"].ToString();
                }
                if (ds.Tables[0].Rows[0]["City_id"] == null || ds.Tables[0].Rows[0]["City_id"].ToString() == "")
                {
                    this.city.Value = "2";
                }
                else
                {
                    this.city.Value = ds.Tables[0].Rows[0]["City_id"].ToString();
                }
            }
        }
        #endregion

        #region submit_ServerClick 提交保存
        /// <summary>
        /// 提交数据修改数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void submit_ServerClick(object sender, EventArgs e)
        {
            //检测用户是否登陆
            if (!this.Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name == "")
            {
                Response.Redirect("Login.aspx");
            }
            Maticsoft.Model.UserInfo Model = new Maticsoft.Model.UserInfo();
            // Starting from the stored record keeps the columns this form does not touch.
            Model = userbll.GetModel(AsUser.Id);
            Model.Username = this.Page.User.Identity.Name;
            //文件大小限制
            if (this.upload_image.PostedFile.ContentLength > 512000) {
                SetError("请上传 512KB 以内的个人肖像图片!");
                Response.Redirect("settings.aspx");
            }
            string cFileName = upload_image.Value;
            string newFileName = "";//上传文件名
            string cExt = "";//扩展名
            if (upload_image.Value != "")
            {
                // The extension keeps its dot and is the text after the last one, e.g. "a.b.JPG"
                // gives ".JPG". A name without a dot gives an empty extension, which fails the
                // type check.
                int i = cFileName.LastIndexOf(".");
                if (i >= 0)
                {
                    cExt = cFileName.Substring(i);
                }
                // Ticks make the stored name unique per upload and drop the client's file name.
                // The extension keeps its original case.
                newFileName = DateTime.Now.Ticks.ToString() + cExt;
            }
            try
            {
                if (cFileName != "")
                {
                    string saveDir = Server.MapPath("~/upfile/headphoto/");
                    if (!System.IO.Directory.Exists(saveDir))
                    {
                        System.IO.Directory.CreateDirectory(saveDir);
                    }
                    string[] images ={ ".gif", ".png", ".bmp", ".jpg", ".jpeg" };
                    foreach (string image in images)
                    {
                        // Compared lower-cased, so ".JPG" is accepted as ".jpg".
                        if (cExt.ToLower() == image)
                        {
                            fileok = true;
                        }

                    }
                    if (fileok)
                    {
                        upload_image.PostedFile.SaveAs(saveDir + newFileName);
                        this.avatar.Src = "/upfile/headphoto/" + newFileName;
                    }
                }
                else
                {
                    // With no file, the current avatar is kept and the save goes ahead.
                    fileok = true;
                }

            }
            catch (Exception ex)
            {
                // The error is written into the page and processing continues. If SaveAs failed
                // after the type check, fileok is already true, and the old avatar is saved with
                // the other fields.
                Response.Write(ex);
            }
            if (fileok)
            {
                // avatar.Src still holds the value set on first load, carried across the postback
                // in view state, unless an upload above replaced it.
                Model.Avatar = this.avatar.Src;
                if (this.password.Value != "")
                {
                    // Same hash as signup: MD5 over the password with PassWordKey appended.
                    Model.Password = FormsAuthentication.HashPasswordForStoringInConfigFile(this.password.Value + PassWordKey, "md5"); 
                }
                Model.Email = this.emails.Value;
                Model.Mobile = Server.HtmlEncode(this.mobile.Value);
                Model.Qq = Server.HtmlEncode(this.qq.Value);
                Model.Realname = Server.HtmlEncode(this.realname.Value);
                Model.Address = Server.HtmlEncode(this.address.Value);
                Model.Zipcode =  Server.HtmlEncode(this.zipcode.Value);                
                // int.Parse throws if the posted city value is not an integer.
                Model.City_id = int.Parse(this.city.Value);
                Model.Gender = this.gender.Value;
                new Maticsoft.BLL.UserInfo().Update(Model);
                SetSuccess("修改成功！");
                // Redirecting after the save means a browser refresh does not post the form again.
                Response.Redirect("settings.aspx");
            }
            else
            {
                SetError("友情提示：上传图片类型不合法");
                Response.Redirect("settings.aspx");
            }
        }
        #endregion
    }
    #endregion
}
