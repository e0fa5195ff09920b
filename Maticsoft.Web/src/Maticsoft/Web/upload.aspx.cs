using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using Utils;

namespace Maticsoft.Web
{
    /// <summary>
    /// 页面名称：upload
    /// 页面说明：编辑器(xheditor)的图片上传目标，文件字段 filedata；
    /// 图片存入 upLoad.Upload 给出的当日目录，回 {"err":"错误","msg":"图片地址"}，immediate=1 时地址前加 "!"
    /// </summary>
    public class upload : tuanWeb.BBasepage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string err = string.Empty;
            string msg = string.Empty;
            HttpPostedFile file = Request.Files["filedata"];
            // The extension is lower-cased so ".JPG" passes the list below. The null check comes
            // first because FileName cannot be read from a missing file.
            string ext = file == null ? string.Empty : Path.GetExtension(file.FileName).ToLower();
            if (file == null || file.ContentLength == 0)
            {
                err = "没有上传文件";
            }
            else if (Array.IndexOf(new string[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" }, ext) < 0)
            {
                err = "图片格式不正确！";
            }
            else if (file.ContentLength > 512000)
            {
                err = "请上传 512KB 以内的图片!";
            }
            else
            {
                string dirpath = new Maticsoft.Web.upLoad.Upload().setUpload();
                // The file name is the current tick count, in 100-nanosecond units, plus the
                // checked extension.
                string name = DateTime.Now.Ticks.ToString() + ext;
                file.SaveAs(Server.MapPath(dirpath) + name);
                msg = (Request.QueryString["immediate"] == "1" ? "!" : "") + dirpath + name;
            }
            Dictionary<string, string> json = new Dictionary<string, string>();
            json.Add("err", err);
            json.Add("msg", msg);
            // Clearing the response first keeps any page output out of the JSON. Response.End then
            // stops the page so nothing follows the JSON.
            Response.Clear();
            Response.Write(JsonHelper.GetJsonFromObject(json));
            Response.End();
        }
    }
}
