using System;
using System.Data;
using System.Web;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tuanWeb;
using Maticsoft.DBUtility;
using Maticsoft.Web;
namespace tuan.Web.UserControls
{
    public partial class blockcomment : BaseUserControl
    {
        public DataRow dr;
        protected NameValueCollection _system = new NameValueCollection();
        protected Maticsoft.DBUtility.Pagers pagers = null;
        public bool value = false;
        public SystemConfig sysmodel = new SystemConfig();
        public Maticsoft.BLL.System systembll = new Maticsoft.BLL.System();
        public Maticsoft.Model.System systemmodel = new Maticsoft.Model.System();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            systemmodel = systembll.GetModel(1);
            _system = sysmodel.GetSystem();
            // The block shows only when navUserreview is exactly "1". Otherwise it is hidden and
            // pagers stays null, so the markup must cope with null.
            if (_system != null && _system["navUserreview"] != null && _system["navUserreview"].ToString() == "1")
            {
                this.Visible = true;
                string where = "";


                string Fields = "team.Id,username,Title,Image,comment,t1.create_time";


                // The left joins keep reviews whose user or team row is missing; those columns
                // come back null.
                string tablename = @"(select userreview.Id,userreview.state, user_id,team_id,username,userreview.create_time,comment  from userreview left join [User] on  userreview.user_id=[User].Id)t1 left join team on t1.team_id=team.Id";


                if (_system["navUserreview"] != null && _system["navUserreview"].ToString() != "")
                {
                    where = "t1.state=1 and t1.state!=2";
                }
                else
                {
                    where = "t1.state!=2";
                }

                // Page 1 with a page size of 8 gives the eight newest reviews by create_time.
                pagers = DbHelperSQL.SelectByPager(Fields, where, "create_time desc", 1, 8, tablename, "", "");
            }
            else
            {
                this.Visible = false;
            }

        }
    }
}
