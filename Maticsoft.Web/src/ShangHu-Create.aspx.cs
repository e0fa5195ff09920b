using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Utils;
using Maticsoft.Model;
using Maticsoft.Web.password;
using tuanWeb;
/// <summary>
/// Admin page that creates a Partner (merchant) record from the form, including up to three
/// uploaded images.
/// </summary>
public class WebPage_ShangHu_Create : tuanWeb.SystemBBasePage
{
    protected HtmlInputText address;
    protected HtmlInputText area;
    protected HtmlInputText bankname;
    protected HtmlInputText bankno;
    protected HtmlInputText bankuser;
    protected HtmlInputText contact;
    protected FileUpload FileUpload1;
    protected FileUpload FileUpload2;
    protected FileUpload FileUpload3;
    protected UserControls_FooterControl FooterControl1;
    protected HtmlForm form1;
    protected HtmlGenericControl H3_1;
    protected UserControls_HeaderControl HeaderControl1;
    protected HtmlInputText homepage;
    protected HtmlTextArea location;
    protected HtmlInputText mobile;
    protected HtmlTextArea other;
    protected HtmlInputText phone;
    protected HtmlInputText pwd;
    protected DropDownList SelectOne;
    protected DropDownList SelectTwo;
    protected Maticsoft.Web.WebPage.UserControls.ShangHu ShangHu1;
    protected HtmlInputText shangwuMingcheng;
    protected HtmlInputText shangwuxiu;
    protected HtmlInputSubmit submit;
    protected HtmlInputText username;

    Maticsoft.BLL.Category cateGory = new Maticsoft.BLL.Category();



    /// <summary>
    /// Builds the Partner from the form fields and saves each uploaded image under ~/upfile/user/
    /// before adding it. Each image's size is checked only when that image is reached, so an
    /// oversized image ends the method after the earlier images have already been written.
    /// </summary>
    private void createBesinse()
    {
        Maticsoft.Model.Partner info = new Maticsoft.Model.Partner();
        info.Username = username.Value;
        info.Password = PassWord.MD5(pwd.Value);

        // An empty value is the placeholder item added by getBesinse. Skipping it leaves City_id
        // unset and avoids Convert.ToInt32 on an empty string.
        if (SelectOne.SelectedItem.Value != "")
            info.City_id = Convert.ToInt32(SelectOne.SelectedItem.Value);
        if (SelectTwo.SelectedItem.Value != "")
            info.Group_id = Convert.ToInt32(SelectTwo.SelectedItem.Value);

        // Stored upper-cased, so "y" becomes "Y". A blank field stores "N".
        if (shangwuxiu.Value != string.Empty)
            info.Open = shangwuxiu.Value.ToUpper();
        else
            info.Open = "N";

        #region//上传图片1
        if (FileUpload1.FileName != null && FileUpload1.FileName.ToString() != "")
        {

            // The limit is 512000 bytes and is checked before anything is written to disk.
            if (FileUpload1.PostedFile.ContentLength > 512000)//文件大小限制
            {
                SetError("请上传 512KB 以内的个人肖像图片!");
                return;
            }

            string oldFilePath = FileUpload1.FileName;
            string fileName = "";
            if (FileUpload1.FileName != "")
            {
                int point = oldFilePath.LastIndexOf(".");
                // The suffix keeps the dot and only the last extension, so "a.b.jpg" gives ".jpg".
                // A name without a dot gives no extension.
                string suffix = point >= 0 ? oldFilePath.Substring(point) : "";
                // The int 1 is appended as text: ticks 638000000000000000 with ".jpg" gives
                // "6380000000000000001.jpg". Uploads 2 and 3 use the digits 2 and 3, so names from
                // the same tick still differ.
                fileName = DateTime.Now.Ticks.ToString() + 1 + suffix;
            }

            try
            {
                if (oldFilePath != "")
                {
                    string filePath = Server.MapPath("~/upfile/user/");

                    // Only this branch creates the folder. Uploads 2 and 3 save without checking
                    // that it exists.
                    if (!System.IO.Directory.Exists(filePath))//文件夹不存在重新生成
                    {
                        System.IO.Directory.CreateDirectory(filePath);
                    }
                    FileUpload1.PostedFile.SaveAs(filePath + fileName);
                }
            }
            catch (Exception ex)
            {
                Response.Write(ex);
            }
            // The site-relative path is assigned even when SaveAs threw, because the catch falls
            // through to here.
            fileName = "/upfile/user/" + fileName;
            info.Image = fileName;
        }
        else
        {
            info.Image = "";
        }
        #endregion
        #region//上传图片2

        if (FileUpload2.FileName != null && FileUpload2.FileName.ToString() != "")
        {
            if (FileUpload2.PostedFile.ContentLength > 512000)//文件大小限制
            {
                SetError("请上传 512KB 以内的个人肖像图片!");
                return;
            }

            string oldFilePath = FileUpload2.FileName;
            string file = "";
            if (FileUpload2.FileName != "")
            {
                int pointer = oldFilePath.LastIndexOf(".");
                string suffix1 = pointer >= 0 ? oldFilePath.Substring(pointer) : "";
                file = DateTime.Now.Ticks.ToString() + 2 + suffix1;
            }

            try
            {
                if (oldFilePath != "")
                {
                    string filePath = Server.MapPath("~/upfile/user/");//文件夹指定
                    FileUpload2.PostedFile.SaveAs(filePath + file);
                }
            }
            catch (Exception ex)
            {
                Response.Write(ex);
            }
            file = "/upfile/user/" + file;
            info.Image1 = file;
        }
        else
        {
            info.Image1 = "";
        }
        #endregion

        #region//上传图片3

        if (FileUpload3.FileName != null && FileUpload3.FileName != "")
        {
            if (FileUpload3.PostedFile.ContentLength > 512000)//文件大小限制
            {
                SetError("请上传 512KB 以内的个人肖像图片!");
                return;
            }

            string oldFilePath = FileUpload3.FileName;
            string file = "";
            if (FileUpload3.FileName != "")
            {
                int pointer2 = oldFilePath.LastIndexOf(".");
                string suffix2 = pointer2 >= 0 ? oldFilePath.Substring(pointer2) : "";
                file = DateTime.Now.Ticks.ToString() + 3 + suffix2;
            }

            try
            {
                if (oldFilePath != "")
                {
                    string filePath = Server.MapPath("~/upfile/user/");//文件夹指定
                    FileUpload3.PostedFile.SaveAs(filePath + file);
                }
            }
            catch (Exception ex)
            {
                Response.Write(ex);
            }
            file = "/upfile/user/" + file;
            info.Image2 = file;
        }
        else
        {
            info.Image2 = "";
        }
        #endregion

        info.Title = shangwuMingcheng.Value;
        info.Homepage = homepage.Value;
        info.Contact = contact.Value;
        info.Phone = phone.Value;
        info.Address = address.Value;
        info.Mobile = mobile.Value;
        info.Location = location.Value;
        info.Other = other.Value;
        info.Bank_name = bankname.Value;
        info.Bank_user = bankuser.Value;
        info.Bank_no = bankno.Value;
        info.Area = area.Value;
        //--业务方法
        Maticsoft.BLL.Partner par = new Maticsoft.BLL.Partner();
        // Add is treated as successful when it returns a positive value. Both outcomes redirect to
        // ShangHu.aspx.
        if (par.Add(info) > 0)
        {
            SetSuccess("添加成功！");
            Response.Redirect("ShangHu.aspx");
        }
        else
        {
            SetError("添加失败！");
            Response.Redirect("ShangHu.aspx");
        }
    }
    /// <summary>
    /// Fills the city and category lists. The first item of each has an empty value, which
    /// createBesinse treats as "not chosen".
    /// </summary>
    private void getBesinse()
    {
        ListItem li = new ListItem();
        li.Value = "";
        li.Text = "-----选择城市----";
        SelectOne.Items.Add(li);
        Maticsoft.Model.Category f1;
        foreach (Maticsoft.Model.Category item in cateGory.GetModelList("Zone='city'"))
        {
            f1 = item;
            ListItem li3 = new ListItem();
            li3.Value = f1.Id.ToString();
            li3.Text = f1.Name.ToString();
            SelectOne.Items.Add(li3);
        }

        ListItem li1 = new ListItem();
        li1.Value = "";
        li1.Text = "----选择分类----";
        SelectTwo.Items.Add(li1);
        foreach (Maticsoft.Model.Category item in cateGory.GetModelList("Zone='partner'"))
        {
            f1 = item;
            ListItem li4 = new ListItem();
            li4.Value = f1.Id.ToString();
            li4.Text = f1.Name;
            SelectTwo.Items.Add(li4);

        }

        SelectOne.DataBind();
        SelectTwo.DataBind();
    }
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "shanghu";
        // Items are added only on first load and come back from view state on postback. Adding
        // them again would duplicate every entry.
        if (!this.Page.IsPostBack)
        {

            getBesinse();
        }
    }
    protected void submit_ServerClick(object sender, EventArgs e)
    {
        createBesinse();
    }
}
