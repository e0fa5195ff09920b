namespace Utils
{
    /// <summary>
    /// 匹配显示位置
    /// </summary>
    public struct TextReplaceSpan
    {
        /// <summary>
        /// 匹配开始起始位置
        /// </summary>
        public int left;

        /// <summary>
        /// 匹配文本宽度
        /// </summary>
        public int right;

        /// <summary>
        /// 原文
        /// </summary>
        public string oldstr;

        /// <summary>
        /// 新文
        /// </summary>
        public string newstr;
    }
}
