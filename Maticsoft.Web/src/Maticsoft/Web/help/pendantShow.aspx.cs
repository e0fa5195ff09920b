using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.Model;
using Maticsoft.BLL;
using Maticsoft.Web;

namespace Maticsoft.Web.help
{
    public partial class pendantShow : tuanWeb.FBasePage
    {
        protected string strBg = "";//背景颜色
        protected string strHeight = "";//图片高度
        protected string strWidth = "";//图片宽度
        protected string strHeight1 = "";//显示瀑布流图片高度

        protected string type = "";

        protected Maticsoft.Model.Team team = null;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //选择城市信息
            if (!Page.IsPostBack)
            {
                string cityid = "";
                // A missing or empty cityid stays "", so initCity preselects no option.
                if ((Request["cityid"] != null) && Request["cityid"].ToString() != "")
                {
                    cityid = Request["cityid"].ToString();
                }

                //wap显示分辨率
                if ((Request["stype"] != null) && Request["stype"].ToString() != "")
                {
                    type = Request["stype"].ToString();
                    if (type == "1")
                    {
                        p1.Visible = true;
                        p2.Visible = false;
                        p3.Visible = false;
                    }
                    if (type == "2")
                    {
                        p1.Visible = false;
                        p2.Visible = true;
                        p3.Visible = false;
                    }
                    if (type=="3")
                    {
                        p1.Visible = false;
                        p2.Visible = false;
                        p3.Visible = true;
                    }
                }

                //第一团购贴片配色样式
                if ((Request["bg"] != null) && Request["bg"].ToString() != "")
                {
                    string bg = Request["bg"].ToString();
                    // Each of the pairs 0/4, 1/5, 2/6 and 3/7 shares a colour, and at most one
                    // branch matches. An unlisted bg leaves strBg empty, while a missing bg gives
                    // the orange default.
                    switch (bg)
                    {
                        case "0":
                        case "4":
                            strBg = "#FF6600";
                            break;
                        default: break ;
                    }
                    if (bg == "1" || bg == "5")
                    {
                        strBg = "#A8C5EE";
                    }
                    if (bg == "2" || bg == "6")
                    {
                        strBg = "#FFC690";
                    }

                    if (bg == "3" || bg == "7")
                    {
                        strBg = "#000000";
                    }

                }
                else
                {
                    strBg = "#FF6600";
                }

                //图片高度
                if ((Request["height"] != null) && Request["height"].ToString() != "")
                {
                    // Height and width are taken as given. strHeight1 is derived below as height
                    // minus 60, so the default 360 gives 300. A non-integer height makes int.Parse
                    // throw.
                    strHeight = Request["height"].ToString();
                }
                else
                {
                    strHeight = "360";
                }

                //图片宽度
                if ((Request["width"] != null) && Request["width"].ToString() != "")
                {
                    strWidth = Request["width"].ToString();
                }
                else
                {
                    strWidth = "224";
                }

                
                //显示瀑布流图片高度
                strHeight1 = Convert.ToString(int.Parse(strHeight) - 60);

                //加载城市信息
                initCity(cityid);
                //加载要显示的团购数据
                initPage();
            }
        }

        /// <summary>
        /// 获取当前要显示的团购
        /// </summary>
        /// <returns></returns>
        private Maticsoft.Model.Team getCurrentTeam()
        {
            // Returns the single running team to show, or null when none is running.
            Maticsoft.Model.Team teammodel = null;

            DataTable dt = new DataTable();
            string cityids = "";
            // The city comes from the query string and otherwise from the posted switchcity field.
            // With neither, the query ignores the city.
            if (Request["cityid"] != null && Request["cityid"].ToString() != "")
            {
                cityids = Request["cityid"].ToString();
            }
            else
            {
                cityids = Request.Form["switchcity"];
            }
            if (cityids == null || cityids == "")
            {
               // A team counts as running when Begin_time <= now <= End_time. The highest
               // sort_order wins, and ties go to the lowest id. The time is written in the
               // server's culture format.
               dt=  Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("*","","","(select top 1 * from team where  Begin_time<='" + DateTime.Now.ToString() + "' and End_time>='" + DateTime.Now.ToString() + "'  order by  sort_order desc,id asc) as t1");
            }
            else
            {
                int cityidValue;
                // On a failed parse TryParse leaves 0, so a non-numeric city matches only teams
                // with city_id 0.
                int.TryParse(cityids, out cityidValue);
                // Teams with city_id 0 appear for every city.
                dt = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("*", "", "", "(select top 1 * from team where (City_id=" + cityidValue + " or city_id=0) and  Begin_time<='" + DateTime.Now.ToString() + "' and End_time>='" + DateTime.Now.ToString() + "'  order by  sort_order desc ,id asc ) as t1");
            }

            if (dt.Rows.Count > 0)
            {
                var list = new Maticsoft.BLL.Team().DataTableToList(dt);
                if (list.Count > 0)
                {
                    teammodel = list[0];
                }
            }
            return teammodel;
        }

        /// <summary>
        /// 初始化城市
        /// </summary>
        /// <param name="cityid"></param>
        private void initCity(string cityid)
        {
            // Appending a ListItem writes its text, which here is a whole option tag. The option
            // whose id equals cityid is marked selected, and an empty cityid selects none.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            DataTable dt = CityList;
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (cityid != "" && cityid ==dt.Rows[i]["id"].ToString())
                    {
                        sb.Append(new System.Web.UI.WebControls.ListItem("<option value='" + dt.Rows[i]["id"].ToString() + "' selected>" + dt.Rows[i]["Name"].ToString() + "</option>"));
                    }
                    else
                    {
                        sb.Append(new System.Web.UI.WebControls.ListItem("<option value='" + dt.Rows[i]["id"].ToString() + "'>" + dt.Rows[i]["Name"].ToString() + "</option>"));
                    }
                }
            }
            // Both literals receive the same option markup.
            Literal2.Text = sb.ToString();
            litcity.Text = sb.ToString();
        }

        /// <summary>
        /// 初始化显示团购数据
        /// </summary>
        private void initPage()
        {
            team = getCurrentTeam();
        }
    }
}
