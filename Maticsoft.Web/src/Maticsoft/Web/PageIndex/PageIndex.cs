    namespace Maticsoft.Web.PageIndex
    {
        /// <summary>
        /// Plain numeric constants, not flags; changing a value changes it everywhere it's used.
        /// </summary>
        public enum PageIndex
        {
            pageIndex = 30,
            pageSum=5
        }
    }
