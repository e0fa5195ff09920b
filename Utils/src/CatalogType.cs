
namespace Utils
{
    /// <summary>
    /// 栏目类型
    /// </summary>
    public enum CatalogType
    {
        /// <summary>
        /// 无栏目概念
        /// </summary>
        none = 0,
        /// <summary>
        /// 城市站
        /// </summary>
        city = 1,
        /// <summary>
        /// 城市站（同 city）
        /// </summary>
        City = city,
        /// <summary>
        /// 项目分类
        /// </summary>
        group = 2,
        /// <summary>
        /// 快递公司
        /// </summary>
        express = 3,
        /// <summary>
        /// 商家
        /// </summary>
        partner = 4,
        /// <summary>
        /// 公益平台
        /// </summary>
        aspublic = 5
    }
}
