using System;

namespace Maticsoft.Web.UserControls
{
    /// <summary>
    /// 普通团购详情(~/UserControls/team_view.aspx，首页与 Team.aspx 执行)：
    /// 同热销详情，侧栏另有今日其他团购
    /// </summary>
    public class team_view : team_view_goods1
    {
        protected blockothers blockothers1;

        protected override void OnLoad(EventArgs e)
        {
            // Runs after the base load. A null CurrentTeam here throws on Id.
            base.OnLoad(e);
            blockothers1.UpdateView(CurrentTeam.Id);
        }
    }
}
