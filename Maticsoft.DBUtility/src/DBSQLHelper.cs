using System.Data;
using System.Data.SqlClient;

namespace Maticsoft.DBUtility
{
    /// <summary>
    /// 数据库操作类(单例 Current),连接字符串同 DbHelperSQL
    /// </summary>
    public class DBSQLHelper
    {
        /// <summary>
        /// 命令类型
        /// </summary>
        public enum QueryType
        {
            Text,
            Procedure
        }

        /// <summary>
        /// The instance holds no fields, so one shared instance can serve every caller.
        /// </summary>
        private static readonly DBSQLHelper current = new DBSQLHelper();

        /// <summary>
        /// 当前实例
        /// </summary>
        public static DBSQLHelper Current
        {
            get { return current; }
        }

        /// <summary>
        /// 执行SQL语句,返回第一行第一列(为空时返回 null)
        /// </summary>
        public object ExecuteScalar(string sql)
        {
            return DbHelperSQL.GetSingle(sql);
        }

        /// <summary>
        /// 执行SQL语句,返回DataSet
        /// </summary>
        public DataSet ExecuteDataset(string sql)
        {
            object[] parameters = null;
            // A plain text command with no parameters; it is passed by ref only because the
            // overload takes ref.
            return ExecuteDataset(sql, QueryType.Text, ref parameters);
        }

        /// <summary>
        /// 执行SQL语句或存储过程(参数为 SqlParameter,输出参数的值回写在其中),返回DataSet
        /// </summary>
        public DataSet ExecuteDataset(string commandText, QueryType type, ref object[] parameters)
        {
            SqlParameter[] cmdParms = null;
            if (parameters != null)
            {
                cmdParms = new SqlParameter[parameters.Length];
                // CopyTo throws InvalidCastException if any element is not a SqlParameter. The
                // copy holds the same objects, so output values show through parameters.
                parameters.CopyTo(cmdParms, 0);
            }
            using (SqlConnection connection = new SqlConnection(DbHelperSQL.connectionString))
            using (SqlCommand cmd = new SqlCommand())
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                DbHelperSQL.PrepareCommand(cmd, connection, commandText, cmdParms);
                // PrepareCommand always sets Text, so the procedure type must be set after it.
                if (type == QueryType.Procedure)
                    cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = new DataSet();
                da.Fill(ds);
                // Detaches the parameters so they can be added to another command; a SqlParameter
                // cannot be in two collections at once.
                cmd.Parameters.Clear();
                return ds;
            }
        }
    }
}
