using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Maticsoft.Web.WebPage.UserControls;

public partial class WebPage_SheZhi_Youjian : tuanWeb.SystemBBasePage
{
    /// <summary>
    /// Mail settings are always read from and written to the system row with id 1.
    /// </summary>
    private Maticsoft.BLL.System systems = new Maticsoft.BLL.System();
    protected bool mailssl = false;
    protected override void OnLoad(System.EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "shezhi";
        if (!this.IsPostBack)
        {
            getEmail();
        }
        // A POST saves the posted form; the first GET only loads the stored values.
        if (Request.HttpMethod == "POST")
        {
            setEmail();
        }
    }

    /// <summary>
    /// 获取邮箱基本信息
    /// </summary>
    private void getEmail()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        Maticsoft.Model.System syslm = new Maticsoft.Model.System();
        syslm = systems.GetModel(1);
        mail_host.Value = syslm.mailhost;
        mail_port.Value = syslm.mailport;
        mail_user.Value = syslm.mailuser;
        mail_pass.Value = syslm.mailpass;
        mail_form.Value = syslm.mailfrom;
        mail_reply.Value = syslm.mailreply;
        mailssl = syslm.MailSSL;
        mail_interval.Value = syslm.mailinterval.ToString();

        subscribe_helpphone.Value = syslm.subscribehelpphone;
        subscribe_helpemail.Value = syslm.subscribehelpemail;
    }

    /// <summary>
    /// 修改电子邮箱
    /// </summary>
    private void setEmail()
    {
        Maticsoft.Model.System syslm = new Maticsoft.Model.System();
        syslm = systems.GetModel(1);
        syslm.mailhost = mail_host.Value.Trim();
        syslm.mailport = mail_port.Value.Trim();
        syslm.mailuser = mail_user.Value.Trim();
        syslm.mailpass = mail_pass.Value.Trim();
        syslm.mailfrom = mail_form.Value.Trim();
        syslm.mailreply = mail_reply.Value.Trim();
        // int.Parse throws on an empty or non-numeric interval, before Update runs.
        syslm.mailinterval = int.Parse(mail_interval.Value.Trim());

        syslm.subscribehelpphone = subscribe_helpphone.Value.Trim();
        syslm.subscribehelpemail = subscribe_helpemail.Value.Trim();

        // An unchecked checkbox posts nothing, so an absent mailssl reads as false. The field is
        // set too, so the redisplayed page shows the saved state.
        syslm.MailSSL = Utils.Helper.GetBool(Request["mailssl"],false);
        mailssl = Utils.Helper.GetBool(Request["mailssl"],false);
        systems.Update(syslm);
        SetSuccess("设置成功");
    }
}
