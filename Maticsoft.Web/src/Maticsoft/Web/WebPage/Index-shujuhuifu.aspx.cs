using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tuanWeb;
using Maticsoft.Model;
using Maticsoft.BLL;
using System.Data.OleDb;
using Utils;

namespace Maticsoft.Web.WebPage
{
    /// <summary>
    /// Restores the database from a file in ~/backup, deletes backup files, and lists the remaining
    /// files by time.
    /// </summary>
    public class Index_ShuJuHuiFu : tuanWeb.SystemBBasePage
    {
        protected UserControls_FooterControl FooterControl1;
        protected HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected Maticsoft.Web.WebPage.UserControls.Index Index1;

        protected bool backup = false;
        protected System.Data.DataRow[] files = null;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);


            //恢复数据备份
            if (Request["buttontype"] == "恢复")
            {
                // The posted file name is resolved inside ~/backup. A name that resolves outside
                // that folder becomes an empty path and falls through to the error message.
                System.String path = Helper.GetString(Request["filename"], string.Empty); //获取备份文件名
                path = GetBackupPath(path); //返回绝对路径
                if (path != string.Empty && File.Exists(path))
                {
                    // The restore uses the full file path, and the page then redirects so a
                    // refresh does not repeat the restore.
                    WebSiteHelper.Restore((object)path); //调用SQL的恢复(按文件恢复)
                    SetSuccess("恢复成功！");
                    Response.Redirect("~/webpage/index-shujuhuifu.aspx");
                    Response.End();
                }
                else
                {
                    SetError("请选择您要恢复的数据库文件");
                }
            }

            //删除数据
            System.String filename = Helper.GetString(Request["del"], string.Empty);
            // A missing file is silently ignored; the success message and redirect happen only
            // after an actual delete.
            if (filename != string.Empty)
            {
                System.String path = GetBackupPath(filename);
                if (File.Exists(path))
                {
                    File.Delete(path);
                    SetSuccess("删除备份文件:" + filename + "成功");
                    Response.Redirect("~/webpage/index-shujuhuifu.aspx");
                    Response.End();
                }
            }

            //显示备份文件
            files = FileHelper.GetFilesByTime(Server.MapPath("~/backup"));
        }

        /// <summary>
        /// Returns the full path of name inside ~/backup, or an empty string when the normalized
        /// path is not under that folder. For example, "..\web.config" or an absolute path on
        /// another drive gives an empty string.
        /// </summary>
        private string GetBackupPath(string name)
        {
            // The trailing separator keeps a sibling folder such as "backup2" from passing the
            // prefix check.
            string baseDir = Path.GetFullPath(Server.MapPath("~/backup")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, name));
            // The comparison ignores case, in line with Windows file names.
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                return string.Empty;
            }
            return fullPath;
        }
    }

}
