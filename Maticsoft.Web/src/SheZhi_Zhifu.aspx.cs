using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tuanWeb;

public partial class WebPage_SheZhi_Zhifu : tuanWeb.SystemBBasePage
{
    protected string alipay_mid = "";
    protected string alipay_sec = "";
    protected string alipay_acc = "";

    protected string yeepay_mid = "";
    protected string yeepay_sec = "";


    protected string chinabank_mid = "";
    protected string chinabank_sec = "";

    protected string bill_mid = "";
    protected string bill_sec = "";

    protected string paypal_mid = "";
    protected string paypal_sec = "";

    protected string tenpay_mid = "";
    protected string tenpay_sec = "";

    public Maticsoft.Web.SystemConfig sysmodel = new Maticsoft.Web.SystemConfig();
    public System.Collections.Specialized.NameValueCollection _system = new System.Collections.Specialized.NameValueCollection();

    private Maticsoft.BLL.System systems = new Maticsoft.BLL.System();

    #region 私有方法,获得支付参数
    /// <summary>
    /// 获得支付参数
    /// </summary>
    private void getZhifu()
    {
        Maticsoft.Model.System model = new Maticsoft.Model.System();
        // No null check here: record 1 must exist, or the first field read throws.
        model = systems.GetModel(1);

        alipay_mid = model.alipaymid;
        alipay_sec = model.Alipaysec;
        alipay_acc = model.alipayacc;

        yeepay_mid = model.yeepaymid;
        yeepay_sec = model.yeepaysec;

        chinabank_mid = model.chinabankmid;
        chinabank_sec = model.chinabanksec;

        tenpay_mid = model.tenpaymid;
        tenpay_sec = model.tenpaysec;

    }
    #endregion

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);//此处请勿删除
        this.HeaderControl1.Select = "shezhi";
        _system = sysmodel.GetSystem();

        // Saving runs before getZhifu, so the fields always reflect what is stored after a POST.
        if (Request.HttpMethod == "POST")
        {
            setZhifu();
        }
        //获得支付参数
        getZhifu();
    }

    #region 私有方法,设置支付参数
    /// <summary>
    /// 设置支付参数
    /// </summary>
    private void setZhifu()
    {
        Maticsoft.Model.System model = new Maticsoft.Model.System();
        model = systems.GetModel(1);

        // Each of these form fields must be posted. A missing one gives null, and ToString then
        // throws before anything is saved.
        model.alipaymid = Request.Form["alipay_mid"].ToString().Trim();
        model.Alipaysec = Request.Form["alipay_sec"].ToString().Trim();
        model.alipayacc = Request.Form["alipay_acc"].ToString().Trim();

        model.yeepaymid = Request.Form["yeepay_mid"].ToString().Trim();
        model.yeepaysec = Request.Form["yeepay_sec"].ToString().Trim();

        model.chinabankmid = Request.Form["chinabank_mid"].ToString().Trim();
        model.chinabanksec = Request.Form["chinabank_sec"].ToString().Trim();

        model.tenpaymid = Request.Form["tenpay_mid"].ToString().Trim();
        model.tenpaysec = Request.Form["tenpay_sec"].ToString().Trim();


        // Request[] searches query string, form, cookies and server variables. Absent keys are
        // still added, with null values.
        _system = new NameValueCollection();
        _system.Add("chinamobil_id", Request["chinamobil_id"]);
        _system.Add("chinamobil_desc", Request["chinamobil_desc"]);
        _system.Add("chinamobilepay_id", Request["chinamobilepay_id"]);
        _system.Add("chinamobilepay_sec", Request["chinamobilepay_sec"]);
        _system.Add("alipay_anti_phishing", Request["alipay_anti_phishing"]);
        _system.Add("alipay_SecuredTransactions", Request["alipay_SecuredTransactions"]);
        _system.Add("alipay_Manual_SecuredTransactions", Request["alipay_Manual_SecuredTransactions"]);
        // This is written before systems.Update, so if Update fails these seven settings are
        // already stored.
        sysmodel.CreateSystemByNameCollection(_system);
        //修改
        systems.Update(model);

        SetSuccess("设置成功");
    }
    #endregion
}
