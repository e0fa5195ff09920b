using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.DBUtility;

namespace Maticsoft.Web.partner
{
	/// <summary>
	/// Shows one merchant's profile, image slider, deal totals and savings, with its deals listed
	/// four per page.
	/// </summary>
	public class partner : tuanWeb.FBasePage
	{
        protected Maticsoft.Web.UserControls.blockbusiness blockbusiness1;
        protected Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlForm form1;
        protected Literal ltImg;
        protected Literal ltIndex;
        protected Wuqi.Webdiyer.AspNetPager pager;

        public string strTitile = "";
        public string strOther = "";
        public string strPhone = "";
        public string strAdress = "";
        public string strHomePage = "";
        public string strImg = "";
        public string strImg1 = "";
        public string strImg2 = "";
        public string strTeamCount = "";
        public string strJoinNumber = "";
        public string strSaveNumber = "";        
        protected DataSet ds_pro = null;        
        protected string strCurrency = "";

        /// <summary>
        /// A missing or empty id leaves every field empty and loads no deals. A non-numeric or
        /// unknown id sets an error and stops before any query.
        /// </summary>
        void initPage()
        {
            var strID = "";
            if (Request["id"] != null && Request["id"].ToString() != "")
            {
                strID = Request["id"].ToString();
                // The id is concatenated into the Partner_id filters below, so it must pass the
                // numeric check first.
                if (!Utils.Utility.IsNum(strID))
                {
                    SetError("参数错误！");
                    return;
                }
                Maticsoft.BLL.Partner pbll = new Maticsoft.BLL.Partner();
                Maticsoft.Model.Partner pmodel = pbll.GetModel(int.Parse(strID));
                if (pmodel == null)
                {
                    SetError("参数错误！");
                    return;
                }
                strTitile = pmodel.Title;
                strOther = pmodel.Other;
                strPhone = pmodel.Phone;
                strAdress = pmodel.Address;
                strHomePage = pmodel.Homepage;
                strImg = pmodel.Image;
                string Open = pmodel.Open;

                System.Text.StringBuilder sbImg = new System.Text.StringBuilder();
                System.Text.StringBuilder sbIndex = new System.Text.StringBuilder();
                // Slider labels are fixed: Image2 is always labelled 3, even when Image1 is empty
                // and no 2 link exists.
                if (pmodel.Image1 != "")
                {
                    strImg1 = pmodel.Image1;
                    sbImg.Append("<li><img src=\"" + strImg1 + "\"/></li>");
                    sbIndex.Append("<a ref=\"2\" >2</a>");
                }
                if (pmodel.Image2 != "")
                {
                    strImg2 = pmodel.Image2;
                    sbImg.Append("<li><img src=\"" + strImg2 + "\"/></li>");
                    sbIndex.Append("<a ref=\"3\" >3</a>");
                }
                ltIndex.Text = sbIndex.ToString();
                ltImg.Text = sbImg.ToString();
                Maticsoft.BLL.Team tbll = new Maticsoft.BLL.Team();
                strTeamCount = tbll.GetCount("count(*)", "Partner_id =" + strID).ToString();
                strJoinNumber = tbll.GetCount("sum(Now_number)", "Partner_id =" + strID).ToString();
                //计算已经节省
                float fltSave = 0;
                DataSet dsMoney = tbll.GetList(" Partner_id=" + strID);
                if (dsMoney != null && dsMoney.Tables.Count > 0 && dsMoney.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dsMoney.Tables[0].Rows.Count; i++)
                    {
                        DataRow drMoney = dsMoney.Tables[0].Rows[i];
                        float fltMarket = float.Parse(drMoney["Market_price"].ToString());
                        float fltTeam = float.Parse(drMoney["Team_price"].ToString());
                        float fltTmp = fltMarket - fltTeam;
                        // Ordered quantity needs one count query per deal, so the cost grows with
                        // the merchant's deal count.
                        Maticsoft.BLL.Order obll = new Maticsoft.BLL.Order();
                        int iintava = int.Parse(obll.GetCount("sum(Quantity)", "Team_id=" + drMoney["id"].ToString()));
                        fltSave = fltSave + fltTmp * iintava;
                    }
                }
                strSaveNumber = fltSave.ToString();
                // The deal list loads only after a valid merchant is found.
                initPro(int.Parse(strID));
            }
        }

        /// <summary>
        /// The currency symbol comes from the first System row and stays empty if there is none.
        /// Deals are shown newest Begin_time first, and count feeds the pager total.
        /// </summary>
        void initPro(int PartnerID)
        {
            int count;
            DataSet dsSys = new Maticsoft.BLL.System().GetList("");
            if (dsSys != null && dsSys.Tables.Count > 0 && dsSys.Tables[0].Rows.Count > 0)
            {
                strCurrency = dsSys.Tables[0].Rows[0]["Currency"].ToString();
            }
            Maticsoft.BLL.Team tbll = new Maticsoft.BLL.Team();
            string strCondition = " Partner_id=" + PartnerID;
            ds_pro = DbHelperSQL.Page(4, pager.CurrentPageIndex, "Team", strCondition, "  Begin_time desc", "*", out count);
            pager.RecordCount = count;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack)
            {
                initPage();
            }
        }

        /// <summary>
        /// A page change is a postback, which OnLoad skips. The profile and the chosen page of
        /// deals are rebuilt here.
        /// </summary>
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            if (Request["id"] != null && Request["id"].ToString() != "")
            {
                var strID = Request["id"].ToString();                
                initPage();
                initPro(int.Parse(strID));
            }
        }
    }
}
