using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace Maticsoft.DBUtility
{
    /// <summary>
    /// 数据访问基础类(基于SQL Server)
    /// 连接字符串取 appSettings 的 "ConnectionString",每次使用时读取。
    /// </summary>
    public static class DbHelperSQL
    {
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        internal static string connectionString
        {
            // This is null when the key is missing, and opening the connection then fails.
            get { return ConfigurationManager.AppSettings["ConnectionString"]; }
        }

        #region 执行简单SQL语句

        /// <summary>
        /// 执行SQL语句,返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                PrepareCommand(cmd, connection, SQLString, cmdParms);
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行一条计算查询结果语句,返回查询结果(object);结果为空时返回 null
        /// </summary>
        public static object GetSingle(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                PrepareCommand(cmd, connection, SQLString, cmdParms);
                object obj = cmd.ExecuteScalar();
                // DBNull (SQL NULL, e.g. max over an empty table) becomes null, so callers check a
                // single value.
                return obj == null || obj == DBNull.Value ? null : obj;
            }
        }

        /// <summary>
        /// 是否存在(语句返回 count,非 0 为存在)
        /// </summary>
        public static bool Exists(string strSql, params SqlParameter[] cmdParms)
        {
            object obj = GetSingle(strSql, cmdParms);
            // Convert.ToInt32 throws if the first column is not numeric.
            return obj != null && Convert.ToInt32(obj) != 0;
        }

        /// <summary>
        /// 取表中某字段的最大值(调用方用作刚插入记录的编号),无记录时为 0
        /// </summary>
        public static int GetMaxID(string FieldName, string TableName)
        {
            object obj = GetSingle("select max(" + FieldName + ") from " + TableName);
            // Example: ids 3 and 7 give 7; no rows gives NULL, which becomes 0.
            return obj == null ? 0 : Convert.ToInt32(obj);
        }

        /// <summary>
        /// 执行查询语句,返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand())
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                PrepareCommand(cmd, connection, SQLString, cmdParms);
                DataSet ds = new DataSet();
                da.Fill(ds, "ds");
                return ds;
            }
        }

        /// <summary>
        /// The caller owns the connection and the command and disposes them.
        /// </summary>
        internal static void PrepareCommand(SqlCommand cmd, SqlConnection conn, string cmdText, SqlParameter[] cmdParms)
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            // Always Text; callers that need a stored procedure set the type after this call.
            cmd.CommandType = CommandType.Text;
            if (cmdParms != null)
            {
                foreach (SqlParameter parameter in cmdParms)
                {
                    // ADO.NET does not send an input parameter whose Value is null and reports it
                    // as not supplied. DBNull sends SQL NULL.
                    if ((parameter.Direction == ParameterDirection.InputOutput || parameter.Direction == ParameterDirection.Input) &&
                        parameter.Value == null)
                    {
                        parameter.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(parameter);
                }
            }
        }

        #endregion

        #region 筛选与分页

        /// <summary>
        /// 按条件取记录:select fields from table [where filter] [order by orderBy]
        /// table 可以是表名、联接或 "(select ...) as t1" 子查询;filter 可自带 order by。
        /// </summary>
        public static DataTable SelectByFilter(string fields, string filter, string orderBy, string table)
        {
            int total;
            // Not paged, so pageIndex and pageSize are ignored and total stays 0.
            return Select(fields, filter, orderBy, 0, 0, table, false, out total);
        }

        /// <summary>
        /// 分页取记录,pageIndex 从 1 开始
        /// </summary>
        /// <param name="reserved1">保留(调用方均传空串)</param>
        /// <param name="reserved2">保留(调用方均传空串)</param>
        public static Pagers SelectByPager(string fields, string filter, string orderBy, int pageIndex, int pageSize, string table, string reserved1 = "", string reserved2 = "")
        {
            Pagers pagers = new Pagers();
            int total;
            pagers.MyData = Select(fields, filter, orderBy, pageIndex, pageSize, table, true, out total);
            pagers.TotalRecords = total;
            // Rounds up. Example: 21 rows with a page size of 10 gives 3 pages. 0 rows gives 0,
            // and pageSize 0 gives 0 with no division.
            pagers.TotalPage = pageSize > 0 ? (total + pageSize - 1) / pageSize : 0;
            // The requested value as given. Select treats values below 1 as page 1 only
            // internally.
            pagers.CurrentPage = pageIndex;
            return pagers;
        }

        /// <summary>
        /// 分页取记录,返回 DataSet(Tables[0] 为本页),totalCount 为符合条件的记录总数
        /// </summary>
        public static DataSet Page(int pageSize, int pageIndex, string tableName, string filter, string orderBy, string fields, out int totalCount)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(Select(fields, filter, orderBy, pageIndex, pageSize, tableName, true, out totalCount));
            return ds;
        }

        /// <summary>
        /// 分页取记录(注意参数次序:排序在条件之前),count 为记录总数
        /// </summary>
        public static DataTable GetDataTableByPager(int pageSize, int pageIndex, string orderBy, string filter, string tableName, ref int count)
        {
            // ref count is passed on as out, so its incoming value is ignored.
            return Select("*", filter, orderBy, pageIndex, pageSize, tableName, true, out count);
        }

        /// <summary>
        /// 取前 pageIndex*pageSize 条(select top N,SQL Server 2000 写法),跳过前面各页;
        /// 不依赖主键,适用于联接、子查询和不在字段列表中的排序列。
        /// </summary>
        private static DataTable Select(string fields, string filter, string orderBy, int pageIndex, int pageSize, string table, bool paged, out int total)
        {
            string where, order;
            // The count query cannot carry an order by, so any order by at the end of the filter
            // is split off here.
            SplitOrderBy(filter, orderBy, out where, out order);
            string from = " from " + table + (where.Length > 0 ? " where " + where : "");
            if (string.IsNullOrWhiteSpace(fields))
                fields = "*";
            total = 0;
            int skip = 0;
            string top = "";
            if (paged)
            {
                // Counts over the same from/where but without order by, which SQL Server rejects
                // in this aggregate.
                total = Convert.ToInt32(GetSingle("select count(*)" + from));
                // Page numbers below 1 are read as the first page.
                if (pageIndex < 1) pageIndex = 1;
                skip = (pageIndex - 1) * pageSize;
                // Example: page 3 of size 10 gives top 30 with skip 20, so rows 21 to 30 are kept.
                // The skipped rows are still read, so the cost grows with the page number.
                top = "top " + (skip + pageSize) + " ";
            }
            string sql = "select " + top + fields + from + (order.Length > 0 ? " order by " + order : "");
            // Named "ds", like the table Query fills.
            DataTable dt = new DataTable("ds");
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlDataAdapter da = new SqlDataAdapter(sql, connection))
            {
                if (paged)
                    da.Fill(skip, pageSize, dt);
                else
                    da.Fill(dt);
            }
            return dt;
        }

        /// <summary>
        /// RightToLeft finds the last order by. \b stops a match inside a longer word such as
        /// "border by".
        /// </summary>
        private static readonly Regex OrderByRegex = new Regex(@"\border\s+by\b", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);

        /// <summary>
        /// 条件串末尾自带的 order by(不在括号或引号内)从条件中分出,排在 orderBy 之前
        /// </summary>
        private static void SplitOrderBy(string filter, string orderBy, out string where, out string order)
        {
            where = (filter ?? "").Trim();
            order = (orderBy ?? "").Trim();
            // Masks a copy of the same length so the match index points into where. Text in quotes
            // or parentheses is blanked, so an order by inside a subquery or a literal is never
            // split.
            char[] masked = where.ToCharArray();
            int depth = 0;
            bool quoted = false;
            for (int i = 0; i < masked.Length; i++)
            {
                char c = masked[i];
                // A doubled quote '' toggles twice, so the quoted state stays correct.
                if (c == '\'') quoted = !quoted;
                else if (!quoted && c == '(') depth++;
                else if (!quoted && c == ')') depth--;
                // The closing parenthesis is blanked too, because depth has already dropped back
                // to 0 on it.
                if (quoted || depth > 0 || c == ')') masked[i] = ' ';
            }
            Match m = OrderByRegex.Match(new string(masked));
            if (!m.Success)
                return;
            string own = where.Substring(m.Index + m.Length).Trim();
            where = where.Substring(0, m.Index).Trim();
            // The filter's own ordering comes first. Example: filter "a=1 order by b" with orderBy
            // "c" gives where "a=1" and order "b,c".
            order = order.Length == 0 ? own : own + "," + order;
        }

        #endregion
    }
}
