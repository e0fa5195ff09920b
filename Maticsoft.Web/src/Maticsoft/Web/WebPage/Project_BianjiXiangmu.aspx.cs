/*
 * Edits one existing deal record in a Web Forms admin page. A first GET with an id query value
 * loads the record through Maticsoft.BLL.Team and fills the form controls, dropdowns and page
 * strings. A GET with del and image clears one image slot and redirects back. A POST from a user
 * whose admin cookie is non-empty runs updateContent, which reloads the record by the id in
 * HiddenField1, copies the form onto it, stores any uploads, recomputes Now_number and State,
 * saves and redirects to the edit URL. The attribute list (Bulletin) travels as a brace string
 * that getContent expands into numbered StuNamea/Stuvaluea inputs and addcolor packs back into a
 * string.
 */
namespace Maticsoft.Web.WebPage
{
    #region 引用命名空间
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using tuanWeb;
    using System.Collections.Specialized;
    using System.Net.Mail;
    using Maticsoft.Model;
    using System = global::System;                        //Maticsoft.Model.System 与 System 命名空间同名
    using Maticsoft.BLL;
    using System.Drawing;
    using Utils;
    using Maticsoft.Web.upLoad;                                //图象处理命名空间		
    using Maticsoft.DBUtility;
    using System.Web.UI.WebControls.Expressions;
    using Maticsoft.Web.WebPage.UserControls;             //使用相应的命名空间 
    #endregion

    /// <summary>
    /// 页面名称：Project_BianjiXiangmu
    /// 页面说明：项目信息编辑处理
    /// </summary>
    public class Project_BianjiXiangmu : TeamBBasePage
    {
        /// <summary>
        /// Source of the system settings; OnLoad calls GetSystem on it on every request to fill
        /// _system before any load or save work runs.
        /// </summary>
        public SystemConfig sysmodel = new SystemConfig();
        /// <summary>
        /// Copied from the record in getContent for the page to show; on save the record's value
        /// comes from the team_create_autolimit form field instead, and is kept when that field is
        /// empty.
        /// </summary>
        protected int Autolimit = 0;
        /// <summary>
        /// 业务管理实例
        /// </summary>
        private Maticsoft.BLL.Team teams = new Maticsoft.BLL.Team();
        /// <summary>
        /// HTML table rows, one per stored attribute pair, appended by getContent; addcolor
        /// declares its own local of the same name and never touches this field.
        /// </summary>
        public string bulletin = "";
        /// <summary>
        /// Loaded from the record for display only; on save the record's pair changes only when
        /// both team_create_now_update and team_create_now_time are posted non-empty.
        /// </summary>
        protected int time_state = 0;   /*追加时限销售条件之 时间*/
        protected int update_value = 0; /*追加时限销售条件之 数量*/
        /// <summary>
        /// Packs posted pairs into the Bulletin string: indexes 0..count-1 of StuNamea/Stuvaluea
        /// (rows rendered from the stored value) and then 0..totalNumber-1 of StuName/Stuvalue
        /// (rows added in the browser, their count posted as totalNumber). An index with a missing
        /// name or value is skipped, so gaps from deleted rows do no harm. Example: count 1 with
        /// color/red plus totalNumber 1 with size/L gives "{color:[red],size:[L],}". With
        /// totalNumber missing or empty the result is "", which clears the stored list.
        /// </summary>
        public string addcolor(int count)
        {
            string bulletin = "";
            if (Request["totalNumber"] != null && Request["totalNumber"] != "")
            {
                int totalNumber = Convert.ToInt32(Request["totalNumber"]);
                bulletin += "{";
                for (int i = 0; i < count; i++)
                {
                    if (Request["StuNamea" + i] != null && Request["Stuvaluea" + i] != null)
                    {
                        bulletin += Request["StuNamea" + i] + ":[" + Request["Stuvaluea" + i] + "],";
                    }
                }
                for (int i = 0; i < totalNumber; i++)
                {
                    if (Request["StuName" + i] != null && Request["Stuvalue" + i] != null)
                    {
                        bulletin += Request["StuName" + i] + ":[" + Request["Stuvalue" + i] + "],";
                    }
                }
                bulletin += "}";
            }
            return bulletin;
        }
        /// <summary>
        /// Loads the record named by the id query value into the form: title, attribute rows, the
        /// dropdowns, text fields, dates, image labels and delivery state. Convert.ToInt32 throws
        /// on a non-numeric id. When no record exists the early return below runs before any
        /// dropdown receives items.
        /// </summary>
        private void getContent()
        {
            Maticsoft.Model.Team model = teams.GetModel(Convert.ToInt32(Request.QueryString["id"].ToString()));
            if (model != null)
            {
                Literal1.Text = model.Title;

                // Manualupdate 1 marks Now_number as typed in by hand; headYes then holds a
                // checked="checked" attribute string, and headSum carries Now_number in both
                // cases.
                if (model.Manualupdate == 1)
                {
                    this.headYes = "checked=\"checked\"";
                    this.headSum = model.Now_number;
                }
                else { this.headYes = ""; this.headSum = model.Now_number; }
            }


            if (model == null)
            {
                return;
            }
            update_value = model.Update_value;
            time_state = model.Time_state;

            // Reach_time can hold null (updateContent assigns null for an empty box), and a
            // nullable without a value prints as an empty string here.
            rech_time.Value = model.Reach_time.ToString();

            /*项目池*/
            string bulletins = model.Bulletin.Replace("{", "").Replace("}", "");
            // Trace: "{color:[red],size:[L],}" loses its braces, becomes "color:[red],size:[L],"
            // and splits into three items; the trailing empty item fails the s != "" test. Input
            // names carry the item index j, which is the same index addcolor reads back.
            string[] bulletinItems = bulletins.Split(',');
            for (int j = 0; j < bulletinItems.Length; j++)
            {
                string s = bulletinItems[j];
                // A row is built only for an item with a non-empty name and non-empty value; the
                // brackets are stripped from the value before it is shown.
                if (s != "" && s.Split(':')[0] != "" && s.Split(':')[1] != "")
                {
                    // Name and value are attribute-encoded because they are placed inside
                    // value="..." attributes; the delete button passes its own element to
                    // deleteitem.
                    bulletin += "<tr>";
                    bulletin += "<td>";
                    //项目池
                    bulletin += "属性：<input type=\"text\" name=\"StuNamea" + j
                        + "\" value=\"" + HttpUtility.HtmlAttributeEncode(s.Split(':')[0]) + "\">数值：<input type=\"text\" name=\"Stuvaluea" + j + "\" value=\""
                        + HttpUtility.HtmlAttributeEncode(s.Split(':')[1].Replace("[", "").Replace("]", ""))
                        + "\"><input type=\"button\" value=\"删除\" onclick='deleteitem(this," + '"' + "tb" + '"' + ");'>";
                    //项目池
                    bulletin += "</td>";
                    bulletin += "</tr>";
                }
            }
            // Each of the three deal types gets a fresh ListItem, and the one whose value equals
            // Team_type starts selected; updateContent writes the chosen value back only when it
            // is non-empty.
            teamType = new ListItem();
            teamType.Text = "团购项目";
            teamType.Value = "normal";
            if (model.Team_type == "normal")
            {
                teamType.Selected = true;
            }
            projectType.Items.Add(teamType);

            teamType = new ListItem();
            teamType.Text = "秒杀项目";
            teamType.Value = "seconds";
            if (model.Team_type == "seconds")
            {
                teamType.Selected = true;
            }
            projectType.Items.Add(teamType);

            teamType = new ListItem();
            teamType.Text = "热销商品";
            teamType.Value = "goods";
            if (model.Team_type == "goods")
            {
                teamType.Selected = true;
            }
            projectType.Items.Add(teamType);

            projectType.DataBind();

            Maticsoft.BLL.Category category = new Maticsoft.BLL.Category();

            // The all-cities entry has value 0, which passes the > -1 test in updateContent, so
            // choosing it saves City_id 0.
            ListItem cityTitem = new ListItem();
            cityTitem.Text = "全部城市";
            cityTitem.Value = "0";
            this.city.Items.Add(cityTitem);

            // Cities are categories with Zone 'city'; the group list below uses Zone 'group' from
            // the same Category business object.
            foreach (Maticsoft.Model.Category cityTmp in category.GetModelList("Zone='city'"))
            {

                Maticsoft.Model.Category cityModel = cityTmp;
                teamType = new ListItem();
                teamType.Text = cityModel.Name;
                teamType.Value = cityModel.Id.ToString();
                if (cityModel != null)
                {
                    if (model != null)
                    {
                        /*全部城市 市*/
                        if (cityModel.Id == model.City_id)
                        {
                            cityTitem.Selected = true;
                        }
                    }
                }
                this.city.Items.Add(teamType);
            }
            this.city.DataBind();

            // The -1 placeholder fails updateContent's > -1 test, so leaving it selected keeps the
            // stored Group_id.
            ListItem cateTitem = new ListItem();
            cateTitem.Text = "====请选择分类=====";
            cateTitem.Value = "-1";
            groupType.Items.Add(cateTitem);

            foreach (Maticsoft.Model.Category cateTmp in category.GetModelList("Zone='group'"))
            {
                Maticsoft.Model.Category cateModel = cateTmp;
                teamType = new ListItem();
                teamType.Text = cateModel.Name;
                teamType.Value = cateModel.Id.ToString();

                // model is non-null here because of the early return above.
                if (cateModel.Id == model.Group_id)
                {
                    teamType.Selected = true;
                }

                groupType.Items.Add(teamType);
            }
            groupType.DataBind();

            Maticsoft.BLL.Partner partnerBll = new Maticsoft.BLL.Partner();
            // As with the category list, the -1 placeholder leaves Partner_id unchanged on save;
            // every partner is listed by Username and matched by Id.
            ListItem partTitem = new ListItem();
            partTitem.Text = "===========请选择商户============";
            partTitem.Value = "-1";
            shanghu.Items.Add(partTitem);

            foreach (Maticsoft.Model.Partner partTmp in partnerBll.GetModelList(""))
            {
                teamType = new ListItem();
                teamType.Text = partTmp.Username;
                teamType.Value = partTmp.Id.ToString();
                if (model != null)
                {
                    if (partTmp.Id == model.Partner_id)
                    {
                        teamType.Selected = true;
                    }
                }
                shanghu.Items.Add(teamType);
            }

            //团购方式开始
            ListItem teamManageTypeTitem = new ListItem();
            teamManageTypeTitem.Text = "以购买成功人数成团";
            teamManageTypeTitem.Value = "Y";

            ListItem teamManageTypeTitem1 = new ListItem();
            teamManageTypeTitem1.Text = "以产品购买数量成团";
            teamManageTypeTitem1.Value = "N";

            // Conduser "Y" makes updateContent count paid orders toward the thresholds; any other
            // value makes it sum their quantities.
            if (model.Conduser == "Y")
                teamManageTypeTitem.Selected = true;
            else
                teamManageTypeTitem1.Selected = true;

            Conduse.Items.Add(teamManageTypeTitem);
            Conduse.Items.Add(teamManageTypeTitem1);
            Conduse.DataBind();
            //团购方式结束



            //可购买方式开始
            ListItem buyOnceTitem = new ListItem();
            buyOnceTitem.Text = "仅购买一次";
            buyOnceTitem.Value = "Y";

            ListItem buyOnceTitem1 = new ListItem();
            buyOnceTitem1.Text = "可购买多次";
            buyOnceTitem1.Value = "N";

            // Buyonce is a plain Y/N choice; anything other than "Y" selects the N item.
            if (model.Buyonce == "Y")
                buyOnceTitem.Selected = true;
            else
                buyOnceTitem1.Selected = true;

            Buyonce.Items.Add(buyOnceTitem);
            Buyonce.Items.Add(buyOnceTitem1);
            Buyonce.DataBind();
            //可购买方式结束
            shanghu.DataBind();

            // updateContent reads the record id from this field, not from the query string, so it
            // must be set on the first load.
            HiddenField1.Value = Request.QueryString["id"].ToString();
            if (model != null)
            {
                title.Value = model.Title;
                market_price.Value = model.Market_price.ToString();
                teamPrice.Value = model.Team_price.ToString();
                minnumber.Value = model.Min_number.ToString();
                maxnumber.Value = model.Max_number.ToString();
                pernumber.Value = model.Per_number.ToString();

                // Deals of type "seconds" edit begin and end with the time of day, so the value
                // format and the css class (datetime or date) switch together; other types show
                // the date alone.
                if (model.Team_type == "seconds")
                {
                    //秒杀
                    begintime.Value = model.Begin_time.ToString("yyyy-MM-dd HH:mm:ss");
                    beginCss = "datetime";
                    endtime.Value = model.End_time.ToString("yyyy-MM-dd HH:mm:ss");
                    endCss = "datetime";
                }
                else
                {
                    begintime.Value = model.Begin_time.ToString("yyyy-MM-dd");
                    beginCss = "date";
                    endtime.Value = model.End_time.ToString("yyyy-MM-dd");
                    endCss = "date";
                }
                // begin and end hold only the time part, each with a leading space, separate from
                // the date boxes.
                begin = model.Begin_time.ToString(" hh:mm:ss");
                end = model.End_time.ToString(" hh:mm:ss");
                // Only the date is shown; on save updateContent appends 23:59:59 to whatever date
                // is posted.
                expiretime.Value = model.Expire_time.ToString("yyyy-MM-dd");

                createsummary.Value = model.Summary.ToString();
                creatnotice.Value = model.Notice;
                createsort_order.Value = model.Sort_order.ToString();
                createcard.Value = model.Card.ToString();
                createbonus.Value = model.Bonus.ToString();
                createproduct.Value = model.Product;


                //图片
                ImageSet.InnerText = model.Image;
                // Each image label links back to this page with del and image set to 1 or 2;
                // OnLoad handles that pair by clearing the slot and redirecting. Only Image1 also
                // fills hfimg1.
                if (model.Image1 != "")
                {
                    hfimg1.Value = model.Image1;
                    lblImg1.InnerHtml = HttpUtility.HtmlEncode(model.Image1) + "<span>&nbsp;&nbsp;</span><a href='Project_BianjiXiangmu.aspx?del=" + model.Id + "&image=1'>删除</a>";
                }
                if (model.Image2 != "")
                {
                    lblImg2.InnerHtml = HttpUtility.HtmlEncode(model.Image2) + "<span>&nbsp;&nbsp;</span><a href=' Project_BianjiXiangmu.aspx?del=" + model.Id + "&image=2'>删除</a>";

                }
                else
                {
                    lblImg2.InnerHtml = "";
                }


                createflv.Value = model.Flv;
                createdetail.Value = model.Detail;
                createuserreview.Value = model.Userreview;
                creatsystemreview.Value = model.Systemreview;
                createcredit.Value = model.Credit.ToString();
                createmobile.Value = model.Mobile;
                createaddress.Value = model.Address;
                createfare.Value = model.Fare.ToString();
                createfarefree.Value = model.Farefree.ToString();
                createexpress.Value = model.Express;
                // These SelectedValue assignments decide the final city and group selection,
                // whatever Selected flags were set while the lists were filled.
                this.city.SelectedValue = model.City_id.ToString();
                groupType.SelectedValue = model.Group_id.ToString();
                Autolimit = model.Autolimit;
                // Start_time is nullable; the box stays empty when no value is stored, and on save
                // an empty box falls back to the begin time.
                if (model.Start_time.HasValue)
                {
                    createStarttime.Value = model.Start_time.Value.ToString("yyyy-MM-dd");
                }
                // Loads the freight template list and preselects the stored template; this is its
                // only call.
                initdorp(model.FreightType);
                farefree2.Value = model.Farefree.ToString();
                // A stored template id above 0 marks the record as using a freight template.
                if (model.FreightType > 0)
                {
                    this.isfaretemplate = true;
                }
            }

            // The four strings pair a checked attribute with a display style for each delivery
            // choice; anything other than "coupon", including a missing record, selects the kuaidi
            // pair.
            if (model != null && model.Delivery == "coupon")
            {
                youhuiquan1 = "checked=\"checked\"";
                kuaidi1 = "";
                youhuiquan = " display:block;";
                kuaidi = " display:none;";
            }
            else
            {
                kuaidi1 = "checked=\"checked\"";
                youhuiquan1 = "";
                kuaidi = " display:block;";
                youhuiquan = " display:none;";
            }
        }

        /// <summary>
        /// Fills faretemplate_drop with every row of faretemplate ordered by id, using name as text
        /// and id as value, and selects the row whose id equals templateid. With no match (for
        /// example templateid 0 when no row has id 0) the list keeps its default selection. Items
        /// are appended, so a second call would list every template twice.
        /// </summary>
        protected void initdorp(int templateid)
        {
            using (tuanDataBase db = new tuanDataBase(false))
            {
                System.Data.DataTable dtdorp = db.SqlExecDatatable("select id,name from faretemplate order by id asc");
                for (int i = 0; i < dtdorp.Rows.Count; i++)
                {
                    DataRowObject dro = new DataRowObject(dtdorp.Rows[i]);
                    faretemplate_drop.Items.Add(new System.Web.UI.WebControls.ListItem(dro["name"], dro["id"]));
                    // SelectedIndex can use i directly because each row adds exactly one item, so
                    // item positions equal row positions.
                    if (templateid == dro.ToInt("id"))
                    {
                        faretemplate_drop.SelectedIndex = i;
                    }
                }
            }
        }
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnLoad(EventArgs e)
        {
            // The base page's load logic runs first, before the header menu selection and settings
            // lookup below.
            base.OnLoad(e);
            //指定子菜单
            this.HeaderControl1.Select = "program";

            // 系统设置基本信息
            _system = sysmodel.GetSystem();


            // Lists are filled only on a first load; on postbacks their items and selections come
            // back from view state, which updateContent reads.
            if (!IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    getContent();
                }

                // UpdateImg clears the slot named by image (1 or 2), and Response.Redirect ends
                // the response, so the POST check below is not reached on this path.
                if (Request.QueryString["del"] != null && Request.QueryString["image"] != null)
                {
                    Maticsoft.Model.Team modelImg = teams.GetModel(int.Parse(Request.QueryString["del"].ToString()));
                    int image = int.Parse(Request.QueryString["image"].ToString());
                    if (modelImg != null)
                    {
                        teams.UpdateImg(modelImg.Id, image);//清空图片
                        SetSuccess("删除成功!");
                        Response.Redirect("Project_BianjiXiangmu.aspx?id=" + modelImg.Id);
                    }
                }
            }

            // Any POST saves, whether or not IsPostBack is set; an empty admin cookie sends the
            // user to the login page instead.
            if (Request.HttpMethod == "POST")
            {
                if (GetCookie(admin) != string.Empty)
                {
                    updateContent();
                }
                else
                {
                    SetError("您没有登录，请登录");
                    Response.Redirect("~/account/Login.aspx", true);
                }
            }
        }

        /// <summary>
        /// 更新项目
        /// </summary>
        private void updateContent()
        {
            // Reloads the record by HiddenField1, copies form values onto it, stores uploads,
            // recomputes Now_number and State, then calls Update and redirects so a browser
            // refresh issues a GET. An oversized image returns before Update and a bad extension
            // redirects, so neither saves anything. Parse failures inside try blocks only set an
            // error message; the save still runs with the stored value in that field.
            Maticsoft.Web.upLoad.Upload up = new Maticsoft.Web.upLoad.Upload();

            string path = "";

            Maticsoft.Model.Team model = teams.GetModel(Convert.ToInt32(HiddenField1.Value));

            //对象赋值
            model.Id = int.Parse(HiddenField1.Value);
            // User_id is taken from the admin cookie, so that cookie must hold a numeric id.
            model.User_id = Convert.ToInt32(GetCookie(admin).ToString());

            if (projectType.SelectedItem.Value != "")
            {
                model.Team_type = projectType.SelectedItem.Value;
            }


            if (int.Parse(this.city.SelectedItem.Value) > -1)
            {
                model.City_id = int.Parse(this.city.SelectedItem.Value);
            }
            //项目池
            string bulletins = model.Bulletin.Replace("{", "").Replace("}", "");
            // Counts stored pairs so addcolor reads exactly the StuNamea indexes getContent
            // rendered: "{a:[1],b:[2],}" trims to "a:[1],b:[2]" and gives 2. For an empty
            // Bulletin, Split still returns one empty item, which the guard below keeps from
            // counting.
            string[] stuArray = bulletins.TrimEnd(',').Split(',');
            int totalNumber = 0;
            if (model.Bulletin != "")
            {
                totalNumber = stuArray.Length;
            }
            model.Bulletin = addcolor(totalNumber);
            //项目池

            if (int.Parse(groupType.SelectedItem.Value) > -1)
            {
                model.Group_id = int.Parse(groupType.SelectedItem.Value);
            }

            // Conduser is replaced here, before the State computation further down, which branches
            // on this new value.
            model.Conduser = Conduse.SelectedItem.Value;
            model.Buyonce = Buyonce.SelectedItem.Value;
            model.Title = title.Value;
            model.Market_price = Convert.ToDecimal(market_price.Value);
            model.Team_price = Convert.ToDecimal(teamPrice.Value);
            model.Min_number = int.Parse(minnumber.Value);
            model.Max_number = int.Parse(maxnumber.Value);
            model.Per_number = int.Parse(pernumber.Value);
            // Helper.GetDateTime returns DateTime.MinValue as its fallback, which the check below
            // compares against.
            DateTime time201 = Helper.GetDateTime(begintime.Value, DateTime.MinValue);
            DateTime time202 = Helper.GetDateTime(endtime.Value, DateTime.MinValue);
            if (rech_time.Value != "")
            {
                try
                {
                    // On a bad date the message is set but Reach_time keeps its stored value and
                    // the save continues.
                    model.Reach_time = DateTime.Parse(rech_time.Value);
                }
                catch (Exception e1)
                {
                    SetError("您输入的成团日期格式不正确,请重新输入");
                }
            }
            else
            {
                model.Reach_time = null;
            }
            if ((time201 != DateTime.MinValue) && (time202 != DateTime.MinValue))
            {
                if (expiretime.Value != "")
                {
                    model.Expire_time = Convert.ToDateTime(expiretime.Value);
                }
                else
                {
                    model.Expire_time = Convert.ToDateTime(endtime.Value);
                }

            }
            model.System = "N";
            model.Begin_time = Convert.ToDateTime(begintime.Value);
            model.End_time = Convert.ToDateTime(endtime.Value.ToString());

            // A typed expiry date is stretched to the last second of that day; with none, expiry
            // equals the posted end time.
            if (expiretime.Value != "")
                model.Expire_time = Convert.ToDateTime(expiretime.Value + " 23:59:59");
            else
                model.Expire_time = model.End_time;

            model.Summary = createsummary.Value;
            model.Notice = creatnotice.Value;
            model.Sort_order = int.Parse(createsort_order.Value);

            // A partner id of -1 is the placeholder, so Partner_id changes only when a real
            // partner is chosen.
            if (int.Parse(shanghu.SelectedItem.Value) > -1)
            {
                model.Partner_id = int.Parse(shanghu.SelectedItem.Value);
            }

            model.Card = int.Parse(createcard.Value);
            model.Bonus = int.Parse(createbonus.Value);
            model.Product = createproduct.Value;

            // path, the upload folder returned by setUpload, is needed by each of the three image
            // branches; it is mapped to a disk folder for SaveAs and stored on the record with any
            // ~ removed.
            if (Image.FileName != null || Image1.FileName != null || Image2.FileName != null)
            {//上传图片
                path = up.setUpload();
            }

            if (Image.FileName != null && Image.FileName.ToString() != "")
            {
                string savePath = "";
                // 512 * 1000 is 512000 bytes; a larger file returns before Update, so none of the
                // form changes are saved.
                if (Image.PostedFile.ContentLength > 512 * 1000)//512KB
                {
                    SetError("请上传 512KB 以内的个人肖像图片!");
                    return;
                }
                string fileName = Image.FileName;
                string news_id = "";
                // The extension is everything from the last dot, compared case-insensitively
                // against .jpg, .png, .gif, .jpeg and .bmp; any other type redirects back to the
                // edit page without saving.
                int positionName = fileName.LastIndexOf(".");
                string theFileName = fileName.Substring(positionName);
                //判断保存的文件是否jpg或者png格式，不开放自动转换变化
                if (theFileName.ToLower() == ".jpg" || theFileName.ToLower() == ".png" || theFileName.ToLower() == ".gif" || theFileName.ToLower() == ".jpeg" || theFileName.ToLower() == ".bmp")
                {
                    // The file name is the current tick count plus the extension, for example
                    // ticks 638000000000000000 with .png give 638000000000000000.png; the other
                    // two uploads insert 1 or 2 after the ticks, so files saved in the same tick
                    // stay distinct.
                    news_id = DateTime.Now.Ticks.ToString() + theFileName;
                }
                else
                {
                    SetError("图片格式不正确！");
                    Response.Redirect("Project_BianjiXiangmu.aspx?id=" + model.Id);
                    return;
                }
                try
                {
                    if (fileName != "")
                    {
                        savePath = Server.MapPath(path);
                        Image.PostedFile.SaveAs(savePath + news_id);
                        string showImg = "", showMediaDp = "";
                        // DrawImgWord receives the saved image path and the _system settings
                        // loaded in OnLoad; its two output flags are not read for this image.
                        Utils.ImageHelper.DrawImgWord(path + news_id, ref showImg, ref showMediaDp, _system);

                    }
                }
                catch (System.Exception ex)
                {
                    // A failure while saving or processing is written into the response, yet the
                    // record still receives the new path.
                    Response.Write(ex);
                }
                path = path.Replace("~", "");
                model.Image = path + news_id;
            }
            else
            {
                // Without an upload, the posted imget value carries the image path forward.
                if (Request["imget"] != "")
                    model.Image = Request["imget"];
            }
            //宣传图
            if (Image1.FileName != null && Image1.FileName.ToString() != "")
            {
                if (Image1.PostedFile.ContentLength > 512 * 1000)//512KB
                {
                    SetError("请上传 512KB 以内的个人肖像图片!");
                    return;
                }
                string fileName = Image1.FileName;
                string news_id = "";
                int positionName = fileName.LastIndexOf(".");
                string theFileName = fileName.Substring(positionName);
                //判断保存的文件是否jpg或者png格式，不开放自动转换变化
                if (theFileName.ToLower() == ".jpg" || theFileName.ToLower() == ".png" || theFileName.ToLower() == ".gif" || theFileName.ToLower() == ".jpeg" || theFileName.ToLower() == ".bmp")
                {
                    // The extra 1 after the ticks keeps this name apart from the main image's name
                    // in the same request.
                    news_id = DateTime.Now.Ticks.ToString() + 1 + theFileName;
                }
                else
                {
                    SetError("图片格式不正确！");
                    Response.Redirect("Project_BianjiXiangmu.aspx?id=" + model.Id);
                    return;
                }
                try
                {
                    if (fileName != "")
                    {
                        string savePath = Server.MapPath(path);
                        Image1.PostedFile.SaveAs(savePath + news_id);
                        string showImg = "", showMediaDp = "";
                        Utils.ImageHelper.DrawImgWord(savePath + news_id, ref showImg, ref showMediaDp, _system);
                        // When DrawImgWord reports showImg "1" and showMediaDp "0", the path
                        // stored for this image uses the syp_ prefixed name; the other two images
                        // never get the prefix.
                        if (showImg == "1" && showMediaDp == "0")
                        {
                            news_id = "syp_" + news_id;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Response.Write(ex);
                }
                path = path.Replace("~", "");
                model.Image1 = path + news_id;
            }
            else
            {
                // Without an upload, imget1 carries the current path forward, as imget does for
                // the main image.
                if (Request["imget1"] != "")
                    model.Image1 = Request["imget1"];
            }

            //宣传图
            //宣传图
            if (Image2.FileName != null && Image2.FileName.ToString() != "")
            {
                if (Image2.PostedFile.ContentLength > 512 * 1000)//512KB
                {
                    SetError("请上传 512KB 以内的个人肖像图片!");
                    return;
                }
                string fileName = Image2.FileName;
                string news_id = "";
                int positionName = fileName.LastIndexOf(".");
                string theFileName = fileName.Substring(positionName);
                //判断保存的文件是否jpg或者png格式，不开放自动转换变化
                if (theFileName.ToLower() == ".jpg" || theFileName.ToLower() == ".png" || theFileName.ToLower() == ".gif" || theFileName.ToLower() == ".jpeg" || theFileName.ToLower() == ".bmp")
                {
                    news_id = DateTime.Now.Ticks.ToString() + 2 + theFileName;
                }
                else
                {
                    SetError("图片格式不正确！");
                    Response.Redirect("Project_BianjiXiangmu.aspx?id=" + model.Id);
                    return;
                }
                try
                {
                    if (fileName != "")
                    {
                        string savePath = Server.MapPath(path);
                        Image2.PostedFile.SaveAs(savePath + news_id);
                        string showImg = "", showMediaDp = "";
                        Utils.ImageHelper.DrawImgWord(path + "\\" + news_id, ref showImg, ref showMediaDp, _system);
                    }
                }
                catch (System.Exception ex)
                {
                    Response.Write(ex);
                }
                path = path.Replace("~", "");
                model.Image2 = path + news_id;
            }
            else
            {
                // Without an upload, imget2 carries the current path forward.
                if (Request["imget2"] != "")
                    model.Image2 = Request["imget2"];
            }
            //宣传图
            model.Flv = createflv.Value;
            model.Detail = createdetail.Value;
            model.Userreview = createuserreview.Value;
            model.Systemreview = creatsystemreview.Value;
            // Delivery comes from the form field named radio; the value "coupon" sets Fare to 0
            // below, any other value parses the fare box.
            model.Delivery = Request.Form["radio"].ToString();
            //追加时限销售
            if (Request["team_create_now_update"] != null && Request["team_create_now_time"] != null && Request["team_create_now_update"].ToString() != ""
                    && Request["team_create_now_time"].ToString() != "")
            {
                // Both values are replaced only when both fields are posted non-empty; otherwise
                // the stored pair is kept.
                model.Update_value = Convert.ToInt32(Request["team_create_now_update"].ToString());
                model.Time_state = Convert.ToInt32(Request["team_create_now_time"].ToString());
            }
            if (model.Delivery == "coupon")
            {
                model.Fare = 0;
            }
            else
            {
                try
                {
                    // A non-numeric fare sets the error message and leaves the stored Fare in
                    // place.
                    model.Fare = Convert.ToInt32(createfare.Value);
                }
                catch (System.Exception)
                {
                    SetError("您输入的快递费用格式不正确,请重新输入");
                }
            }
            try
            {
                model.Credit = Convert.ToInt32(createcredit.Value);
            }
            catch (System.Exception)
            {
                SetError("您输入的消费返利格式不正确,请重新输入");
            }
            model.Mobile = createmobile.Value;
            model.Address = createaddress.Value;
            try
            {
                // freighttype "0" takes the threshold from createfarefree and clears the template;
                // "1" takes it from farefree2 and the template id from the dropdown, where
                // Helper.GetInt falls back to 0; any other value leaves Farefree and FreightType
                // as stored.
                if (Request["freighttype"] == "0")
                {
                    model.Farefree = Convert.ToInt32(createfarefree.Value);//免运费最小购买数量
                    model.FreightType = 0;
                }
                else if (Request["freighttype"] == "1")
                {
                    model.Farefree = Convert.ToInt32(farefree2.Value);//免运费最小购买数量
                    model.FreightType = Helper.GetInt(faretemplate_drop.SelectedValue, 0);
                }
            }
            catch (System.Exception)
            {
                SetError("您输入的名单数量不正确,请重新输入");
            }
            model.Express = createexpress.Value;


            //手动修改名单变更
            if (Request.Form["manualupdate"] != null && Request.Form["now_number"] != null && Request.Form["now_number"].ToString() != "" && Request.Form["manualupdate"].ToString() != "")
            {
                model.Manualupdate = 1;
                model.Now_number = Convert.ToInt32(Request.Form["now_number"].ToString());
                int mun = 0;
                if (Request.Form["now_number"] != null && Request.Form["now_number"].ToString() != "")
                {
                    mun = Convert.ToInt32(Request.Form["now_number"].ToString());
                }
                else
                {
                    mun = 0;

                }
                // After the posted end time: success when the count reaches Min_number and State
                // is not soldout, otherwise failure. Before it: soldout when the count exceeds a
                // non-zero Max_number, otherwise none. With Min 10 and Max 50, a count of 12 after
                // the end gives success, 51 before the end gives soldout, and Max 0 never sells
                // out.
                if (System.DateTime.Now > Convert.ToDateTime(endtime.Value))
                {
                    if (mun >= model.Min_number && model.State != "soldout")
                    { model.State = "success"; }
                    else
                    { model.State = "failure"; }
                }
                else
                {
                    if (mun > model.Max_number && model.Max_number != 0)
                    { model.State = "soldout"; }
                    else
                    { model.State = "none"; }
                }
            }
            else
            {
                // Without a manual count, Now_number is rebuilt from this deal's paid orders:
                // their number when Conduser is "Y", otherwise the sum of their Quantity.
                model.Manualupdate = 0;
                Maticsoft.BLL.Order order = new Maticsoft.BLL.Order();
                // Orders are filtered by State 'pay' and this Team_id; the count replaces
                // Now_number before the state rules run.
                int o = order.GetModelList("State='pay' and Team_id=" + model.Id).Count;
                model.Now_number = o;
                if (model.Conduser == "Y")
                {
                    if (System.DateTime.Now > Convert.ToDateTime(endtime.Value))
                    {
                        if (o >= model.Min_number && model.State != "soldout")
                            model.State = "success";
                        else
                            model.State = "failure";
                    }
                    else
                    {
                        if (o > model.Max_number && model.Max_number != 0)
                        {
                            model.State = "soldout";
                        }
                        else
                        {
                            model.State = "none";
                        }
                    }

                }
                else
                {
                    int s = 0;
                    // Quantities are summed over the same paid orders, so orders of 2 and 3 give
                    // 5, and that sum becomes Now_number.
                    foreach (Maticsoft.Model.Order p in order.GetModelList("State='pay' and Team_id=" + model.Id))
                    {
                        s += p.Quantity;
                    }
                    model.Now_number = s;
                    if (System.DateTime.Now > Convert.ToDateTime(endtime.Value))
                    {
                        if (s >= model.Min_number && model.State != "soldout")
                            model.State = "success";
                        else
                            model.State = "failure";
                    }
                    else
                    {
                        if (s > model.Max_number && model.Max_number != 0)
                        {
                            model.State = "soldout";
                        }
                        else
                        {
                            model.State = "none";
                        }
                    }
                }
            }

            // Time_interval is set to 0 on every save.
            model.Time_interval = 0;

            //审单功能
            if (Request.Form["team_create_autolimit"] != null && Request.Form["team_create_autolimit"].ToString() != "")
            {
                // Autolimit changes only when team_create_autolimit is posted non-empty; otherwise
                // the stored value is kept.
                model.Autolimit = Convert.ToInt32(Request.Form["team_create_autolimit"].ToString());
            }

            //记录创建时间

            if (createStarttime.Value != null && createStarttime.Value != "")
            {
                // An empty start box falls back to the posted begin time, so Start_time always
                // receives a value on save.
                model.Start_time = Convert.ToDateTime(createStarttime.Value);
            }
            else
            {
                model.Start_time = Convert.ToDateTime(begintime.Value);
            }

            // All field changes reach storage only here; each return or redirect above this line
            // skips the save.
            teams.Update(model);


            SetSuccess("更新成功");
            // Redirecting to the edit URL after saving ends the response and reloads the form from
            // the record through getContent.
            Response.Redirect("Project_BianjiXiangmu.aspx?id=" + model.Id);
        }


        #region 实例变量
        /// <summary>
        /// System settings loaded in OnLoad and passed to DrawImgWord; updateContent runs after
        /// OnLoad has filled this.
        /// </summary>
        private System.Collections.Specialized.NameValueCollection _system = null;

        /// <summary>
        /// 开始时间
        /// </summary>
        protected string begin = "";

        /// <summary>
        /// 结束时间
        /// </summary>
        protected string end = "";

        /// <summary>
        /// Set by getContent to datetime for "seconds" deals and date otherwise, together with the
        /// matching value format of the begin and end boxes.
        /// </summary>
        protected string beginCss;
        protected string endCss;

        /// <summary>
        /// Now_number and a checked attribute string for the manual count checkbox, both set by
        /// getContent.
        /// </summary>
        protected int headSum = 0;
        protected string headYes = "";

        /// <summary>
        /// Scratch slot reused for each new ListItem while the dropdowns are filled; every
        /// assignment creates a fresh item, so items already added are unaffected.
        /// </summary>
        private System.Web.UI.WebControls.ListItem teamType = null;
        protected bool hidden = false;

        /// <summary>
        /// kuaidi1 and youhuiquan1 hold a checked attribute or "", kuaidi and youhuiquan a display
        /// style; getContent sets them as opposite pairs.
        /// </summary>
        protected string kuaidi1 = "";
        protected string kuaidi = "";

        //优惠券
        protected string youhuiquan = "";
        protected string youhuiquan1 = "";

        /// <summary>
        /// True when the loaded record has a FreightType above 0.
        /// </summary>
        protected bool isfaretemplate = false;
        #endregion

        #region 页面字段
        protected System.Web.UI.HtmlControls.HtmlInputText title;
        protected System.Web.UI.HtmlControls.HtmlInputText market_price;
        protected System.Web.UI.HtmlControls.HtmlInputText teamPrice;
        protected System.Web.UI.HtmlControls.HtmlInputText minnumber;
        protected System.Web.UI.HtmlControls.HtmlInputText maxnumber;
        protected System.Web.UI.HtmlControls.HtmlInputText pernumber;
        protected System.Web.UI.HtmlControls.HtmlInputText begintime;
        protected System.Web.UI.HtmlControls.HtmlInputText endtime;
        protected System.Web.UI.HtmlControls.HtmlInputText createStarttime;
        protected System.Web.UI.HtmlControls.HtmlInputText expiretime;
        protected System.Web.UI.HtmlControls.HtmlTextArea createsummary;
        protected System.Web.UI.HtmlControls.HtmlTextArea creatnotice;
        protected System.Web.UI.HtmlControls.HtmlInputText createsort_order;
        protected System.Web.UI.HtmlControls.HtmlInputText createcard;
        protected System.Web.UI.HtmlControls.HtmlInputText createbonus;
        protected System.Web.UI.HtmlControls.HtmlInputText createproduct;
        protected System.Web.UI.HtmlControls.HtmlInputText createmobile;
        protected System.Web.UI.HtmlControls.HtmlInputText createflv;
        protected System.Web.UI.HtmlControls.HtmlTextArea createdetail;
        protected System.Web.UI.HtmlControls.HtmlTextArea createuserreview;
        protected System.Web.UI.HtmlControls.HtmlTextArea creatsystemreview;
        protected System.Web.UI.HtmlControls.HtmlInputText createcredit;
        protected System.Web.UI.HtmlControls.HtmlInputText createaddress;
        protected System.Web.UI.HtmlControls.HtmlInputText createfare;
        protected System.Web.UI.HtmlControls.HtmlInputText createfarefree;
        protected System.Web.UI.HtmlControls.HtmlInputText farefree2;
        /// <summary>
        /// Filled by initdorp; on save its SelectedValue becomes FreightType when freighttype is
        /// "1".
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList faretemplate_drop;
        protected System.Web.UI.HtmlControls.HtmlTextArea createexpress;
        protected System.Web.UI.WebControls.HiddenField hfimg1;
        protected System.Web.UI.WebControls.HiddenField hfimg2;
        /// <summary>
        /// Carries the record id from getContent to updateContent, which reads it twice.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField HiddenField1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblImg2;
        protected System.Web.UI.HtmlControls.HtmlInputText rech_time;
        /// <summary>
        /// 页面控件声明
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected UserControls_HeaderControl HeaderControl1;
        protected UserControls_FooterControl CFooterControl1;
        protected Maticsoft.Web.WebPage.UserControls.Project Project1;
        protected System.Web.UI.WebControls.Literal Literal1;
        /// <summary>
        /// Main image upload; each of the three uploads gets its own size check, extension check
        /// and name suffix.
        /// </summary>
        protected System.Web.UI.WebControls.FileUpload Image;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ImageSet;
        protected System.Web.UI.HtmlControls.HtmlGenericControl label1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblImg1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl SPAN1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl SPAN2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl SPAN3;
        protected System.Web.UI.HtmlControls.HtmlGenericControl SPAN4;

        /// <summary>
        /// Promotional image uploads stored into Image1 and Image2; the labels built in getContent
        /// offer their delete links.
        /// </summary>
        protected System.Web.UI.WebControls.FileUpload Image1;
        protected System.Web.UI.WebControls.FileUpload Image2;

        /// <summary>
        /// The -1 placeholders of groupType and shanghu, and the 0 entry of city, decide whether
        /// updateContent changes the stored ids.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList projectType;
        protected System.Web.UI.WebControls.DropDownList groupType;
        protected System.Web.UI.WebControls.DropDownList city;
        protected System.Web.UI.WebControls.DropDownList shanghu;
        protected System.Web.UI.WebControls.DropDownList Conduse;
        protected System.Web.UI.WebControls.DropDownList Buyonce;
        #endregion
    }
}
