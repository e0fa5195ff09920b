using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;
using System.Collections.Specialized;
using tuanWeb;

    /// <summary>
    /// Header control; the protected fields are read by the control's markup, so each keeps a
    /// usable default (empty, false or 0) when nothing below sets it.
    /// </summary>
    public class UserControls_CHeaderControl : BaseUserControl
    {
        protected Literal Literal1;
        protected string abbreviation = string.Empty;  //系统名称
        protected string cityname = string.Empty; //名称
        protected DataTable citys = new DataTable();
        protected string cityshtml = string.Empty;  //城市
        protected int count = 0;
        protected string couponname = string.Empty;  //优惠额度券名称
        protected string curcityid = string.Empty;
        protected string menuhtml = string.Empty;       //菜单
        protected NameValueCollection _system = new NameValueCollection();
        protected Maticsoft.Web.SystemConfig sysmodel = new Maticsoft.Web.SystemConfig();
        protected string url = string.Empty;
        protected string headlogo = string.Empty;//首页logo图片路径
        protected bool trsimple = false;
        protected int invitecredit = 0;
        protected bool opensmssubscribe = false;//开启短信订阅模块

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _system = sysmodel.GetSystem();//读取系统配置表中的配置值
            // Without a current city the name falls back to "全部城市" and curcityid stays empty.
            if (CurrentCity != null)
            {
                cityname = CurrentCity.Name;
                curcityid = CurrentCity.Id.ToString();
            }
            else
            {
                cityname = "全部城市";
            }
            if (ASSystem != null)
            {
                // Any positive Trsimple turns trsimple on; zero or negative leaves it false.
                if (ASSystem.Trsimple > 0)
                {
                    trsimple = true;
                }
                couponname = ASSystem.Couponname;
                // Math.Floor drops the fraction before the integer conversion, e.g. 12.7 gives 12.
                invitecredit = Helper.GetInt(Math.Floor(ASSystem.Invitecredit), 0);
                abbreviation = ASSystem.abbreviation;
                headlogo = ASSystem.headlogo;
                opensmssubscribe = Convert.ToBoolean(ASSystem.Smssubscribe);
            }
        }
    }
