namespace Utils
{
    /// <summary>
    /// 管理范围
    /// </summary>
    public enum ManagerType
    {

        /// <summary>
        /// 获取full
        /// </summary>
        admin = 5,

        /// <summary>
        /// 获取help
        /// </summary>
        help = 2,

        /// <summary>
        /// 获取logistics
        /// </summary>
        logistics = 6,

        /// <summary>
        /// 获取market
        /// </summary>
        market = 4,

        /// <summary>
        /// 获取order
        /// </summary>
        order = 3,

        /// <summary>
        /// 获取team
        /// </summary>
        team = 1
    }
}
