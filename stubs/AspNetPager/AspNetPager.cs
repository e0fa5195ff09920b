// Stand-in for the third-party pager control Wuqi.Webdiyer.AspNetPager (AspNetPager.dll), which
// the pages declare in their markup and code. Only the members the pages use: RecordCount,
// PageSize, CurrentPageIndex (1-based), AlwaysShow and the events PageChanging (with
// PageChangingEventArgs.NewPageIndex) and PageChanged. It renders first/previous/numbered/next/last
// page links that post back to the control; a click raises PageChanging, then, unless cancelled,
// moves CurrentPageIndex to the new page and raises PageChanged.
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    /// <summary>
    /// 页索引改变前事件的处理方法
    /// </summary>
    public delegate void PageChangingEventHandler(object src, PageChangingEventArgs e);

    /// <summary>
    /// 页索引改变前事件的数据
    /// </summary>
    public class PageChangingEventArgs : CancelEventArgs
    {
        private readonly int _newpageindex;

        public PageChangingEventArgs(int newPageIndex)
        {
            _newpageindex = newPageIndex;
        }

        /// <summary>
        /// 将要显示的页的索引（从1开始）
        /// </summary>
        public int NewPageIndex
        {
            get { return _newpageindex; }
        }
    }

    /// <summary>
    /// 分页控件：显示页码链接，点击后回发并引发 PageChanging、PageChanged 事件
    /// </summary>
    public class AspNetPager : WebControl, INamingContainer, IPostBackEventHandler
    {
        private static readonly object EventPageChanging = new object();
        private static readonly object EventPageChanged = new object();
        private const int NumericButtonCount = 10;

        /// <summary>
        /// 总记录数
        /// </summary>
        public int RecordCount
        {
            get { object o = ViewState["RecordCount"]; return o == null ? 0 : (int)o; }
            set { ViewState["RecordCount"] = value; }
        }

        /// <summary>
        /// 每页记录数，默认10
        /// </summary>
        public int PageSize
        {
            get { object o = ViewState["PageSize"]; return o == null ? 10 : (int)o; }
            set { ViewState["PageSize"] = value; }
        }

        /// <summary>
        /// 当前页索引（从1开始；小于1时为第一页，大于总页数时为最后一页）
        /// </summary>
        public int CurrentPageIndex
        {
            get
            {
                object o = ViewState["CurrentPageIndex"];
                int index = o == null ? 1 : (int)o;
                int count = PageCount;
                if (count > 0 && index > count)
                {
                    index = count;
                }
                return index < 1 ? 1 : index;
            }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        /// <summary>
        /// 只有一页时是否仍然显示分页控件
        /// </summary>
        public bool AlwaysShow
        {
            get { object o = ViewState["AlwaysShow"]; return o != null && (bool)o; }
            set { ViewState["AlwaysShow"] = value; }
        }

        private int PageCount
        {
            get
            {
                int size = PageSize < 1 ? 1 : PageSize;
                return (RecordCount + size - 1) / size;
            }
        }

        /// <summary>
        /// 页索引改变前发生（可取消）
        /// </summary>
        public event PageChangingEventHandler PageChanging
        {
            add { Events.AddHandler(EventPageChanging, value); }
            remove { Events.RemoveHandler(EventPageChanging, value); }
        }

        /// <summary>
        /// 页索引改变后发生
        /// </summary>
        public event EventHandler PageChanged
        {
            add { Events.AddHandler(EventPageChanged, value); }
            remove { Events.RemoveHandler(EventPageChanged, value); }
        }

        protected virtual void OnPageChanging(PageChangingEventArgs e)
        {
            PageChangingEventHandler handler = (PageChangingEventHandler)Events[EventPageChanging];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnPageChanged(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[EventPageChanged];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
            int newIndex;
            if (!int.TryParse(eventArgument, out newIndex))
            {
                return;
            }
            PageChangingEventArgs args = new PageChangingEventArgs(newIndex);
            OnPageChanging(args);
            if (!args.Cancel)
            {
                CurrentPageIndex = newIndex;
                OnPageChanged(EventArgs.Empty);
            }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (PageCount > 1 || AlwaysShow)
            {
                base.Render(writer);
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int count = PageCount;
            int current = CurrentPageIndex;
            RenderLink(writer, 1, "首页", current > 1);
            RenderLink(writer, current - 1, "上一页", current > 1);
            int start = Math.Max(1, current - NumericButtonCount / 2);
            int end = Math.Min(count, start + NumericButtonCount - 1);
            for (int i = start; i <= end; i++)
            {
                RenderLink(writer, i, i.ToString(), i != current);
            }
            RenderLink(writer, current + 1, "下一页", current < count);
            RenderLink(writer, count, "尾页", current < count);
        }

        /// <summary>
        /// 输出一个回发到本控件的页码链接；不可用时只输出文字
        /// </summary>
        private void RenderLink(HtmlTextWriter writer, int pageIndex, string text, bool enabled)
        {
            if (enabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Href,
                    Page.ClientScript.GetPostBackClientHyperlink(this, pageIndex.ToString(), true));
                writer.RenderBeginTag(HtmlTextWriterTag.A);
            }
            else
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
            }
            writer.WriteEncodedText(text);
            writer.RenderEndTag();
            writer.Write(" ");
        }
    }
}
