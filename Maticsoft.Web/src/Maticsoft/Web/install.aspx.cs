using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Maticsoft.Web
{
    public class install : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected string installInfo = string.Empty;
        protected bool showbutton = true;

        /// <summary>
        /// Installer page. It checks write access, and on postback it tests the database login,
        /// writes the connection string into database.config and runs db.sql. It then leaves
        /// install.ok so that later requests are refused.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            string path = Server.MapPath("~/db/");
            string ok = path + "install.ok";
            string db = path + "db.sql";
            if (System.IO.File.Exists(ok))
            {
                Response.Write("请先使用FTP删除掉db目录下的install.ok文件在进行安装");
                // Response.End aborts the request, so nothing below runs while install.ok exists.
                Response.End();
            }

            installInfo = "1.请确保站点目录有来宾账号的读取权限，users组账号的修改权限";

            string dirpath = Server.MapPath("~/testdirect");
            string filepath = Server.MapPath("~/testfile.txt");
            // Creating and removing a directory and a file under the site root shows that the
            // worker account can write there. Any failure hides the install button.
            try
            {
                if (System.IO.Directory.Exists(dirpath))
                {
                    System.IO.Directory.Delete(dirpath);
                }

                System.IO.Directory.CreateDirectory(dirpath);
                System.IO.Directory.Delete(dirpath);

                System.IO.File.WriteAllText(filepath, "test");
                System.IO.File.Delete(filepath);
                installInfo += "<br>";
            }
            catch
            {
                installInfo += "<span style='color:#FF0000;'>失败,没有权限</span><br>";
                showbutton = false;
            }

            if (this.Page.IsPostBack)
            {
                string dbhost = Request["host"];
                string uid = Request["user"];
                string pwd = Request["pass"];
                string dbname = Request["name"];
                if (dbhost == string.Empty || uid == string.Empty || pwd == string.Empty || dbname == string.Empty)
                {
                    SetError("您输入的信息不完整，请重试");
                }
                else
                {
                  
                    bool installed = true;
                    string cstr = "server={0};database={1};uid={2};pwd={3}";
                    string dbconnection = string.Format(cstr,dbhost,dbname,uid,pwd);
                    using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(dbconnection))
                    {
                        string tips = string.Empty;
                        // tips is reassigned before each step, so the catch reports which step
                        // failed together with the exception message.
                        try
                        {
                            tips = "数据库连接失败";
                            connection.Open();


                            tips = "当前数据库用户没有权限创建表";
                            // A throwaway table is created and dropped to show the login may
                            // create tables before any configuration is written.
                            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("IF EXISTS (SELECT name FROM sysobjects WHERE name = 'a' AND type = 'U')DROP table a;create table a(id int not null default 0);drop table a;", connection);
                            cmd.ExecuteNonQuery();

                            tips = "数据库配置文件读取失败，可能没有读取权限。请确认database.config拥有users组的修改权限";
                            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                            doc.Load(Server.MapPath("~/database.config"));
                            System.Xml.XmlNode node = doc.SelectSingleNode("//appSettings/add[@key='ConnectionString']");
                            if (node != null)
                            {
                                node.Attributes["value"].Value = dbconnection;
                            }
                            else
                            {
                                SetError("安装错误");
                                // Returning here also skips the redirect below, so the page
                                // re-renders with the error.
                                return;
                            }

                            tips = "数据库配置文件写入失败，可能没有写入权限。请确认database.config拥有users组的修改权限";
                            doc.Save(Server.MapPath("~/database.config"));

                            tips = "数据库安装文件读取失败";
                            string sql = System.IO.File.ReadAllText(db, System.Text.Encoding.UTF8);
                            // Batches in db.sql are separated by a line break followed by a
                            // semicolon. For example, "CREATE ...\r\n;INSERT ..." gives two
                            // batches, while a semicolon inside a line does not split.
                            string[] sqlArry = sql.Split(new string[] { "\r\n;" }, StringSplitOptions.RemoveEmptyEntries);

                            tips = "数据库安装失败";
                            for (int i = 0; i < sqlArry.Length; i++)
                            {
                                cmd = new System.Data.SqlClient.SqlCommand(sqlArry[i], connection);
                                sql = sqlArry[i];
                                cmd.ExecuteNonQuery();
                            }


                            // install.ok is written only after every batch has succeeded.
                            System.IO.File.WriteAllText(ok, "删除此文件就能安装啦");
                            // Changing a file in bin makes ASP.NET restart the application, so the
                            // new connection string is picked up.
                            string path1 = Server.MapPath("~/bin/installok.ok");
                            System.IO.File.WriteAllText(path1, "ok");
                            System.IO.File.Delete(path1);
                        }
                        catch (Exception y)
                        {
                            installed = false;
                            SetError(tips + "<br>" + y.Message);
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                  
                    // installed becomes false after any exception, so the error is shown instead
                    // of redirecting.
                    if (installed)
                    {
                        Response.Redirect("~/index.aspx");
                        Response.End();
                    }
                }
            }
        }

        public void SetError(string errtext)
        {
            installInfo = errtext;
        }
    }
}
