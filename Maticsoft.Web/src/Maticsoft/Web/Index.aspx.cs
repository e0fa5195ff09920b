namespace Maticsoft.Web
{
    using Maticsoft.Model;
    using System;
    using System.Collections.Specialized;

    using tuanWeb;
    using Utils;

    public class Index : FBasePage
    {
        private NameValueCollection _system = new NameValueCollection();
        public SystemConfig sysmodel = new SystemConfig();

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="e">Page_Load事件参数</param>
        protected override void OnLoad(EventArgs e)
        {
            // Runs before the base load, so any redirect it issues happens before the base page's
            // own load work.
            this.GetRedirect();
            base.OnLoad(e);
        }

        /// <summary>
        /// Picks the page to render: the subscribe page when there is no current deal, otherwise a
        /// deal view.
        /// </summary>
        protected string output()
        {
            if (CurrentTeam != null)
            {
                // Multi-deal layouts apply only when Needmoretuan is 1 and the system settings
                // load; a null settings collection falls back to team_view.
                if (ASSystem.Needmoretuan == 1)
                {
                    this._system = this.sysmodel.GetSystem();
                    if (this._system != null)
                    {
                        if (this._system["moretuan"] == "1")
                        {
                            return WebSiteHelper.LoadPageString("~/UserControls/treemore2.aspx");
                        }
                        if (this._system["moretuan"] == "2")
                        {
                            return WebSiteHelper.LoadPageString("~/UserControls/treemore3.aspx");
                        }
                        // Any other "moretuan" value, including a missing one, gets this layout.
                        return WebSiteHelper.LoadPageString("~/UserControls/tuanmore.aspx");
                    }
                }


                return WebSiteHelper.LoadPageString("~/UserControls/team_view.aspx");
            }
            else return WebSiteHelper.LoadPageString("~/subscribe.aspx");
        }
    }
}
