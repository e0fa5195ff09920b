using System;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Web;
using System.IO;
using System.Threading;

namespace Utils
{
    public class NetHelper
    {
        public static string RequestUrl(string url)
        {
            string ret = string.Empty;
            int nCount = 0;
            while (true)
            {
                try
                {
                    System.Net.WebClient wc=new System.Net.WebClient();
                    ret = wc.DownloadString(url);
                    break;
                }
                catch(Exception ex)
                {
                    Thread.Sleep(500);
                    nCount++;
                    // The first failure makes nCount 1, so after the fourth failed attempt it is 4
                    // and the empty string is returned; there is a 500 ms pause after every
                    // failure, including the last.
                    if (nCount > 3)
                    {
                        return ret;
                    }
                }
            }
            return ret;
        }

    }
}

namespace Utils
{
    /// <summary>
    /// 解析模板的辅助工具
    /// </summary>
    public class TemplateHelper
    {
        public static string Create_Template(string path)
        {
            string message = string.Empty;
            string fullpath = HttpContext.Current.Server.MapPath(path);
            if (Directory.Exists(fullpath))
            {
            }

            if (File.Exists(fullpath))
            {
                // Files whose name starts with an underscore are left untouched.
                if (Path.GetFileName(fullpath).IndexOf("_") == 0)
                {
                    return message;
                }
                string text = File.ReadAllText(fullpath);
                // Tags like {if a<=b} become <%if(a<=b){%>; both sides must be single word tokens,
                // and a lone = passes through unchanged.
                Regex r = new Regex("\\{\\s*if (\\w+?\\s*(<|<=|(=)|(==)|>=|>)\\s*\\w+?)\\s*\\}");
                text = r.Replace(text, "<%if($1){%>");
                r = new Regex("\\{\\s*/if\\s*\\}");
                text = r.Replace(text, "<%}%>");


                // {loop i=1 to n} becomes <%for(int i=1;i<=n;i++){%>, so the upper bound is
                // inclusive and runs n times from 1.
                r = new Regex("\\{\\s*loop\\s+(\\w+)=(\\w+)\\s+to\\s+(\\w+)\\s*\\}");
                text = r.Replace(text, "<%for(int $1=$2;$1<=$3;$1++){%>");

                r = new Regex("{\\s*/loop\\s*\\}");
                text = r.Replace(text, "<%}%>");
            }
            return message;
        }
    }
}

namespace Utils
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Configuration;
    using System.Collections.Generic;

    /// <summary>
    /// 数据访问类
    /// </summary>
    public class tuanDataBase : IDisposable
    {
        private bool _isopen = false;
        private bool _istransction = false;

        private SqlConnection _sqlconn = null;
        private SqlTransaction _sqltran = null;
        private string connstr = ConfigurationManager.AppSettings["ConnectionString"];

        List<SqlCommand> commands = new List<SqlCommand>();
        private bool commit = false;


        /// <summary>
        /// The connection opens here, so each instance should be disposed. In transactional mode
        /// IsOpen stays false although the connection is open.
        /// </summary>
        public tuanDataBase(bool istransction)
        {
            _sqlconn = new SqlConnection(connstr);
            _istransction = istransction;
            if (istransction)
            {
                _sqlconn.Open();
                _sqltran = _sqlconn.BeginTransaction();
            }
            else
            {
                _sqlconn.Open();
                _isopen = true;
            }
        }

        /// <summary>
        /// Only sets a flag; the real commit happens in Dispose.
        /// </summary>
        public void Commit()
        {
            commit = true;
        }

        /// <summary>
        /// Rolls back unless Commit() was called first, so a using block that ends by exception
        /// never commits. If the commit throws, a rollback is tried instead, the connection is still
        /// closed and the error is thrown on.
        /// </summary>
        public void Dispose()
        {
            if (_istransction)
            {
                if (commit)
                {
                    try
                    {
                        _sqltran.Commit();
                    }
                    catch
                    {
                        try
                        {
                            _sqltran.Rollback();
                        }
                        finally
                        {
                            _sqlconn.Close();
                        }
                        throw;
                    }
                }
                else
                {
                    _sqltran.Rollback();
                   
                }
            }
            _sqlconn.Close();
        }


        public bool IsOpen
        {
            get { return _isopen; }
        }

        public bool IsTransction
        {
            get { return _istransction; }
        }

        public  int SqlExec(string sqlstr)
        {
            SqlCommand cmd = new SqlCommand(sqlstr, _sqlconn);
            if (IsTransction)
            {
                // With a transaction pending on the connection, SqlClient rejects any command
                // whose Transaction is not set, so every query method assigns it.
                cmd.Transaction = _sqltran;
            }
            int res = cmd.ExecuteNonQuery();
            return res;
        }

        public int SqlExec(string sqlstr, SqlParameter[] sp)
        {
            SqlCommand cmd = new SqlCommand(sqlstr, _sqlconn);
            if (IsTransction)
            {
                cmd.Transaction = _sqltran;
            }
            cmd.Parameters.Clear();
            for (int i = 0; i < sp.Length; i++)
            {
                cmd.Parameters.Add(sp[i]);
            }
            int res = cmd.ExecuteNonQuery();
            // Detaching the parameters lets the same SqlParameter objects be added to another
            // command, since one may belong to only one collection.
            cmd.Parameters.Clear();
            return res;
        }

        public int SqlExec(string sqlstr, List<SqlParameter> sp)
        {
            SqlCommand cmd = new SqlCommand(sqlstr, _sqlconn);
            if (IsTransction)
            {
                cmd.Transaction = _sqltran;
            }
            for (int i = 0; i < sp.Count; i++)
            {
                cmd.Parameters.Add(sp[i]);
            }

            int res = cmd.ExecuteNonQuery();
            return res;
        }

        /// <summary>
        /// 返回数据类
        /// </summary>
        /// <param name="sqlstr">返回查询结果的sql语句</param>
        /// <returns></returns>
        public DataRowObject SqlExecDataRow(string sqlstr)
        {
            DataRowObject drow = null;
            DataSet ds = new DataSet();

            SqlCommand cmd = new SqlCommand(sqlstr, _sqlconn);
            if (IsTransction)
            {
                cmd.Transaction = _sqltran;
            }
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(ds);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // Only the first row of the first result set is wrapped; with no rows the method
                // returns null.
                drow = new DataRowObject(ds.Tables[0].Rows[0]);
            }
            return drow;
        }

        public DataRowObject SqlExecDataRow(string sqlstr, SqlParameter[] sp)
        {
            DataRowObject drow = null;
            DataSet ds = new DataSet();

            SqlCommand cmd = new SqlCommand(sqlstr, _sqlconn);

            if (IsTransction)
            {
                cmd.Transaction = _sqltran;
            }
            for (int i = 0; i < sp.Length; i++)
            {
                cmd.Parameters.Add(sp[i]);
            }

            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(ds);

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                drow = new DataRowObject(ds.Tables[0].Rows[0]);
            }
            return drow;
        }

        public DataTable SqlExecDatatable(string sqlstr)
        {
            DataSet ds = new DataSet();

            SqlCommand cmd = new SqlCommand(sqlstr, _sqlconn);

            if (IsTransction)
            {
                cmd.Transaction = _sqltran;
            }

            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(ds);

            // At least one result set is expected; with none, Tables[0] throws.
            return ds.Tables[0];
        }

        public DataTable SqlExecDatatable(string sqlstr, List<SqlParameter> sp)
        {
            DataSet ds = new DataSet();

            SqlCommand cmd = new SqlCommand(sqlstr, _sqlconn);

            if (IsTransction)
            {
                cmd.Transaction = _sqltran;
            }
            for (int i = 0; i < sp.Count; i++)
            {
                cmd.Parameters.Add(sp[i]);
            }

            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(ds);

            return ds.Tables[0];
        }


        public DataTable SqlExecDatatable(string sqlstr, SqlParameter[] sp)
        {
            DataSet ds = new DataSet();

            SqlCommand cmd = new SqlCommand(sqlstr, _sqlconn);

            if (IsTransction)
            {
                cmd.Transaction = _sqltran;
            }
            for (int i = 0; i < sp.Length; i++)
            {
                cmd.Parameters.Add(sp[i]);
            }

            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(ds);

            return ds.Tables[0];
        }



    }
}
