using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace tuan.Web.UserControls
{
    /// <summary>
    /// 项目筛选：按项目名称、项目编号
    /// </summary>
    public partial class uc_TeamTitle : System.Web.UI.UserControl
    {
        protected TextBox txtTitle;
        protected TextBox txtId;

        /// <summary>
        /// Both values are trimmed; a blank box gives an empty string.
        /// </summary>
        public string Title
        {
            get { return txtTitle.Text.Trim(); }
        }

        public string Id
        {
            get { return txtId.Text.Trim(); }
        }
    }
}
