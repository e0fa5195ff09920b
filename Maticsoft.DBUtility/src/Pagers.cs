using System.Data;

namespace Maticsoft.DBUtility
{
    /// <summary>
    /// 分页查询结果(DbHelperSQL.SelectByPager)
    /// </summary>
    public class Pagers
    {
        /// <summary>
        /// 本页数据
        /// </summary>
        public DataTable MyData { get; set; }
        /// <summary>
        /// 符合条件的记录总数
        /// </summary>
        public int TotalRecords { get; set; }
        /// <summary>
        /// 总页数
        /// </summary>
        public int TotalPage { get; set; }
        /// <summary>
        /// 当前页(从 1 开始)
        /// </summary>
        public int CurrentPage { get; set; }
    }
}
