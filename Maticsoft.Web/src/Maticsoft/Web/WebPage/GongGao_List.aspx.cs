using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.Web.WebPage.UserControls;
using Utils;
namespace Maticsoft.Web.WebPage
{
    /// <summary>
    /// 功能:公告控制
    /// </summary>
    public partial class SheZhi_GongGaoList : tuanWeb.SystemBBasePage
    {
        public Maticsoft.Model.Location locationmodel = new Maticsoft.Model.Location();
        public Maticsoft.BLL.Location locationbll = new Maticsoft.BLL.Location();
        public List<Maticsoft.Model.Location> locationlist = new List<Maticsoft.Model.Location>();
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = "shezhi";
            // Deletion runs only on a first GET with a numeric deid. It runs before GetLocation,
            // so the list loaded next no longer holds the deleted row.
            if (!this.Page.IsPostBack)
            {
                //删除
                if (Request["deid"] != null && Utils.Utility.IsNum(Request["deid"].ToString()))
                {
                    this.Delete(Convert.ToInt32(Request["deid"].ToString()));
                }
                //加载信息
                GetLocation();
            }
        }
        public void GetLocation()
        {
            // The where text carries a condition of its own, 1=1, with the ordering appended, so
            // every row comes back with the newest id first.
            locationlist = locationbll.GetModelList(" 1=1 order by id desc");
        }
        //删除方法
        public void Delete(int id)
        {
            locationmodel.id = id;
            locationbll.Delete(id);
            SetSuccess("删除成功");
        }
        /// <summary>
        /// Type "1" maps to the home page label and "2" to the right side label; any other value,
        /// null included, gives an empty string.
        /// </summary>
        public string Get(string type)
        {
            if (type == "1")
            {
                return "首页显示";
            }
            else if (type == "2")
            {
                return "右侧显示";
            }
            else
                return "";
        }
        /// <summary>
        /// Only "1" reads as shown; every other value, null included, reads as hidden.
        /// </summary>
        public string GetVis(string location)
        {
            if (location == "1")
            { return "显示"; }
            else
                return "隐藏";
        }
    }
}
