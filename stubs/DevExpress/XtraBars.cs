// Stand-in for DevExpress WinForms bars (DevExpress.XtraBars), which cannot be had here: a bar is a
// ToolStrip in its dock control, a popup menu a ContextMenuStrip; their buttons raise ItemClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container) { container.Add(this); }
        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public List<BarItem> Items { get; } = new List<BarItem>();
        public Control Form { get; set; }
        public object Images { get; set; }
        public Bar MainMenu { get; set; }
        public int MaxItemId { get; set; }

        /// <summary>
        /// This stub shows no images: the ImageCollection stub gives null for every index, while
        /// DevExpress returns the collection's image at that index.
        /// </summary>
        internal Image GetImage(int index) => index < 0 ? null : (Images as ImageCollection)?[index];

        public void BeginInit() { }

        /// <summary>Puts each bar as a ToolStrip into the dock control of its side.</summary>
        public void EndInit()
        {
            foreach (var bar in Bars)
            {
                var dock = DockControls.FirstOrDefault(d => d.Dock.ToString() == bar.DockStyle.ToString());
                if (dock == null) continue;
                var strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, Text = bar.Text };
                strip.Items.AddRange(bar.LinksPersistInfo.Select(l => l.Item.CreateLink(this, false)).ToArray());
                dock.Controls.Add(strip);
            }
        }
    }

    public class BarDockControl : Panel
    {
        public BarManager Manager { get; set; }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        /// <summary>
        /// These options are only stored here and change nothing; in DevExpress they govern bar
        /// customization, drag borders and whole-row use.
        /// </summary>
        public OptionsBar OptionsBar { get; } = new OptionsBar();
        public string Text { get; set; }
    }

    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class BarItemImageOptions
    {
        internal Action Changed;
        private int _index = -1;
        public int ImageIndex { get => _index; set { _index = value; Changed?.Invoke(); } }
    }

    /// <summary>A command shown as a button in each bar or menu that links it.</summary>
    public class BarItem : Component
    {
        private readonly List<ToolStripItem> _links = new List<ToolStripItem>();
        private string _caption;
        private bool _enabled = true;
        private BarManager _manager;

        public BarItem() { ImageOptions.Changed = Update; }
        public string Caption { get => _caption; set { _caption = value; Update(); } }
        public bool Enabled { get => _enabled; set { _enabled = value; Update(); } }
        public int Id { get; set; }
        public string Name { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public event ItemClickEventHandler ItemClick;

        public void PerformClick()
        {
            if (_enabled) ItemClick?.Invoke(this, new ItemClickEventArgs());
        }

        internal ToolStripItem CreateLink(BarManager manager, bool inMenu)
        {
            _manager = manager;
            ToolStripItem link = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.ImageAndText };
            link.Click += (s, e) => PerformClick();
            _links.Add(link);
            Update();
            return link;
        }

        private void Update()
        {
            foreach (var link in _links)
            {
                link.Text = _caption;
                link.Enabled = _enabled;
                link.Image = _manager?.GetImage(ImageOptions.ImageIndex);
            }
        }
    }

    public class BarButtonItem : BarItem { }

    public class ItemClickEventArgs : EventArgs { }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>A context menu of its links.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        private ContextMenuStrip _menu;
        public PopupMenu(IContainer container) { container.Add(this); }
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        public BarManager Manager { get; set; }
        public string Name { get; set; }

        public void ShowPopup(Point position)
        {
            // The menu is built on the first call only, so links added or removed afterwards never
            // show here; DevExpress shows the links the menu holds when it opens.
            if (_menu == null)
            {
                _menu = new ContextMenuStrip();
                _menu.Items.AddRange(LinksPersistInfo.Select(l => l.Item.CreateLink(Manager, true)).ToArray());
            }
            _menu.Show(position);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
