using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Model;
using Utils;
using Maticsoft.Web.PageIndex;
using Maticsoft.Web;
using tuanWeb;

namespace Maticsoft.Web.WebPage
{
    public partial class SheZhi_Guangao : SystemBBasePage
    {
        /// <summary>
        /// 添加广告位
        /// </summary>
        public void AddLocation()
        {
            // Read from the posted request by name rather than through the locationname control,
            // so the value is whatever field of that name was submitted.
            string locationname = Request["locationname"];

            int location = Convert.ToInt32(ddllocation.SelectedValue);
            int type = 0;
            DateTime createdate = DateTime.Now;
            int display = Convert.ToInt32(ddldisplay.SelectedValue);
            string height = txtheight.Text;

            Maticsoft.Model.Location loc = new Maticsoft.Model.Location();
            Maticsoft.BLL.Location locBll = new Maticsoft.BLL.Location();
            loc.locationname = locationname;
            // pageurl is a page field that only Getlocation assigns, and that runs only on first
            // load, so on the postback that reaches here it still holds its default.
            loc.pageurl =pageurl;
            loc.location = location;
            loc.type = type;
            loc.createdate = createdate;
            loc.visibility = display;
            loc.decpriction = txthtml.Text;
            // DateTime.Parse throws FormatException on text it cannot read; OnLoad prefills both
            // boxes as yyyy-MM-dd so an untouched form always parses.
            loc.Begintime = DateTime.Parse(txtstart.Text);
            loc.Endtime = DateTime.Parse(txtend.Text);
            // The width is taken from the txttitle box.
            loc.width = txttitle.Text;
            loc.height = height;

            // Add reporting a count above zero counts as success; Response.Redirect then ends the
            // response, so nothing after it runs.
            if (locBll.Add(loc) > 0)
            {
                Response.Redirect("SheZhi_GongGaoList.aspx");
            }
            else
            { 
                SetSuccess("设置失败");
            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // A present id means edit, an absent one means insert; see LocationButton.
            LocationButton();
        }


        public void Getlocation(int id)
        {
            Maticsoft.Model.Location location = new Maticsoft.Model.Location();
            location = new Maticsoft.BLL.Location().GetModel(id);

            locationname.Value = location.locationname;
            pageurl = location.pageurl;
            txttitle.Text = location.width;
            txthtml.Text = location.decpriction;
            // A DropDownList throws ArgumentOutOfRangeException when set to a value that is not
            // among its items, so stored location and visibility values must match the list.
            ddllocation.SelectedValue = location.location.ToString();
            ddldisplay.SelectedValue = location.visibility.ToString();
            txtheight.Text = location.height;
            // DateTime.MinValue stands for no stored date; today is shown instead so the box still
            // parses on save.
            if (location.Begintime == DateTime.MinValue)
            {
                txtstart.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                txtstart.Text = location.Begintime.ToString("yyyy-MM-dd");
            }
            if (location.Endtime == DateTime.MinValue)
            {
                txtend.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                txtend.Text = location.Endtime.ToString("yyyy-MM-dd");
            }

        }

        public void LocationButton()
        {
            if (Request["id"] != null)
            {
                // Convert.ToInt32 throws on a non-numeric id; the Utility.IsNum check in OnLoad
                // covers only the first load, not this postback.
                Update(Convert.ToInt32(Request["id"].ToString()));
            }
            else
            {
                AddLocation();
            }
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack)
            {
                // Defaults cover today plus six days, a seven-day window; Getlocation overwrites
                // them when an id is given.
                txtstart.Text = DateTime.Now.ToString("yyyy-MM-dd");
                txtend.Text = DateTime.Now.AddDays(6).ToString("yyyy-MM-dd");
                if (Request["id"] != null)
                {
                    if (Utility.IsNum(Request["id"].ToString()))
                    {
                        Getlocation(Convert.ToInt32(Request["id"].ToString()));
                    }
                    else
                    {
                        SetError("您输入的参数非法");
                    } 
                }
            }
        }
        public string pic;
        public DateTime end = new DateTime();
        public string height = "";
        public string hid = "";
        public DateTime start = new DateTime();
        public string swf = "none";
        public string vis = "";
        public string width = "";
        public string pageurl;
        public void Update(int id)
        {
            string start = txtstart.Text;
            string end = txtend.Text;

            Maticsoft.Model.Location loc = new Maticsoft.Model.Location();
            Maticsoft.BLL.Location locBll = new Maticsoft.BLL.Location();
            // The stored record is loaded first, so any field not assigned below keeps its saved
            // value.
            loc = locBll.GetModel(id);
            string locationname = Request["locationname"];
            int location = Convert.ToInt32(ddllocation.SelectedValue);
            int type = 0;
            DateTime createdate = DateTime.Now;
            int display = Convert.ToInt32(ddldisplay.SelectedValue);
            string height = txtheight.Text;

            string content = txthtml.Text;
            loc.id = id;
            loc.locationname = locationname;
            // pageurl is always written as empty on update, unlike AddLocation, which copies the
            // page field.
            loc.pageurl = "";
            loc.location = location;
            loc.type = type;
            // createdate is reset to now on every update, so it records the last save rather than
            // the first insert.
            loc.createdate = createdate;
            loc.visibility = display;
            loc.width = txttitle.Text;
            loc.height = height;
            loc.Begintime = DateTime.Parse(txtstart.Text);
            loc.Endtime = DateTime.Parse(txtend.Text);
            loc.decpriction = content;
            locBll.Update(loc);

            Response.Redirect("SheZhi_GongGaoList.aspx");

        }
    }
}
