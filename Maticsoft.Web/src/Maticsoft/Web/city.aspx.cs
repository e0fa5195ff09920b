using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using Utils;
using System.Data;
namespace Maticsoft.Web
{
    public partial class city : tuanWeb.FBasePage
    {
        protected int letterscount = 0;
        protected DataTable cityletters = new DataTable();
        protected int i = 0;
        protected Maticsoft.Web.UserControls.blockbusiness blockbusiness1;
        protected global::UserControls_CFooterControl CFooterControl1;
        protected global::UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;


        /// <summary>
        /// Returns the cities whose letter column equals let.
        /// </summary>
        protected List<Maticsoft.Model.Category> GetCitysByLetter(string let)
        {
            Maticsoft.BLL.Category bll = new Maticsoft.BLL.Category();
             
            return bll.GetModelList("letter='" + let+"' and Zone='city'");
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Stores the requested Id in the cookie for a year and returns home. This only happens
            // when at least one city exists, and the Id itself is not matched against them.
            if (Request.QueryString["Id"] != null)
            {
                var category = new Maticsoft.BLL.Category();
                if (category.GetModelList("Zone='city'").Count > 0)
                {
                    CookieHelper.SetCookie("cityid", Request.QueryString["Id"], DateTime.Now.AddYears(1));
                    Response.Redirect("/index.aspx");
                    Response.End();
                    return;
                }
            }

            // One row per distinct initial letter, in ascending order.
            cityletters = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("*", string.Empty, " letter asc ", " (select distinct letter as letter from category where zone='city') as t1");
            DataSet ds = new Maticsoft.BLL.Category().GetList(" Zone='city' ");
            // Counts cities, not letters.
            letterscount = ds.Tables[0].Rows.Count;
             
        }
    }
}
