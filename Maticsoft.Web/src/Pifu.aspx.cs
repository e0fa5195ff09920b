using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Maticsoft.Web.WebPage.UserControls;

public partial class WebPage_SheZhi_Pifu : tuanWeb.SystemBBasePage
{
    private Maticsoft.BLL.System systems = new Maticsoft.BLL.System();
    List<string> fileNames = new List<string>();
    private string[] filenames;
    Maticsoft.Model.System system = new Maticsoft.Model.System();
    protected override void OnLoad(System.EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "shezhi";
        // A POST saves the chosen theme first, so the select rebuilt below already shows the
        // stored value.
        if (Request.HttpMethod == "POST")
        {
            TextAdd();
        }
        setText();
    }
    /// <summary>
    /// 数据主题
    /// </summary>
    private void setText()
    {
        // Only subdirectories of /upfile/theme become options. Plain files are skipped by
        // getNextTest.
        fileNames = getNextTest(getText());

        System.Text.StringBuilder sbi = new System.Text.StringBuilder();
        string fileSkin = string.Empty;
        if (ASSystem != null)
        {
            fileSkin = ASSystem.skintheme;
        }
        if (fileNames != null)
        {
            system = systems.GetModel(1);
            sbi.Append("<select name='theme' class='f-input' style='width:200px;'>");
            for (int i = 0; i < fileNames.Count; i++)
            {
                // Splitting on both separators keeps only the last path segment, so
                // "...\theme\blue" yields "blue" as both value and label.
                string[] str = fileNames[i].Split('\\', '/');
                if (fileSkin == fileNames[i])
                {
                    sbi.Append("<option  value='" + str[str.Length - 1].ToString() + " ' >" + str[str.Length - 1].ToString() + "</option>");
                }
                else if (system.skintheme == str[str.Length - 1].ToString())
                {
                    sbi.Append("<option  value='" + str[str.Length - 1].ToString() + "' selected>" + str[str.Length - 1].ToString() + "</option>");
                }
                else
                {
                    sbi.Append("<option  value='" + str[str.Length - 1].ToString() + "' >" + str[str.Length - 1].ToString() + "</option>");
                }
            }
            // The empty-value option stands for the default skin.
            if (system.skintheme == string.Empty)
            {
                sbi.Append("<option value='' selected >默认皮肤</option>");

            }
            else
            {
                sbi.Append("<option value='' >默认皮肤</option>");
            }
            sbi.Append("</select> ");
        }
        Literal1.Text = sbi.ToString();
    }

    /// <summary>
    /// 获取
    /// </summary>
    /// <param name="srcPath"></param>
    /// <returns></returns>
    private List<string> getNextTest(string srcPath)
    {
        List<string> list = new List<string>();
        string[] fileNames = System.IO.Directory.GetFileSystemEntries(srcPath);
        foreach (string file in fileNames)
        {
            if (System.IO.Directory.Exists(file))
            {
                list.Add(file);
            }
        }
        return list;
    }

    /// <summary>
    /// 获取文件夹路径
    /// </summary>
    /// <returns></returns>
    private string getText()
    {
        return HttpContext.Current.Server.MapPath("/upfile/theme");
    }
    /// <summary>
    /// 保存皮肤
    /// </summary>
    private void TextAdd()
    {
        // Only a posted theme other than "-1" is stored. The success message is shown either way.
        if (Request.Form["theme"].ToString() != "-1")
        {

            // Settings live in the record with id 1. It is read again so the update starts from
            // the stored values.
            system = systems.GetModel(1);
            system.skintheme = Request.Form["theme"].ToString();
            systems.Update(system);
        }
        SetSuccess("设置成功");
    }
}
