using System;
using tuanWeb;


public partial class WebPage_SheZhi_Duanxin : tuanWeb.SystemBBasePage
{
    private Maticsoft.BLL.System systems = new Maticsoft.BLL.System();
    /// <summary>
    /// 获得短信服务器参数
    /// </summary>
    private void getSms()
    {
        Maticsoft.Model.System model = new Maticsoft.Model.System();
        // All settings live in the one record with id 1.
        model = systems.GetModel(1);
        if (model != null)
        {
            sms_user.Value = model.smsuser;
            sms_pass.Value = model.smspass;
            sms_interval.Value = model.smsinterval;
        }
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);//此处请勿删除
        this.HeaderControl1.Select = "shezhi";

        // Saving comes before getSms, so after a POST the inputs show the values just stored.
        if (Request.HttpMethod == "POST")
        {
            setSms();
        }

        //获取短信服务器参数
        getSms();
    }

    #region 私有方法,设置短信服务器参数
    /// <summary>
    /// 设置短信服务器参数
    /// </summary>
    private void setSms()
    {
        Maticsoft.Model.System model = new Maticsoft.Model.System();
        model = systems.GetModel(1);
        model.smsuser = sms_user.Value.Trim();
        model.smspass = sms_pass.Value.Trim();
        model.smsinterval = sms_interval.Value;

        systems.Update(model);

        SetSuccess("设置成功");
    }
    #endregion
}
