// Stand-in for DevExpress.XtraTab (not served): the tab control and page as thin subclasses of
// TabControl and TabPage, with the selected-page members and event the screens use.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage shownPage;

        public XtraTabControl() { Appearance = new AppearanceObject(this); }

        public new AppearanceObject Appearance { get; }

        /// <summary>
        /// Only stored in this stub; in DevExpress, setting it to False hides the row of tab
        /// headers.
        /// </summary>
        public DefaultBoolean ShowTabHeader { get; set; } = DefaultBoolean.Default;

        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set => SelectedTab = value;
        }

        public int SelectedTabPageIndex
        {
            get => SelectedIndex;
            set => SelectedIndex = value;
        }

        public void BeginInit() { }
        public void EndInit() { }

        public event TabPageChangedEventHandler SelectedPageChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var prev = shownPage;
            shownPage = SelectedTabPage;
            if (prev != shownPage)
                SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, shownPage));
        }
    }

    public class XtraTabPage : TabPage
    {
        public XtraTabPage()
        {
            ImageOptions = new ImageOptions();
        }

        public ImageOptions ImageOptions { get; }
    }
}
