using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Web;
using Maticsoft.Model;
using System.Drawing.Text;
using System.Drawing;
using Maticsoft.Web.WebPage.UserControls;
using tuanWeb;
using System.IO;
using System.Collections.Specialized;

public partial class WebPage_SheZhi_Jiben : SystemBBasePage
{
    public SystemConfig sysmodel = new SystemConfig();

    public string check1 = "";
    public string check2 = "";
    public string check21 = "";
    public string check3 = "";
    public string check4 = "";
    public string strBottomMiddle = "";
    public string strCenter = "";
    public string strcheck = "";
    public string strcheck1 = "";
    public string strcheck2 = "";
    public string strcheck3 = "";
    public string strcheck4 = "";
    public string strcheck5 = "";
    public string strcheck6 = "";
    public string strdramimgurl = "";
    public string strLeftBottom = "";
    public string strLeftTop = "";
    public string strRightTop = "";
    public string strRigthBottom = "";
    public string strTopMiddle = "";

    private Maticsoft.BLL.System systems = new Maticsoft.BLL.System();
    private NameValueCollection _system = null;

    /// <summary>
    /// 获取后台系统设置相关信息
    /// </summary>
    private void getSystem()
    {

        // The body runs once for each row returned for Id=1. If no row comes back, no control is
        // filled. Each pass adds the two ddlmore items again.
        foreach (var model in systems.GetModelList("Id=1"))
        {
            // The mode and watermark options come from this SystemConfig collection. The site
            // fields come from the database row in model.
            _system = sysmodel.GetSystem();
            //系统基本设置
            if (_system["moretuan"] == "0")
            {
                check1 = "checked=checked";
                check2 = "";
                check21 = "";
            }
            else if (_system["moretuan"] == "1")
            {
                check1 = "";
                check2 = "checked=checked";
                check21 = "";

            }
            else if (_system["moretuan"] == "2")
            {

                check1 = "";
                check2 = "";
                check21 = "checked=checked";
            }

            if (_system["shanhu"] == "0")
            {
                check3 = "checked=checked";
                check4 = "";
            }
            else if (_system["shanhu"] == "1")
            {
                check3 = "";
                check4 = "checked=checked";
            }


            //系统图片水印设置
            drawimg.Value = _system["drawimg"];
            drawfont.SelectedValue = _system["drawfont"];
            drawalpha.Value = _system["drawalpha"];
            usedrawimg.SelectedValue = _system["usedrawimg"];
            drawimgType.SelectedValue = _system["drawimgType"];
            strdramimgurl = _system["drawimgurl"];

            // These cases must match the watermarkstatus values saved in save_Click, including the
            // spelling RigthBottom. Any other value leaves every position unchecked.
            string drawposition = _system["drawposition"];
            switch (drawposition)
            {
                case "LeftTop":
                    strLeftTop = " checked ";
                    break;
                case "TopMiddle":
                    strTopMiddle = " checked ";
                    break;
                case "RightTop":
                    strRightTop = " checked ";
                    break;
                case "Center":
                    strCenter = " checked ";
                    break;
                case "LeftBottom":
                    strLeftBottom = " checked ";
                    break;
                case "BottomMiddle":
                    strBottomMiddle = " checked ";
                    break;
                case "RigthBottom":
                    strRigthBottom = " checked ";
                    break;
                default:
                    break;
            }


            // drawsize is compared as text, so "48" matches but "48.0" does not. Other sizes
            // select no option.
            string drawsize = _system["drawsize"];
            switch (drawsize)
            {
                case "48":
                    strcheck = "selected";
                    break;
                case "36":
                    strcheck1 = "selected";
                    break;
                case "28":
                    strcheck2 = "selected";
                    break;
                case "24":
                    strcheck3 = "selected";
                    break;
                case "16":
                    strcheck4 = "selected";
                    break;
                case "12":
                    strcheck5 = "selected";
                    break;
                case "10":
                    strcheck6 = "selected";
                    break;
                default:
                    break;
            }

            //设置是否拥有商户功能

            ListItem ligood = new ListItem();
            ligood.Text = "是";
            ligood.Value = "1";

            ListItem ligboday = new ListItem();
            ligboday.Text = "否";
            ligboday.Value = "0";
            // Any Needmoretuan other than 1, including 0 or another number, selects "否".
            if (model.Needmoretuan == 1)
            {
                ligood.Selected = true;
            }
            else
            {
                ligboday.Selected = true;
            }
            ddlmore.Items.Add(ligood);
            ddlmore.Items.Add(ligboday);
            ddlmore.DataBind();

            sitename.Value = model.sitename;
            sitetitle.Value = model.sitetitle;
            abbreviation.Value = model.abbreviation;
            couponname.Value = model.Couponname;
            currency.Value = model.Currency;
            currencyname.Value = model.Currencyname;
            // Math.Round uses banker's rounding, so 2.5 becomes 2 and 3.5 becomes 4.
            invitecredit.Value = Utils.Helper.GetInt(System.Math.Round(model.Invitecredit), 0).ToString();
            sideteam.Value = model.Sideteam.ToString();

            headlogodef.Value = model.headlogo;
            footlogodef.Value = model.Footlogo;
            printlogodef.Value = model.Printlogo;
            emaillogodef.Value = model.Emaillogo;
            conduser.Value = model.conduser.ToString();
            partnerdown.Value = model.partnerdown.ToString();
            kefuqq.Value = model.kefuqq;
            kefumsn.Value = model.Kefumsn;
            icp.Value = model.Icp;
            statcode.Value = model.Statcode;
            sinajiwai.Value = model.Sinablog;
            tencentjiwai.Value = model.Qqblog;
            title.Value = model.Title;
            keyword.Value = model.KeyWord;
            description.Value = model.Description;
            jobtime.Value = model.Jobtime;
        }
    }

    /// <summary>
    /// 初始化字体
    /// </summary>
    private void initFont()
    {
        InstalledFontCollection ifc = new InstalledFontCollection();
        FontFamily[] ff = ifc.Families;
        foreach (FontFamily f in ff)
        {
            ListItem item = new ListItem(f.Name.ToString(), f.Name.ToString());
            drawfont.Items.Add(item);
        }
    }


    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // The header selection is set on every request, including postbacks.
        HeaderControl1.Select = "shezhi";
        if (!IsPostBack)
        {
            // initFont runs first so drawfont already has items when getSystem sets its
            // SelectedValue. A stored font that is not installed matches no item, and ListControl
            // then throws ArgumentOutOfRangeException.
            initFont();
            getSystem();
        }
    }

    /// <summary>
    /// 保存设置
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void save_Click(object sender, EventArgs e)
    {
        string fileName;//原始文件名称
        string fileEextension;//文件扩展名
        int fileSize;



        string newFileName; //保存时文件名称（防止文件名称重复）
        string pathToSave_100 = "";  //100%图片保存路径

        //取得数据
        Maticsoft.Model.System ssy = new Maticsoft.Model.System();

        // This is a fresh collection, so CreateSystemByNameCollection receives only the keys added
        // below. drawimgurl is added only when a new watermark image is uploaded.
        _system = new NameValueCollection();

        //系统基本设置
        ssy = systems.GetModel(1);//取得一个Model
        ssy.sitename = sitename.Value;
        ssy.sitetitle = sitetitle.Value;
        ssy.abbreviation = abbreviation.Value;
        ssy.Couponname = couponname.Value;
        ssy.Currency = currency.Value;
        ssy.Currencyname = currencyname.Value;
        // Rounding matches the display in getSystem, so 2.5 is stored as 2.
        ssy.Invitecredit = System.Math.Round(Utils.Helper.GetDecimal(invitecredit.Value, 0));
        // Unlike invitecredit, this parse is strict: non-numeric text throws FormatException, and
        // systems.Update is never reached.
        ssy.Sideteam = Convert.ToInt32(sideteam.Value);
        ssy.Title = title.Value;
        ssy.KeyWord = keyword.Value;
        ssy.Description = description.Value;
        // ddlmore values are "1" and "0" as added in getSystem. View state keeps the items on
        // postback.
        ssy.Needmoretuan = int.Parse(ddlmore.SelectedItem.Value);
        string more = Request["more"];
        string shanhu = Request["shanhu"];
        _system.Add("moretuan", Request["more"]);
        _system.Add("shanhu", Request["shanhu"]);

        //验证图标设置
        _system.Add("drawimg", Request["drawimg"]);
        _system.Add("drawfont", drawfont.SelectedValue);
        _system.Add("drawalpha", Request["drawalpha"]);
        // The form field watermarkstatus is stored under the key drawposition, which getSystem
        // reads back.
        _system.Add("drawposition", Request.Form["watermarkstatus"]);
        _system.Add("drawsize", Request.Form["drawsize"]);
        _system.Add("usedrawimg", usedrawimg.SelectedValue);
        _system.Add("drawimgType", drawimgType.SelectedValue);

        Random rd = new Random();
        string pathToSave_100_temp = "/upfile/dramimgurl/";
        if (drawmimgurl.FileName != "")
        {
            //原图大小不得超过512KB
            if (drawmimgurl.PostedFile.ContentLength > (512 * 1000))
            {
                // The limit is 512 * 1000 = 512,000 bytes, not 512 * 1024 = 524,288, so a
                // 520,000-byte file is rejected. The return comes before anything is saved.
                SetError("请上传 512KB 以内的图片!");
                return;
            }
            fileName = drawmimgurl.FileName;
            // The saved name is ticks, then a random int, then the extension, with no separator,
            // e.g. "638000000000000000" + "123456789" + ".png". The shared rd gives each upload in
            // this request its own random part.
            newFileName = "";
            if (drawmimgurl.FileName != "") //文件名不为空
            {
                // A name with no dot gives -1, and Substring(-1) throws. The extension is
                // lower-cased before comparing, so "logo.JPG" gives ".jpg" and passes.
                int iFindPoint = fileName.LastIndexOf(".");
                fileEextension = fileName.Substring(iFindPoint);
                if (fileEextension.ToLower() == ".jpg" || fileEextension.ToLower() == ".png" || fileEextension.ToLower() == ".gif" || fileEextension.ToLower() == ".jpeg" || fileEextension.ToLower() == ".bmp")
                {
                    //重新生成图片名称
                    newFileName = DateTime.Now.Ticks.ToString() + rd.Next() + fileEextension;
                }
                else
                {
                    SetError("图片格式不正确！");
                    Response.Redirect("~/webpage/shezhi_jiben.aspx");
                    Response.End();
                    return;
                }
            }
            try
            {
                if (fileName != "")
                {
                    pathToSave_100 = Server.MapPath(pathToSave_100_temp);
                    if (!Directory.Exists(pathToSave_100))
                    {
                        Directory.CreateDirectory(pathToSave_100);
                    }
                    drawmimgurl.PostedFile.SaveAs(pathToSave_100 + newFileName);
                }
            }
            catch (Exception ex)
            {
                Response.Write(ex);
            }
            string system6 = pathToSave_100_temp + newFileName;
            _system.Add("drawimgurl", system6);
        }
        // The watermark settings are stored here, before any logo is checked. A logo rejected
        // below returns or redirects before systems.Update, but these settings stay stored.
        sysmodel.CreateSystemByNameCollection(_system);


        //验证上传头部LOGO
        string pathToSave_100_logo = "/upfile/logo/";
        if (headlogo.FileName != "")
        {
            //原图大小不得超过512KB
            if (headlogo.PostedFile.ContentLength > (512 * 1000))
            {
                SetError("请上传 512KB 以内的图片!");
                return;
            }
            fileName = headlogo.FileName;
            newFileName = "";
            if (headlogo.FileName != "") //文件名不为空
            {
                int iFindPoint = fileName.LastIndexOf(".");
                fileEextension = fileName.Substring(iFindPoint);
                if (fileEextension.ToLower() == ".jpg" || fileEextension.ToLower() == ".png" || fileEextension.ToLower() == ".gif" || fileEextension.ToLower() == ".jpeg" || fileEextension.ToLower() == ".bmp")
                {
                    //重新生成图片名称
                    newFileName = DateTime.Now.Ticks.ToString() + rd.Next() + fileEextension;
                }
                else
                {
                    SetError("图片格式不正确！");
                    // The watermark settings were already stored at CreateSystemByNameCollection,
                    // so only the database row is left unchanged.
                    Response.Redirect("~/webpage/shezhi_jiben.aspx");
                    Response.End();
                    return;
                }
            }
            try
            {
                if (fileName != "")
                {
                    pathToSave_100 = Server.MapPath(pathToSave_100_logo);
                    if (!Directory.Exists(pathToSave_100))
                    {
                        Directory.CreateDirectory(pathToSave_100);
                    }
                    headlogo.PostedFile.SaveAs(pathToSave_100 + newFileName);
                }
            }
            catch (Exception ex)
            {
                Response.Write(ex);
            }
            // The virtual path is stored, not the mapped disk path, e.g.
            // /upfile/logo/638000000000000000123456789.png.
            ssy.headlogo = pathToSave_100_logo + newFileName;
        }

        //验证图标上传个人
        if (footlogo.FileName != "")
        {
            //原图大小不得超过512KB
            if (footlogo.PostedFile.ContentLength > (512 * 1000))
            {
                SetError("请上传 512KB 以内的个人肖像图片!");
                return;
            }
            fileName = footlogo.FileName;
            newFileName = "";
            if (footlogo.FileName != "") //文件名不为空
            {
                int iFindPoint = fileName.LastIndexOf(".");
                fileEextension = fileName.Substring(iFindPoint);
                if (fileEextension.ToLower() == ".jpg" || fileEextension.ToLower() == ".png" || fileEextension.ToLower() == ".gif" || fileEextension.ToLower() == ".jpeg" || fileEextension.ToLower() == ".bmp")
                {
                    //重新生成图片名称
                    newFileName = DateTime.Now.Ticks.ToString() + rd.Next() + fileEextension;
                }
                else
                {
                    SetError("图片格式不正确！");
                    Response.Redirect("~/webpage/shezhi_jiben.aspx");
                    Response.End();
                    return;
                }
            }
            try
            {
                if (fileName != "")
                {
                    pathToSave_100 = Server.MapPath(pathToSave_100_logo);
                    if (!Directory.Exists(pathToSave_100))
                    {
                        Directory.CreateDirectory(pathToSave_100);
                    }
                    footlogo.PostedFile.SaveAs(pathToSave_100 + newFileName);
                }
            }
            catch (Exception ex)
            {
                Response.Write(ex);
            }
            ssy.Footlogo = pathToSave_100_logo + newFileName;
        }

        //验证图标上传LOGO
        if (printlogo.FileName != "")
        {
            //原图大小不得超过512KB
            if (printlogo.PostedFile.ContentLength > (512 * 1000))
            {
                SetError("请上传 512KB 以内的图片!");
                return;
            }
            fileName = printlogo.FileName;
            newFileName = "";
            if (printlogo.FileName != "") //文件名不为空
            {
                int iFindPoint = fileName.LastIndexOf(".");
                fileEextension = fileName.Substring(iFindPoint);
                if (fileEextension.ToLower() == ".jpg" || fileEextension.ToLower() == ".png" || fileEextension.ToLower() == ".gif" || fileEextension.ToLower() == ".jpeg" || fileEextension.ToLower() == ".bmp")
                {
                    //重新生成图片名称
                    newFileName = DateTime.Now.Ticks.ToString() + rd.Next() + fileEextension;
                }
                else
                {
                    SetError("图片格式不正确！");
                    Response.Redirect("~/webpage/shezhi_jiben.aspx");
                    Response.End();
                    return;
                }
            }
            try
            {
                if (fileName != "")
                {
                    pathToSave_100 = Server.MapPath(pathToSave_100_logo);
                    if (!Directory.Exists(pathToSave_100))
                    {
                        Directory.CreateDirectory(pathToSave_100);
                    }
                    printlogo.PostedFile.SaveAs(pathToSave_100 + newFileName);
                }
            }
            catch (Exception ex)
            {
                Response.Write(ex);
            }
            ssy.Printlogo = pathToSave_100_logo + newFileName;
        }

        //验证图标上传LOGO
        if (emaillogo.FileName != "")
        {
            //原图大小不得超过512KB
            if (emaillogo.PostedFile.ContentLength > (512 * 1000))
            {
                SetError("请上传 512KB 以内的图片!");
                return;
            }
            fileName = emaillogo.FileName;
            newFileName = "";
            if (emaillogo.FileName != "") //文件名不为空
            {
                int iFindPoint = fileName.LastIndexOf(".");
                fileEextension = fileName.Substring(iFindPoint);
                if (fileEextension.ToLower() == ".jpg" || fileEextension.ToLower() == ".png" || fileEextension.ToLower() == ".gif" || fileEextension.ToLower() == ".jpeg" || fileEextension.ToLower() == ".bmp")
                {
                    //重新生成图片名称
                    newFileName = DateTime.Now.Ticks.ToString() + rd.Next() + fileEextension;
                }
                else
                {
                    SetError("图片格式不正确！");
                    Response.Redirect("~/webpage/shezhi_jiben.aspx");
                    Response.End();
                    return;
                }
            }
            try
            {
                if (fileName != "")
                {
                    pathToSave_100 = Server.MapPath(pathToSave_100_logo);
                    if (!Directory.Exists(pathToSave_100))
                    {
                        Directory.CreateDirectory(pathToSave_100);
                    }
                    emaillogo.PostedFile.SaveAs(pathToSave_100 + newFileName);
                }
            }
            catch (Exception ex)
            {
                Response.Write(ex);
            }
            ssy.Emaillogo = pathToSave_100_logo + newFileName;
        }



        ssy.Jobtime = jobtime.Value;
        // Int32.Parse throws on empty or non-numeric text, which stops the save before
        // systems.Update.
        ssy.conduser = Int32.Parse(conduser.Value);
        ssy.partnerdown = new int?(Int32.Parse(partnerdown.Value));
        ssy.kefuqq = kefuqq.Value;
        ssy.Kefumsn = kefumsn.Value;
        ssy.Icp = icp.Value;
        ssy.Statcode = statcode.Value;
        ssy.Sinablog = sinajiwai.Value;
        ssy.Qqblog = tencentjiwai.Value;
        systems.Update(ssy);



        SetSuccess("设置成功");
        // The redirect makes the browser reload with GET, so refreshing does not post the form
        // again. Response.End stops the rest of the page from running.
        Response.Redirect("~/webpage/shezhi_jiben.aspx");
        Response.End();
    }
}
