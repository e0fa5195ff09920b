using System;
using System.Web;
using System.Web.SessionState;
using System.Data;
using Maticsoft.DBUtility;
using Maticsoft.BLL;
using Maticsoft.Model;
using System.Collections.Generic;
using System.Timers;
using System.Net;
using System.Text;
using Utils;

namespace tuan.Web
{
    /// <summary>
    /// Global 的摘要说明
    /// </summary>
    public class Global : HttpApplication
    {
        /// <summary>
        /// A single static timer for the whole process; Elapsed runs on a thread-pool thread.
        /// </summary>
        private static Timer timer = new Timer();
        public Global()
        {
        }

        protected void Application_Start(object sender, EventArgs e)
        {
            // 在应用程序启动时运行的代码
            UpdateDatabase();
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            timer.Interval = 60 * 1000;
            timer.Start();
        }

        /// <summary>
        /// 价格增加
        /// </summary>
        protected static void getUpdateValue()
        {
            Maticsoft.Model.Team team = new Maticsoft.Model.Team();
            Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();

            //修改价钱已经过了手动开始时间和结束时间
            string dt = DateTime.Now.ToString();
            List<Maticsoft.Model.Team> teams = new List<Maticsoft.Model.Team>();
            // Selects teams with manual update on, currently running, and with a positive
            // increment and interval.
            string sqlwhere = "Manualupdate=1 and  Begin_time<='" + dt + "' and End_time>='" + dt + "'  and update_value>0  and time_state>0 ";
            // Two statements in one batch: every minute time_interval drops by 1; teams that reach
            // 0 get update_value added to now_number and the interval reset to time_state. With
            // time_state 5 and update_value 3, now_number rises by 3 every 5 minutes.
            DbHelperSQL.Query("update team set time_interval=time_interval-1 where " + sqlwhere + ";update team set now_number=now_number+update_value,time_interval=time_state where time_interval<=0 and " + sqlwhere);
        }

        /// <summary>
        /// System.Timers.Timer suppresses exceptions from the handler, so a failed run is skipped
        /// until the next tick.
        /// </summary>
        private static void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            getUpdateValue();
        }

        //数据库更新
        private void UpdateDatabase()
        {
            try
            {
                // nowversion is the schema version this code expects; a missing or empty
                // siteversion is treated as current, so nothing is downloaded.
                decimal nowversion = 3.7M;//程序数据库版本
                decimal siteversion = nowversion;//更新数据库需要用到的版本，即当前数据库版本

                DataTable dt = DbHelperSQL.Query("select siteversion from [system] where id=1").Tables[0];
                if (dt.Rows.Count > 0 && dt.Rows[0][0].ToString() != string.Empty)
                {
                    siteversion = Convert.ToDecimal(dt.Rows[0][0]);
                }
                if (siteversion < nowversion)
                {
                    //下载更新数据库的脚本文件
                    WebClient wc = new WebClient();
                    wc.Encoding = Encoding.UTF8;

                    string s = wc.DownloadString((System.Configuration.ConfigurationManager.AppSettings["UpdateUrl"] ?? "http://update.example") + "/db.aspx?old=" + siteversion + "&new=" + nowversion);
                    //执行下载的数据库更新文件
                    if (WebSiteHelper.Restore(s))
                    {
                        DbHelperSQL.ExecuteSql("update [system] set siteversion=" + nowversion);
                    }
                }

            }
            catch (Exception e)
            {
            }
        }
        protected void Application_End(object sender, EventArgs e)
        {
            //  在应用程序关闭时运行的代码

        }

        protected void Application_Error(object sender, EventArgs e)
        {
            // 在出现未处理的错误时运行的代码

        }

        protected void Session_Start(object sender, EventArgs e)
        {
            // 在新会话启动时运行的代码
        }

        protected void Session_End(object sender, EventArgs e)
        {
            // 在会话结束时运行的代码。 
            // 注意: 只有在 Web.config 文件中的 sessionstate 模式设置为
            // InProc 时，才会引发 Session_End 事件。如果会话模式设置为 StateServer 
            // 或 SQLServer，则不会引发该事件。

        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

    }
}
