/*
 * Handles a page that creates a new team record and stores it through Maticsoft.BLL.Team. On the
 * first GET, OnLoad fills the freight-template, type, city, group and partner lists and sets
 * default dates. On any POST with a non-empty admin cookie, addContent runs, and the request then
 * always ends in a redirect, so the form is never rendered back. addContent reads the form fields
 * into a Maticsoft.Model.Team and saves up to three uploaded images, watermarked with the _system
 * settings that OnLoad loads first. It then derives State from paid orders and takes Bulletin from
 * addcolor, which reads the request directly. A POST without the cookie is sent to the login page
 * instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Model;
using Maticsoft.BLL;
using System.IO;
using Utils;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Specialized;


using Maticsoft.Web;
public partial class WebPage_Project_XinjianXiangmu : tuanWeb.TeamBBasePage
{
    public NameValueCollection nvc = new NameValueCollection();
    /// <summary>
    /// Source of _system: OnLoad calls GetSystem on it on every request, before addContent can run.
    /// </summary>
    public Maticsoft.Web.SystemConfig sysmodel = new Maticsoft.Web.SystemConfig();
    private Maticsoft.BLL.Team teams = new Maticsoft.BLL.Team();
    private string youDate = "";
    /// <summary>
    /// Stays null until OnLoad fills it; addContent passes it to ImageHelper.DrawImgWord, so it
    /// must be loaded first.
    /// </summary>
    private NameValueCollection _system = null;
    /// <summary>
    /// Scratch item reused by selectContent for each entry it adds to projectType.
    /// </summary>
    private ListItem teamType = null;
    /// <summary>
    /// Builds the bulletin text from the posted totalNumber and the StuName{i}/Stuvalue{i} pairs,
    /// copied in raw with no quoting. For example, totalNumber=2 with StuName0=a, Stuvalue0=1,
    /// StuName1=b, Stuvalue1=2 gives "{a:[1],b:[2],}", keeping the trailing comma. A missing or
    /// empty totalNumber returns "". An index lacking either field is skipped. A non-numeric
    /// totalNumber throws before "{" is appended, so the method sets an error and returns "".
    /// </summary>
    public string addcolor()
    {
        string bulletin = "";
        try
        {
            if (Request["totalNumber"] != null && Request["totalNumber"] != "")
            {
                int totalRow = Convert.ToInt32(Request["totalNumber"]);
                bulletin += "{";
                for (int i = 0; i < Convert.ToInt32(Request["totalNumber"]); i++)
                {
                    if (Request["StuName" + i] != null && Request["Stuvalue" + i] != null)
                    {
                        bulletin += Request["StuName" + i] + ":";
                        bulletin += "[";
                        bulletin += Request["Stuvalue" + i];
                        bulletin += "]";
                        bulletin += ",";
                    }
                }
                bulletin += "}";
            }
        }
        catch (Exception)
        {

            this.SetError("友情提示：项目格式不正确");
        }
        return bulletin;

    }
    /// <summary>
    /// Builds the Team model from the form and adds it. Any parse failure that lacks its own
    /// handler falls to the final catch, which reports "参数不合法！" and adds nothing. The specific
    /// checks for size, image type, reach time, credit, fare, free count and template each return
    /// early, also without adding.
    /// </summary>
    private void addContent()
    {
        try
        {

            string upFileName;
            string FilePulishName;
            int len;
            string extName;
            string path;
            string server;
            string watterMarkContent;
            string paragraphCharater;


            Maticsoft.Web.upLoad.Upload up = new Maticsoft.Web.upLoad.Upload();
            string dirpath = "";
            Maticsoft.Model.Team t = new Maticsoft.Model.Team();
            // OnLoad only checks that the cookie is non-empty; a non-numeric value throws here and
            // ends in the generic error.
            t.User_id = Convert.ToInt32(GetCookie(admin).ToString());
            if (projectType.SelectedItem.Value != "")
            {
                t.Team_type = projectType.SelectedItem.Value;
            }
            // A value of -1 is the placeholder and leaves City_id unset. The "全部城市" item has value
            // 0, so choosing it stores City_id 0.
            if (int.Parse(city.SelectedItem.Value) > -1)
            {
                t.City_id = int.Parse(city.SelectedItem.Value);
            }
            if (int.Parse(groupType.SelectedItem.Value) > -1)
            {
                t.Group_id = int.Parse(groupType.SelectedItem.Value);
            }

            t.Conduser = Conduse.SelectedItem.Value;
            t.Buyonce = Buyonce.SelectedItem.Value;
            t.Title = title.Value;
            t.Market_price = Convert.ToDecimal(market_price.Value);
            t.Team_price = Convert.ToDecimal(teamPrice.Value);
            t.Min_number = int.Parse(minnumber.Value);
            t.Max_number = int.Parse(maxnumber.Value);
            t.Per_number = int.Parse(pernumber.Value);
            // MinValue is the fallback, so an unparsable begin or end date skips the expire-time
            // block below.
            DateTime date1 = Helper.GetDateTime(begintime.Value, DateTime.MinValue);
            DateTime date2 = Helper.GetDateTime(endtime.Value, DateTime.MinValue);
            if (rech_time.Value != "")
            {
                try
                {
                    t.Reach_time = System.DateTime.Parse(rech_time.Value);
                }
                catch (Exception ex)
                {
                    SetError("您输入的成团日期格式不正确,请重新输入");
                    return;
                }
            }
            else
            {
                t.Reach_time = null;
            }
            // Expire_time is set only when both dates parse. It falls back to the end date when
            // expiretime is empty, e.g. begin 2024-05-01 and end 2024-05-02 with no expiry gives
            // Expire_time 2024-05-02.
            if (date1 != DateTime.MinValue && date2 != DateTime.MinValue)
            {
                TimeSpan span = date2 - date1;
                if (expiretime.Value != "")
                {
                    t.Expire_time = Convert.ToDateTime(expiretime.Value.ToString());
                }
                else
                {
                    t.Expire_time = Convert.ToDateTime(endtime.Value.ToString());
                }
            }

            t.System = "N";
            // Converts the raw text again; a value Helper rejected throws here and ends in the
            // generic error.
            t.Begin_time = Convert.ToDateTime(begintime.Value.ToString());
            t.End_time = Convert.ToDateTime(endtime.Value.ToString());

            t.Summary = createsummary.Value;
            t.Notice = creatnotice.Value;
            t.Sort_order = int.Parse(createsort_order.Value);
            if (int.Parse(shanghu.SelectedItem.Value) > -1)
            {
                t.Partner_id = int.Parse(shanghu.SelectedItem.Value);
            }
            t.Card = int.Parse(createcard.Value);
            t.Bonus = int.Parse(createbonus.Value);
            t.Product = createproduct.Value;
            if (Image.FileName != null || Image1.FileName != null || Image2.FileName != null)
            {
                // The one directory returned here is shared by all three image uploads.
                dirpath = up.setUpload();
            }
            if (Image.FileName != null && Image.FileName != "")
            {
                // A file over 512000 bytes stops the whole save with an error, even if other
                // images were fine.
                if (Image.PostedFile.ContentLength > 512000)
                {
                    this.SetError("请上传 512KB 以内的个人肖像图片!");
                    return;
                }
                // 取得上传的文件名
                upFileName = Image.FileName;
                FilePulishName = "";
                if (Image.FileName != "")
                {
                    // The extension is everything from the last dot. A name with no dot gives -1,
                    // and Substring(-1) throws into the generic error.
                    len = upFileName.LastIndexOf(".");
                    extName = upFileName.Substring(len);
                    // 是否是合法的文件            
                    if (extName.ToLower() == ".jpg" || extName.ToLower() == ".png" || extName.ToLower() == ".gif" || extName.ToLower() == ".jpeg" || extName.ToLower() == ".bmp")
                    {
                        // Uses the current tick count as the name; Image1 and Image2 append "1"
                        // and "2" after the ticks so names from one request differ even with equal
                        // ticks.
                        FilePulishName = DateTime.Now.Ticks.ToString() + extName;
                    }
                    else
                    {
                        this.SetError("图片格式不正确！");
                        // Response.Redirect ends the request by throwing ThreadAbortException, so
                        // the return below is not reached; the dedicated catch at the end receives
                        // it.
                        Response.Redirect("Project_XinjianXiangmu.aspx");
                        return;
                    }
                }

                // 如果没有选择文件
                try
                {
                    if (upFileName != "")
                    {
                        path = Server.MapPath(dirpath);

                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }

                       Image.PostedFile.SaveAs(path + FilePulishName);

                       watterMarkContent = "";
                       paragraphCharater = "";
                       // Watermarks the saved file using the virtual path and the loaded _system
                       // settings; both ref strings start empty.
                       ImageHelper.DrawImgWord(dirpath + "\\" + FilePulishName, ref watterMarkContent, ref paragraphCharater, _system);
                    }

                }
                catch (Exception ex)
                {
                    // Save or watermark failures are written into the response and do not stop the
                    // save; the image path is still recorded.
                    Response.Write(ex);
                }
                // Stores the web path without "~": a dirpath of ~/x/ gives /x/ followed by the
                // generated name.
                t.Image = dirpath.Replace("~", "") + FilePulishName;
            }
            else
            {
                // With no new upload, the value posted in the imget field is kept.
                t.Image = Request["imget"];
            }


            if (Image1.FileName != null && Image1.FileName != "")
            {
                if (Image1.PostedFile.ContentLength > 512000)
                {
                    this.SetError("请上传 512KB 以内的个人肖像图片!");
                    return;
                }
                // 取得上传的文件名
                upFileName = Image1.FileName;
                FilePulishName = "";
                if (Image1.FileName != "")
                {
                    len = upFileName.LastIndexOf(".");
                    extName = upFileName.Substring(len);
                    // 是否是合法的文件            
                    if (extName.ToLower() == ".jpg" || extName.ToLower() == ".png" || extName.ToLower() == ".gif" || extName.ToLower() == ".jpeg" || extName.ToLower() == ".bmp")
                    {
                        FilePulishName = DateTime.Now.Ticks.ToString() + 1 + extName;
                    }
                    else
                    {
                        this.SetError("图片格式不正确！");
                        Response.Redirect("Project_XinjianXiangmu.aspx");
                        return;
                    }
                }

                // 如果没有选择文件
                try
                {
                    if (upFileName != "")
                    {
                        path = Server.MapPath(dirpath);

                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }

                        Image1.PostedFile.SaveAs(path + FilePulishName);

                        watterMarkContent = "";
                        paragraphCharater = "";
                        ImageHelper.DrawImgWord(dirpath + "\\" + FilePulishName, ref watterMarkContent, ref paragraphCharater, _system);
                    }

                }
                catch (Exception ex)
                {
                    Response.Write(ex);
                }
                t.Image1 = dirpath.Replace("~", "") + FilePulishName;
            }
            else
            {
                t.Image1 = Request["imget1"];
            }
            if (Image2.FileName != null && Image2.FileName != "")
            {
                if (Image2.PostedFile.ContentLength > 512000)
                {
                    this.SetError("请上传 512KB 以内的个人肖像图片!");
                    return;
                }
                // 取得上传的文件名
                upFileName = Image2.FileName;
                FilePulishName = "";
                if (Image2.FileName != "")
                {
                    len = upFileName.LastIndexOf(".");
                    extName = upFileName.Substring(len);
                    // 是否是合法的文件            
                    if (extName.ToLower() == ".jpg" || extName.ToLower() == ".png" || extName.ToLower() == ".gif" || extName.ToLower() == ".jpeg" || extName.ToLower() == ".bmp")
                    {
                        FilePulishName = DateTime.Now.Ticks.ToString() + 2 + extName;
                    }
                    else
                    {
                        this.SetError("图片格式不正确！");
                        Response.Redirect("Project_XinjianXiangmu.aspx");
                        return;
                    }
                }

                // 如果没有选择文件
                try
                {
                    if (upFileName != "")
                    {
                        path = Server.MapPath(dirpath);

                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }

                        Image2.PostedFile.SaveAs(path + FilePulishName);

                        watterMarkContent = "";
                        paragraphCharater = "";
                        ImageHelper.DrawImgWord(dirpath + "\\" + FilePulishName, ref watterMarkContent, ref paragraphCharater, _system);
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex);
                }
                t.Image2 = dirpath.Replace("~", "") + FilePulishName;
            }
            else
            {
                t.Image2 = Request["imget2"];
            }
            t.Flv = createflv.Value;
            t.Detail = createdetail.Value;
            t.Userreview = createuserreview.Value;
            t.Systemreview = creatsystemreview.Value;
            // The radio field must be posted; if it is absent, ToString throws and the generic
            // error is reported.
            t.Delivery = Request.Form["radio"].ToString();
            // An empty start time falls back to the begin date.
            if (createStarttime.Value != null && createStarttime.Value != "")
            {
                t.Start_time = Convert.ToDateTime(createStarttime.Value);
            }
            else
            {
                t.Start_time = Convert.ToDateTime(begintime.Value);
            }
            // Coupon delivery records only the credit. Other deliveries set Credit to 0 and fill
            // the freight fields instead.
            if (Request.Form["radio"].ToString() == "coupon")
            {
                try
                {
                    t.Credit = Convert.ToInt32(createcredit.Value);
                }
                catch (Exception ex)
                {
                    SetError("您输入的消费返利格式不正确,请重新输入");
                    return;
                }
            }
            else
            {
                t.Credit = 0;
                // A freighttype of 0, or a missing or invalid one, which GetInt maps to 0, means a
                // fixed fare plus a free-shipping count. Any other value uses the selected freight
                // template and farefree2.
                if (Helper.GetInt(Request["freighttype"], 0) == 0)
                {
                    try
                    {
                        t.Fare = Convert.ToInt32(createfare.Value);
                    }
                    catch (Exception ex)
                    {
                        SetError("您输入的快递费用格式不正确,请重新输入");
                        return;
                    }
                    try
                    {
                        t.Farefree = int.Parse(createfarefree.Value);

                    }
                    catch (Exception ex)
                    {
                        SetError("您输入的免单数量格式不正确,请重新输入");
                        return;
                    }
                }
                else
                {
                    if (faretemplate_drop.SelectedIndex == -1)
                    {
                        this.SetError("您没有选择快递模板");
                        return;
                    }
                    t.FreightType = Helper.GetInt(faretemplate_drop.SelectedValue, 0);
                    t.Farefree = Helper.GetInt(farefree2.Value, 0);
                }

                t.Express = createexpress.Value;
            }

            t.Mobile = createmobile.Value;
            t.Address = createaddress.Value;
            Maticsoft.BLL.Order od = new Maticsoft.BLL.Order();
            // Id is not assigned anywhere above, so the filter uses whatever Id the new model
            // starts with.
            int num = od.GetModelList("State='pay' and Team_id=" + t.Id).Count;
            // With Conduser "Y" the count is paid orders; otherwise it is the sum of their
            // quantities. After the end date, the result is success only when the count is
            // strictly above Min_number: with Min_number 10, 11 gives success and 10 gives
            // failure. Before the end date, a count above Max_number gives soldout, otherwise
            // none.
            if (t.Conduser == "Y")
            {
                if (DateTime.Now > Convert.ToDateTime(endtime.Value))
                {
                    if (num > t.Min_number && t.State != "soldout")
                    {
                        t.State = "success";
                    }
                    else
                    {
                        t.State = "failure";
                    }
                }
                else
                {
                    if (num > t.Max_number)
                    {
                        t.State = "soldout";
                    }
                    else
                    {
                        t.State = "none";
                    }
                }
            }
            else
            {
                int quantitynum = 0;
                foreach (Maticsoft.Model.Order o in od.GetModelList("State='pay' and Team_id=" + t.Id))
                {
                    quantitynum += o.Quantity;
                }
                if (DateTime.Now > Convert.ToDateTime(endtime.Value))
                {
                    if (quantitynum > t.Min_number && t.State != "soldout")
                    {
                        t.State = "success";
                    }
                    else
                    {
                        t.State = "failure";
                    }
                }
                else
                {
                    if (quantitynum > t.Max_number)
                    {
                        t.State = "soldout";
                    }
                    else
                    {
                        t.State = "none";
                    }
                }
            }
            // The update, interval and time-state counters all start at 0 on a new record.
            t.Update_value = 0;
            t.Time_interval = 0;
            t.Time_state = 0;
            // If addcolor fails, it has already set an error, yet the record is still added with
            // an empty bulletin.
            t.Bulletin = addcolor().ToString();
            // A success message is set only when Add returns a positive value; otherwise no
            // message is set.
            if (teams.Add(t) > 0)
            {
                this.SetSuccess("添加成功");
            }


        }

        catch (System.Threading.ThreadAbortException)
        {
            // Response.Redirect 结束请求：保留已设的提示
        }
        catch (Exception e)
        {
            this.SetError("参数不合法！");
            return;
        }
    }

    /// <summary>
    /// Fills the freight-template list from the faretemplate table in id order, with the name as
    /// text and the id as value. It runs only on the first load.
    /// </summary>
    protected void initdorp()
    {
        using (Utils.tuanDataBase tdb = new tuanDataBase(false))
        {
            DataTable dt = tdb.SqlExecDatatable("select id,name from faretemplate order by id asc");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                faretemplate_drop.Items.Add(new ListItem(dr["name"].ToString(), dr["id"].ToString()));
            }
        }
    }

    /// <summary>
    /// Order matters: _system is loaded before the POST branch, so addContent's watermark calls see
    /// the settings.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.HeaderControl1.Select = "program";

        this._system = sysmodel.GetSystem();

        if (!IsPostBack)
        {
            this.initdorp();
            this.selectContent();
        }
        // Every POST is treated as a submit of the form, whichever control sent it. The redirect
        // with endResponse true follows addContent whether or not the add succeeded.
        if (Request.HttpMethod == "POST")
        {
            if (GetCookie(admin) != string.Empty)
            {
                addContent();
                Response.Redirect("Project_DangqianXiangmu.aspx", true);
            }
            else
            {
                // Without the admin cookie nothing is saved and the user is sent to the login
                // page.
                this.SetError("您没有登录，请登录");
                Response.Redirect("~/account/Login.aspx", true);
            }
        }

    }

    /// <summary>
    /// Sets the form defaults on first load. The Conduse choice is switched to its second item when
    /// ASSystem.conduser is 0.
    /// </summary>
    private void selectContent()
    {

        createbonus.Value = GetMoney(ASSystem.Invitecredit);
        if (ASSystem.conduser == 0)
        {
            Conduse.SelectedIndex = 1;   
        }

        // Dates are relative to now: begin is tomorrow, end is the day after, and expiry is three
        // months ahead.
        begintime.Value = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
        endtime.Value = DateTime.Now.AddDays(2).ToString("yyyy-MM-dd");
        expiretime.Value = DateTime.Now.AddMonths(3).ToString("yyyy-MM-dd");
        // Three fixed project types are offered, normal, seconds and goods, with normal
        // preselected.
        teamType = new ListItem();
        teamType.Text = "团购项目"; teamType.Value = "normal";
        teamType.Selected = true;
        projectType.Items.Add(teamType);

        teamType = new ListItem();
        teamType.Text = "秒杀项目"; teamType.Value = "seconds";
        projectType.Items.Add(teamType);

        teamType = new ListItem();
        teamType.Text = "热销商品"; teamType.Value = "goods";
        projectType.Items.Add(teamType);

        projectType.DataBind();
        Maticsoft.BLL.Category cg = new Maticsoft.BLL.Category();
        ListItem li = new ListItem();
        li.Text = "全部城市";
        li.Value = "0";
        li.Selected = true;
        city.Items.Add(li);
        List<Maticsoft.Model.Category> cglist = cg.GetModelList("Zone='City'");
        foreach (Maticsoft.Model.Category c in cglist)
        {
            ListItem xli = new ListItem();
            xli.Text = c.Name; xli.Value = c.Id.ToString();
            city.Items.Add(xli);
        }
        city.DataBind();

        // The -1 placeholders here and for partners match the > -1 checks in addContent, which
        // leave the group or partner unset.
        ListItem l1 = new ListItem();
        l1.Text = "====请选择分类=====";
        l1.Value = "-1";
        l1.Selected = true;
        groupType.Items.Add(l1);
        cglist = cg.GetModelList("Zone='group'");
        foreach (Maticsoft.Model.Category c in cglist)
        {
            ListItem xli = new ListItem();
            xli.Text = c.Name; xli.Value = c.Id.ToString();
            groupType.Items.Add(xli);
        }
        groupType.DataBind();
        Maticsoft.BLL.Partner p = new Maticsoft.BLL.Partner();


        ListItem pa = new ListItem();
        pa.Text = "===========请选择商户============";
        pa.Value = "-1";
        pa.Selected = true;
        shanghu.Items.Add(pa);
        // An empty filter loads every partner, each listed by user name with its id as the value.
        List<Maticsoft.Model.Partner> pc = p.GetModelList("");


        foreach (Maticsoft.Model.Partner part in pc)
        {
            ListItem pl = new ListItem();
            pl.Text = part.Username;
            pl.Value = part.Id.ToString();
            shanghu.Items.Add(pl);
        }
        shanghu.DataBind();
    }
}
