/*
 * Implements a page container in which only the selected page is visible, plus a variant with a
 * list of page titles on the left. The Pages collection routes every insert, remove, clear and
 * replace through OnPagesChanged. That method keeps Controls, page bounds, visibility and
 * selection in step. A Page added to or removed from Controls directly is routed back into Pages,
 * and the Contains checks stop the two paths from looping. SelectedPage raises a cancellable
 * SelectedPageChanging before it switches. ListPageControl rebuilds its list after every page,
 * title or selection change.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SolvoZa
{
    /// <summary>
    /// Страница PageControl
    /// </summary>
    [ToolboxItem(false)]
    public class Page : Panel
    {
        public int Index
        {
            get
            {
                var owner = Parent as PageControl;
                // Index is -1 when the page's parent is not a PageControl.
                return owner == null ? -1 : owner.Pages.IndexOf(this);
            }
        }
    }

    public class PageEventArgs : EventArgs
    {
        public Page Page { get; private set; }

        public PageEventArgs(Page page)
        {
            Page = page;
        }
    }

    public class PageCancelEventArgs : CancelEventArgs
    {
        public Page Page { get; private set; }

        public PageCancelEventArgs(Page page)
        {
            Page = page;
        }
    }

    /// <summary>
    /// Набор страниц, из которых видна только выбранная
    /// </summary>
    [Designer(typeof(Design.PageControlDesigner))]
    public class PageControl : Control
    {
        public class PageCollection : Collection<Page>
        {
            readonly PageControl _owner;

            internal PageCollection(PageControl owner)
            {
                _owner = owner;
            }

            protected override void InsertItem(int index, Page page)
            {
                // Inserting a page that is already present moves it. Once it is removed from its
                // old slot, a later target shifts down by one: in [A,B,C,D], inserting B at 3
                // gives index 2 and the result [A,C,B,D]. The base removal skips OnPagesChanged,
                // so no PageRemoved event fires for the move.
                int current = IndexOf(page);
                if (current >= 0)
                {
                    base.RemoveItem(current);
                    if (current < index)
                        index--;
                }
                // The index is clamped to [0, Count], so an out-of-range insert lands at the start
                // or the end instead of throwing.
                base.InsertItem(Math.Max(0, Math.Min(index, Count)), page);
                _owner.OnPagesChanged(page, true);
            }

            protected override void RemoveItem(int index)
            {
                Page page = this[index];
                base.RemoveItem(index);
                _owner.OnPagesChanged(page, false);
            }

            protected override void ClearItems()
            {
                // Pages are removed one at a time from the end, so each removal goes through
                // OnPagesChanged and fires PageRemoved.
                while (Count > 0)
                    RemoveItem(Count - 1);
            }

            protected override void SetItem(int index, Page page)
            {
                // Replacing is a remove followed by an insert, so the old page gets the removal
                // handling and the new page gets the addition handling.
                RemoveItem(index);
                InsertItem(index, page);
            }
        }

        Page _selectedPage;

        public PageControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Pages = new PageCollection(this);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PageCollection Pages { get; private set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Page SelectedPage
        {
            get { return _selectedPage; }
            set
            {
                // Re-selecting the current page, or selecting a page that is not in Pages, is
                // ignored. Null is allowed and hides every page.
                if (value == _selectedPage || (value != null && !Pages.Contains(value)))
                    return;
                var e = new PageCancelEventArgs(value);
                // A handler can veto the switch by setting Cancel. The field and page visibility
                // change only after all handlers have run.
                SelectedPageChanging?.Invoke(this, e);
                if (e.Cancel)
                    return;
                _selectedPage = value;
                foreach (Page page in Pages)
                    page.Visible = page == value;
                OnSelectedPageChanged(EventArgs.Empty);
            }
        }

        public event EventHandler<PageEventArgs> PageRemoved;

        public event EventHandler<PageCancelEventArgs> SelectedPageChanging;

        protected virtual Rectangle PageBounds
        {
            get { return ClientRectangle; }
        }

        protected virtual void OnSelectedPageChanged(EventArgs e)
        {
        }

        protected virtual void OnPagesChanged(Page page, bool added)
        {
            if (added)
            {
                if (page.Parent != this)
                    Controls.Add(page);
                page.Bounds = PageBounds;
                // A new page stays hidden unless it is already selected. When nothing is selected,
                // the added page becomes the selection.
                page.Visible = page == _selectedPage;
                if (_selectedPage == null)
                    SelectedPage = page;
            }
            else
            {
                Controls.Remove(page);
                if (page == _selectedPage)
                {
                    // Clearing the field first means that if a handler cancels the switch, the
                    // selection ends up null rather than pointing at the removed page. The first
                    // remaining page, or null when none remain, is selected next.
                    _selectedPage = null;
                    SelectedPage = Pages.FirstOrDefault();
                }
                PageRemoved?.Invoke(this, new PageEventArgs(page));
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            var page = e.Control as Page;
            // A Page placed into Controls directly, for example by the designer, joins Pages. The
            // Contains check skips pages that Pages itself has just added.
            if (page != null && !Pages.Contains(page))
                Pages.Add(page);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            var page = e.Control as Page;
            if (page != null && Pages.Contains(page))
                Pages.Remove(page);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            // Every page is resized to PageBounds on each layout, so a derived class that narrows
            // PageBounds also moves its pages.
            foreach (Page page in Pages)
                page.Bounds = PageBounds;
            base.OnLayout(levent);
        }
    }

    /// <summary>
    /// PageControl с перечнем заголовков страниц слева
    /// </summary>
    public class ListPageControl : PageControl
    {
        readonly ListBox _list;
        /// <summary>
        /// The flag is set while UpdateList rebuilds the list, so the SelectedIndexChanged events
        /// that the rebuild raises do not feed back into SelectedPage.
        /// </summary>
        bool _updating;

        public ListPageControl()
        {
            _list = new ListBox
            {
                Dock = DockStyle.Left,
                Width = 170,
                DrawMode = DrawMode.OwnerDrawFixed,
                IntegralHeight = false
            };
            _list.DrawItem += DrawListItem;
            _list.SelectedIndexChanged += (sender, e) =>
            {
                if (!_updating && _list.SelectedIndex >= 0)
                    SelectedPage = Pages[_list.SelectedIndex];
            };
            Controls.Add(_list);
        }

        public int ListBoxItemHeight
        {
            get { return _list.ItemHeight; }
            set { _list.ItemHeight = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get { return IndexOfSelectedPage(); }
            set
            {
                if (value >= 0 && value < Pages.Count)
                    SelectedPage = Pages[value];
            }
        }

        int IndexOfSelectedPage()
        {
            return SelectedPage == null ? -1 : Pages.IndexOf(SelectedPage);
        }

        protected override Rectangle PageBounds
        {
            get
            {
                Rectangle r = ClientRectangle;
                // Pages start 6 pixels to the right of the list. Their width is clamped at zero,
                // so a control narrower than 176 pixels (170 + 6) gives the pages zero width.
                int left = _list.Width + 6;
                return new Rectangle(left, 0, Math.Max(0, r.Width - left), r.Height);
            }
        }

        void DrawListItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // The index is -1 when an empty list is painted. The background and focus rectangle
            // are still drawn, and any text is indented 6 pixels.
            if (e.Index >= 0)
                TextRenderer.DrawText(e.Graphics, _list.Items[e.Index].ToString(), e.Font,
                    new Rectangle(e.Bounds.X + 6, e.Bounds.Y, e.Bounds.Width - 6, e.Bounds.Height), e.ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            e.DrawFocusRectangle();
        }

        void UpdateList()
        {
            _updating = true;
            _list.Items.Clear();
            foreach (Page page in Pages)
                _list.Items.Add(page.Text);
            _list.SelectedIndex = IndexOfSelectedPage();
            _updating = false;
        }

        protected override void OnPagesChanged(Page page, bool added)
        {
            // Unsubscribing before subscribing keeps a re-added page from getting a second handler
            // and leaves a removed page with none.
            page.TextChanged -= PageTextChanged;
            if (added)
                page.TextChanged += PageTextChanged;
            base.OnPagesChanged(page, added);
            // The list is rebuilt after the base class has updated the selection, so the
            // highlighted row matches the new SelectedPage.
            UpdateList();
        }

        void PageTextChanged(object sender, EventArgs e)
        {
            UpdateList();
        }

        protected override void OnSelectedPageChanged(EventArgs e)
        {
            base.OnSelectedPageChanged(e);
            UpdateList();
        }
    }
}
