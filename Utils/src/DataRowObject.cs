using System;
using System.Data;

namespace Utils
{
    /// <summary>
    /// 数据行的包装：按列名取字符串或转换后的值（tuanDataBase.SqlExecDataRow 的返回类型）
    /// </summary>
    public class DataRowObject
    {
        private DataRow _row;

        public DataRowObject(DataRow row)
        {
            _row = row;
        }

        /// <summary>
        /// 列值的字符串形式，NULL 为空串
        /// </summary>
        public string this[string column]
        {
            get { return _row[column].ToString(); }
        }

        /// <summary>
        /// 列值转为整数，NULL 或无法转换时为 0
        /// </summary>
        public int ToInt(string column)
        {
            return Helper.GetInt(_row[column], 0);
        }

        /// <summary>
        /// 列值转为金额，NULL 或无法转换时为 0
        /// </summary>
        public decimal ToDecimal(string column)
        {
            return Helper.GetDecimal(_row[column], 0);
        }

        /// <summary>
        /// 列值转为时间，NULL 或无法转换时为 DateTime.MinValue
        /// </summary>
        public DateTime ToDateTime(string column)
        {
            return Helper.GetDateTime(_row[column], DateTime.MinValue);
        }
    }
}
