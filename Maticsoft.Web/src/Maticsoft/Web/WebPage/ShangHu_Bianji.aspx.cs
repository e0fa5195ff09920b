using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using tuanWeb;
using Utils;
using Maticsoft.Model;
using System.Text;
using Maticsoft.BLL;
using Maticsoft.Web.password;

namespace Maticsoft.Web.WebPage
{
    public partial class ShangHu_Bianji : SystemBBasePage
    {

        Maticsoft.BLL.Category category = new Maticsoft.BLL.Category();
        Maticsoft.BLL.Partner partner = new Maticsoft.BLL.Partner();
        Maticsoft.Model.Partner patn = new Maticsoft.Model.Partner();

        /// <summary>
        /// Matching ignores case, and the extension must include its leading dot.
        /// </summary>
        private static bool IsImageExtension(string ext)
        {
            switch (ext.ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg":
                case ".gif":
                case ".png":
                case ".bmp":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Fills every form field and both dropdowns from the partner with this id. If no partner
        /// matches, the fields stay empty.
        /// </summary>
        private void getContent(int id)
        {
            StringBuilder citys = new StringBuilder();
            StringBuilder categorys = new StringBuilder();
            foreach (Maticsoft.Model.Partner pt in partner.GetModelList("Id=" + id))
            {
                citys.Append("<select name='city_id' class='f-input' style='width:160px;'>");
                citys.Append("<option value=''>--选择城市--</option>");
                foreach (Maticsoft.Model.Category cg in category.GetModelList("Zone='city'"))
                {
                    // Preselects the partner's current city. A City_id of 0 matches no option, so
                    // the placeholder stays selected.
                    if (pt.City_id == cg.Id)
                    {
                        citys.Append("<option value='" + cg.Id + "' selected>" + cg.Name + "</option>");
                    }
                    else
                    {
                        citys.Append("<option value='" + cg.Id + "' >" + cg.Name + "</option>");
                    }
                }
                citys.Append("</select>&nbsp;");
                categorys.Append("<select name='group_id' class='f-input' style='width:160px;'>");
                categorys.Append("<option value=''>--选择分类--</option>");
                foreach (Maticsoft.Model.Category cgy in category.GetModelList("Zone='partner'"))
                {
                    if (cgy.Id == pt.Group_id)
                    {
                        categorys.Append("<option value='" + cgy.Id + "' selected>" + cgy.Name + "</option>");
                    }
                    else
                    {
                        categorys.Append("<option value='" + cgy.Id + "' >" + cgy.Name + "</option>");
                    }
                }
                categorys.Append("</select>");

                Literal1.Text = citys.ToString();
                Literal2.Text = categorys.ToString();
                Hidden1.Value = pt.Id.ToString();
                username.Value = pt.Username;
                shangwuxiu.Value = pt.Open;
                ImageSet.InnerText = pt.Image;
                // A delete link is shown only for a stored image. Its image=1 refers to Image1,
                // and image=2 to Image2.
                if (pt.Image1 != "")
                {
                    hfimg1.Value = pt.Image1;
                    lblImg1.InnerHtml = pt.Image1 + "<span>&nbsp;&nbsp;</span><a href='ShangHu_Bianji.aspx?del=" + pt.Id + "&image=1'>删除</a>";
                }
                if (pt.Image2 != "")
                {
                    hfimg2.Value = pt.Image2;
                    lblImg2.InnerHtml = pt.Image2 + "<span>&nbsp;&nbsp;</span><a href='ShangHu_Bianji.aspx?del=" + pt.Id + "&image=2'>删除</a>";
                }
                shangwuMingcheng.Value = pt.Title;
                homepage.Value = pt.Homepage;
                contact.Value = pt.Contact;
                phone.Value = pt.Phone;
                address.Value = pt.Address;
                mobile.Value = pt.Mobile;
                location.Value = pt.Location;
                other.Value = pt.Other;
                bankname.Value = pt.Bank_name;
                bankno.Value = pt.Bank_no;
                bankuser.Value = pt.Bank_user;
                // These hidden fields carry the password hash, user id and Head through the
                // postback. submit_ServerClick reads them back, parsing the two numbers with
                // int.Parse.
                hdPwd.Value = pt.Password;
                hdUID.Value = pt.User_id.ToString();
                hdHead.Value = pt.Head.ToString();
                area.Value = pt.Area;
                
            }
        }

        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The form is filled only on GET. On the submit postback, calling getContent would
            // overwrite the posted edits before submit_ServerClick reads them.
            if (Request.HttpMethod != "POST")
            {
                if (Request.QueryString["Id"] != null)
                {
                    getContent(int.Parse(Request.QueryString["Id"].ToString()));
                }
                // Handles the delete links built in getContent. The redirect reloads the form so
                // the cleared image no longer shows.
                if ((Request.QueryString["del"] != null) && (Request.QueryString["image"] != null))
                {
                    int id = int.Parse(Request.QueryString["del"].ToString());
                    int img = int.Parse(Request.QueryString["image"].ToString());
                    partner.UpdateImg(id, img);
                    SetSuccess("删除成功!");
                    Response.Redirect("ShangHu_Bianji.aspx?id=" + id);
                }
            }

        }

        /// <summary>
        /// Rebuilds the whole partner from the form. A rejected or failed upload returns before
        /// Update, so nothing is saved to the record. Files saved by earlier slots in the same
        /// request stay on disk.
        /// </summary>
        protected void submit_ServerClick(object sender, EventArgs e)
        {
            Maticsoft.Model.Partner model = new Maticsoft.Model.Partner();
            // Hidden1 is set by getContent. int.Parse throws if it is empty.
            model.Id = int.Parse(Hidden1.Value);

            // An empty selection means the placeholder option, which is stored as 0.
            if (Request.Form["city_id"].ToString() != "")
            {
                model.City_id = int.Parse(Request.Form["city_id"].ToString());
            }
            else
            {
                model.City_id = 0;
            }
            if (Request.Form["group_id"].ToString() != "")
            {
                model.Group_id = int.Parse(Request.Form["group_id"].ToString());
            }
            else
            {
                model.Group_id = 0;
            }
            model.Username = username.Value;
            // A blank password field keeps the stored hash from hdPwd. Otherwise the new value is
            // hashed with MD5 before saving.
            if (pwd.Value != "")
            {
                model.Password = Maticsoft.Web.password.PassWord.MD5(pwd.Value);
            }
            else
            {
                model.Password = hdPwd.Value;
            }
            // Open is stored upper-cased, and an empty value becomes "N".
            if (shangwuxiu.Value!=string.Empty)
            {
                model.Open = shangwuxiu.Value.ToUpper();
            }
            else
            {
                model.Open = "N";
            }
            model.Title = shangwuMingcheng.Value;
            model.Homepage = homepage.Value;
            model.Contact = contact.Value;
            model.Phone = phone.Value;
            model.Address = address.Value;
            model.Mobile = mobile.Value;
            model.Location = location.Value;
            model.Other = other.Value;
            model.Bank_name = bankname.Value;
            model.Bank_no = bankno.Value;
            model.Bank_user = bankuser.Value;
            model.User_id = int.Parse(hdUID.Value);
            model.Head = int.Parse(hdHead.Value);

            if (FileUpload1.FileName != null && FileUpload1.FileName.ToString() != "")
            {
                // The limit is 512000 bytes, which is 500 × 1024.
                if (FileUpload1.PostedFile.ContentLength > 512000)
                {
                    SetError("请上传 512KB 以内的个人肖像图片!");
                    return;
                }
                else
                {
                    string bdname = FileUpload1.FileName;
                    string newname = "";
                    if (FileUpload1.FileName != "")
                    {

                        int Length = bdname.LastIndexOf(".");
                        // The extension keeps its dot, e.g. "a.PNG" gives ".PNG". A name with no
                        // dot gives "", which IsImageExtension rejects.
                        string ext = Length >= 0 ? bdname.Substring(Length) : "";
                        if (!IsImageExtension(ext))
                        {
                            SetError("只能上传 jpg、jpeg、gif、png、bmp 格式的图片!");
                            return;
                        }
                        // The digit is appended as text, not added, so ticks 638000000000000000
                        // give "6380000000000000001.png". Slots use 1, 2 and 3, so names stay
                        // distinct even when the ticks are equal.
                        newname = DateTime.Now.Ticks.ToString() + 1 + ext;
                    }
                    try
                    {
                        if (bdname != "")
                        {
                            String path = Server.MapPath("~/upfile/user/");
                            FileUpload1.PostedFile.SaveAs(path + newname);
                        }
                    }
                    catch (Exception ex)
                    {
                        SetError("图片上传失败: " + ex.Message);
                        return;
                    }
                    // This site-relative path points to the same folder that MapPath resolved for
                    // saving.
                    model.Image = "/upfile/user/" + newname;
                }
            }
            else {

                // With no new file, the main image keeps the path getContent put into ImageSet.
                model.Image = ImageSet.InnerText;
            }

            if (FileUpload2.FileName != null && FileUpload2.FileName.ToString() != "")
            {
                if (FileUpload2.PostedFile.ContentLength > 512000)
                {
                    SetError("请上传 512KB 以内的个人肖像图片!");
                    return;
                }
                else
                {
                    string bdname = FileUpload2.FileName;
                    string newname = "";
                    if (FileUpload2.FileName != "")
                    {

                        int Length = bdname.LastIndexOf(".");
                        string ext = Length >= 0 ? bdname.Substring(Length) : "";
                        if (!IsImageExtension(ext))
                        {
                            SetError("只能上传 jpg、jpeg、gif、png、bmp 格式的图片!");
                            return;
                        }
                        newname = DateTime.Now.Ticks.ToString() + 2 + ext;
                    }
                    try
                    {
                        if (bdname != "")
                        {
                            String path = Server.MapPath("~/upfile/user/");
                            FileUpload2.PostedFile.SaveAs(path + newname);
                        }
                    }
                    catch (Exception ex)
                    { 
                        SetError("图片上传失败: " + ex.Message);
                        return;
                    }
                    model.Image1 = "/upfile/user/" + newname;
                }
            }
            else {
                // With no new file, Image1 keeps the path held in hfimg1. That field stays empty
                // when no image was stored.
                model.Image1 = hfimg1.Value;
            }

            if (FileUpload3.FileName != null && FileUpload3.FileName.ToString() != "")
            {
                if (FileUpload3.PostedFile.ContentLength > 512000)
                {
                    SetError("请上传 512KB 以内的个人肖像图片!");
                    return;
                }
                else
                {
                    string bdname = FileUpload3.FileName;
                    string newname = "";
                    if (FileUpload3.FileName != "")
                    {

                        int Length = bdname.LastIndexOf(".");
                        string ext = Length >= 0 ? bdname.Substring(Length) : "";
                        if (!IsImageExtension(ext))
                        {
                            SetError("只能上传 jpg、jpeg、gif、png、bmp 格式的图片!");
                            return;
                        }
                        newname = DateTime.Now.Ticks.ToString() + 3 + ext;
                    }
                    try
                    {
                        if (bdname != "")
                        {
                            String path = Server.MapPath("~/upfile/user/");
                            FileUpload3.PostedFile.SaveAs(path + newname);
                        }
                    }
                    catch (Exception ex)
                    {
                        SetError("图片上传失败: " + ex.Message);
                        return;
                    }
                    model.Image2 = "/upfile/user/" + newname;
                }
            }
            else {
                model.Image2 = hfimg2.Value;
            }

            model.Area = area.Value;
            partner.Update(model);
            SetSuccess("更新成功！");
            // Redirecting after a successful Update reloads the form from the saved record.
            Response.Redirect("ShangHu_Bianji.aspx?Id=" + Request.QueryString["Id"].ToString(), true);
        }
    }
}
