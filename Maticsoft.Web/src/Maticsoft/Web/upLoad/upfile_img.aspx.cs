using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;
using System.Collections.Generic;
using System.IO;
namespace Maticsoft.Web.upLoad
{
    public class Upload : tuanWeb.BasePage
    {
        List<string> fileNames = new List<string>();
        string[] filenames;
        string[] names;
        //获取根目录下的子文件名
        private List<string> getNextTest(string srcPath)
        {
            List<string> dirsList = new List<string>();
            string[] file = Directory.GetFileSystemEntries(srcPath); //获取所有文件名称
            foreach (string item in file)
            {
                if (Directory.Exists(item))  //验证路径是否存在
                {
                    dirsList.Add(item);    //将存在的子文件名称赋值给数组
                }
            }
            return dirsList;
        }
        private String getText(string url)
        {
            //把虚拟路径转换成物理路径
            return HttpContext.Current.Server.MapPath(url);
        }
 
        /// <summary>
        /// Creates the team, year and MMdd folders level by level and returns the matching virtual
        /// path with a trailing slash. Example: a call on 3 May returns "/upfile/team/" + year +
        /// "/0503/".
        /// </summary>
        public string setUpload()
        {
            string url = "/upfile/team/";
            string arr = Server.MapPath("~/upfile/team/");    //组合子文件名称物理路径
            if (!Directory.Exists(arr)) 
            { 
                Directory.CreateDirectory(arr);
            }
            url += DateTime.Now.Year +"/";
            arr += DateTime.Now.Year +"/";
            if (!Directory.Exists(arr))
            {
                Directory.CreateDirectory(arr);

            }
            arr += DateTime.Now.ToString("MMdd");
            if (!Directory.Exists(arr))
            {
                Directory.CreateDirectory(arr);

            }
            return url + DateTime.Now.ToString("MMdd")+"/";
        }

    }
}
