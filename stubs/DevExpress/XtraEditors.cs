// Stand-in for DevExpress WinForms editors (DevExpress.XtraEditors), which cannot be had here: the
// members 005 calls, each on the plain WinForms control that does the same work.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of one editor, applied to the editor control.</summary>
    public class RepositoryItem : ISupportInitialize
    {
        internal readonly Control Owner;
        internal RepositoryItem(Control owner) { Owner = owner; Appearance = new AppearanceObject(owner); }
        public AppearanceObject Appearance { get; }
        public MaskSettings MaskSettings { get; } = new MaskSettings();
        public int MaxLength { get => (Owner as TextBox)?.MaxLength ?? 0; set { if (Owner is TextBox t) t.MaxLength = value; } }
        private ComboBoxItemCollection _items;
        public ComboBoxItemCollection Items => _items ?? (_items = new ComboBoxItemCollection((ComboBoxEdit)Owner));
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        private RepositoryItem _calendar;
        public RepositoryItem CalendarTimeProperties => _calendar ?? (_calendar = new RepositoryItem(Owner));
        public void BeginInit() { }
        /// <summary>
        /// Only a date picker takes the display format here, and EditFormat is never applied;
        /// DevExpress uses both formats on its text editors as well.
        /// </summary>
        public void EndInit()
        {
            if (Owner is DateTimePicker d && DisplayFormat.FormatString != null)
            {
                d.Format = DateTimePickerFormat.Custom;
                d.CustomFormat = DisplayFormat.DatePattern;
            }
        }
    }

    public class MaskSettings
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public void Set(string name, object value) => _values[name] = value;
        /// <summary>
        /// Only a mask named "d" counts, and it only blocks non-digit keys, so signs and decimal
        /// separators cannot be typed; a DevExpress numeric mask allows them as its format permits.
        /// </summary>
        internal bool IsNumeric => _values.TryGetValue("mask", out var m) && "d".Equals(m);
    }

    /// <summary>The items of a combo box; an added item equal to the editor's value shows as selected.</summary>
    public class ComboBoxItemCollection : System.Collections.IEnumerable
    {
        private readonly ComboBoxEdit _owner;
        internal ComboBoxItemCollection(ComboBoxEdit owner) { _owner = owner; }
        public void Add(object item) { _owner.Items.Add(item); _owner.ShowValue(); }
        public void AddRange(object[] items) { _owner.Items.AddRange(items); _owner.ShowValue(); }
        public void Clear() => _owner.Items.Clear();
        public System.Collections.IEnumerator GetEnumerator() => _owner.Items.GetEnumerator();
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItem
    {
        internal RepositoryItemCheckedComboBoxEdit(Control owner) : base(owner) { }
        public new CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection(null);
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, Simple, NoBorder }

    public class CheckedListBoxItem
    {
        internal CheckedListBoxControl Owner;
        private CheckState _state;
        public CheckedListBoxItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; }
        public string Description { get; }
        public CheckState CheckState
        {
            get => _state;
            set { _state = value; Owner?.SetItemCheckState(Owner.Items.IndexOf(this), value); }
        }
        internal void SetState(CheckState state) => _state = state;
        public override string ToString() => Description ?? Value?.ToString();
    }

    /// <summary>Items of a checked list; while a list owns them, they are its rows.</summary>
    public class CheckedListBoxItemCollection : Collection<CheckedListBoxItem>
    {
        private readonly CheckedListBoxControl _owner;
        internal CheckedListBoxItemCollection(CheckedListBoxControl owner) { _owner = owner; }
        /// <summary>
        /// Only inserts and clears reach the list's rows; removing or replacing an item changes
        /// this collection but not the rows shown, unlike DevExpress.
        /// </summary>
        protected override void InsertItem(int index, CheckedListBoxItem item)
        {
            base.InsertItem(index, item);
            if (_owner == null) return;
            item.Owner = _owner;
            _owner.InsertRow(index, item);
        }
        protected override void ClearItems()
        {
            foreach (var item in this.Where(i => i.Owner == _owner)) item.Owner = null;
            base.ClearItems();
            _owner?.ClearRows();
        }
    }

    public class ItemCheckEventArgs : EventArgs
    {
        public ItemCheckEventArgs(int index, CheckState state) { Index = index; State = state; }
        public int Index { get; }
        public CheckState State { get; }
    }

    public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);
}

namespace DevExpress.XtraEditors
{
    public class SimpleButton : Button { }

    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; Appearance = new AppearanceObject(this); }
        public AppearanceObject Appearance { get; }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles _border;
        public new BorderStyles BorderStyle
        {
            get => _border;
            set { _border = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class PopupContainerControl : Panel { }

    /// <summary>A text box whose value is its text.</summary>
    public class TextEdit : TextBox
    {
        public TextEdit() { Properties = new RepositoryItem(this); }
        public RepositoryItem Properties { get; }
        /// <summary>
        /// Any value comes back as its text, so setting 5 reads back "5"; DevExpress keeps the
        /// assigned object as EditValue.
        /// </summary>
        public object EditValue { get => Text; set => Text = value?.ToString() ?? string.Empty; }
        public event EventHandler EditValueChanged;
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); EditValueChanged?.Invoke(this, e); }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (Properties.MaskSettings.IsNumeric && !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar)) e.Handled = true;
            base.OnKeyPress(e);
        }
    }

    /// <summary>A drop-down list; its value is kept apart from the items (as the original keeps it) and shows when it is one of them.</summary>
    public class ComboBoxEdit : ComboBox
    {
        private object _value;
        private bool _showing;
        /// <summary>
        /// DropDownList lets the user only pick items; a DevExpress ComboBoxEdit lets the user type
        /// text by default.
        /// </summary>
        public ComboBoxEdit() { DropDownStyle = ComboBoxStyle.DropDownList; Properties = new RepositoryItem(this); }
        public RepositoryItem Properties { get; }
        public object EditValue
        {
            get => _value;
            set { var changed = !Equals(_value, value); _value = value; ShowValue(); if (changed) EditValueChanged?.Invoke(this, EventArgs.Empty); }
        }
        public event EventHandler EditValueChanged;
        internal void ShowValue() { _showing = true; SelectedIndex = _value == null ? -1 : Items.IndexOf(_value); _showing = false; }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!_showing && SelectedIndex >= 0) EditValue = SelectedItem;
        }
    }

    /// <summary>A date picker whose value may be empty (unchecked).</summary>
    public class DateEdit : DateTimePicker
    {
        public DateEdit() { ShowCheckBox = true; Checked = false; Properties = new RepositoryItem(this); }
        public RepositoryItem Properties { get; }
        public object EditValue
        {
            get => Checked ? (object)Value : null;
            set { if (value == null) Checked = false; else { Value = Convert.ToDateTime(value); Checked = true; } }
        }
        public event EventHandler EditValueChanged;
        protected override void OnValueChanged(EventArgs e) { base.OnValueChanged(e); EditValueChanged?.Invoke(this, e); }
    }

    /// <summary>A time picker.</summary>
    public class TimeEdit : DateTimePicker
    {
        public TimeEdit() { Format = DateTimePickerFormat.Time; ShowUpDown = true; Properties = new RepositoryItem(this); }
        public RepositoryItem Properties { get; }
        /// <summary>
        /// A null value becomes DateTime.MinValue, which DateTimePicker rejects with an
        /// ArgumentOutOfRangeException; a DevExpress TimeEdit takes null as an empty value.
        /// </summary>
        public object EditValue { get => Value; set => Value = Convert.ToDateTime(value); }
        public event EventHandler EditValueChanged;
        protected override void OnValueChanged(EventArgs e) { base.OnValueChanged(e); EditValueChanged?.Invoke(this, e); }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit() { Properties = new RepositoryItem(this); }
        public RepositoryItem Properties { get; }
    }

    /// <summary>A checked list whose rows are CheckedListBoxItems; ItemCheck tells the new state.</summary>
    public class CheckedListBoxControl : CheckedListBox
    {
        public CheckedListBoxControl() { CheckOnClick = true; Items = new CheckedListBoxItemCollection(this); }
        public new CheckedListBoxItemCollection Items { get; }
        public new event DevExpress.XtraEditors.Controls.ItemCheckEventHandler ItemCheck;
        internal void InsertRow(int index, CheckedListBoxItem item) { base.Items.Insert(index, item); base.SetItemCheckState(index, item.CheckState); }
        internal void ClearRows() => base.Items.Clear();
        protected override void OnItemCheck(System.Windows.Forms.ItemCheckEventArgs ice)
        {
            base.OnItemCheck(ice);
            Items[ice.Index].SetState(ice.NewValue);
            ItemCheck?.Invoke(this, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(ice.Index, ice.NewValue));
        }
    }

    /// <summary>A read-only text box that opens a checked list of its items below it; the text lists the checked ones.</summary>
    public class CheckedComboBoxEdit : TextEdit, IPopupControl
    {
        public CheckedComboBoxEdit() { ReadOnly = true; Properties = new RepositoryItemCheckedComboBoxEdit(this); }
        public new RepositoryItemCheckedComboBoxEdit Properties { get; }
        public Form PopupWindow { get; private set; }
        public event EventHandler Popup;

        public void ShowPopup()
        {
            var list = new CheckedListBoxControl { Dock = DockStyle.Fill };
            foreach (var item in Properties.Items) list.Items.Add(item);
            var container = new PopupContainerControl { Dock = DockStyle.Fill };
            container.Controls.Add(list);
            PopupWindow = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual,
                Location = PointToScreen(new Point(0, Height)), Size = new Size(Width, 150) };
            PopupWindow.Controls.Add(container);
            PopupWindow.Deactivate += (s, e) => ClosePopup();
            Popup?.Invoke(this, EventArgs.Empty);
            PopupWindow.Show();
        }

        public void ClosePopup()
        {
            if (PopupWindow == null) return;
            var window = PopupWindow;
            PopupWindow = null;
            window.Controls.OfType<PopupContainerControl>().First().Controls.OfType<CheckedListBoxControl>().First().Items.Clear();
            window.Close();
            RefreshEditValue();
        }

        /// <summary>
        /// EditValue here is this text of the checked items' descriptions; DevExpress's EditValue
        /// joins the checked items' values.
        /// </summary>
        public void RefreshEditValue() => Text = string.Join(", ", Properties.Items.Where(i => i.CheckState == CheckState.Checked));
        protected override void OnClick(EventArgs e) { base.OnClick(e); if (PopupWindow == null) ShowPopup(); }
    }

    /// <summary>Two panels with a splitter; Horizontal = false stacks them.</summary>
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel(this, true) { Dock = DockStyle.Fill };
            Panel2 = new SplitGroupPanel(this, false) { Dock = DockStyle.Fill };
            base.Panel1.Controls.Add(Panel1);
            base.Panel2.Controls.Add(Panel2);
        }
        public new SplitGroupPanel Panel1 { get; }
        public new SplitGroupPanel Panel2 { get; }
        public bool Horizontal { get => Orientation == Orientation.Vertical; set => Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        public int SplitterPosition { get => SplitterDistance; set => SplitterDistance = Math.Max(Panel1MinSize, Math.Min(value, (Horizontal ? Width : Height) - Panel2MinSize - SplitterWidth)); }
        /// <summary>
        /// Each assignment adds another MouseMove handler and none is removed, so the tooltip
        /// cannot be replaced or cleared; DevExpress swaps the controller.
        /// </summary>
        public ToolTipController ToolTipController { set => value?.Attach(this); }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class SplitGroupPanel : Panel, ISupportInitialize
    {
        private readonly SplitContainerControl _owner;
        private readonly bool _first;
        internal SplitGroupPanel(SplitContainerControl owner, bool first) { _owner = owner; _first = first; }
        public int MinSize
        {
            get => _first ? _owner.Panel1MinSize : _owner.Panel2MinSize;
            set { if (_first) _owner.Panel1MinSize = Math.Min(value, (_owner.Horizontal ? _owner.Width : _owner.Height) - _owner.Panel2MinSize - _owner.SplitterWidth); else _owner.Panel2MinSize = value; }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>The WinForms folder dialog.</summary>
    public class XtraFolderBrowserDialog : Component
    {
        public XtraFolderBrowserDialog() { }
        public XtraFolderBrowserDialog(IContainer container) { container.Add(this); }
        public string Title { get; set; }
        public string Description { get; set; }
        public string SelectedPath { get; set; }

        public DialogResult ShowDialog()
        {
            // FolderBrowserDialog has no title, so Title is shown as the first line of the
            // description instead of as the dialog's title as in DevExpress.
            using (var dialog = new FolderBrowserDialog { Description = Title + Environment.NewLine + Description, SelectedPath = SelectedPath })
            {
                var result = dialog.ShowDialog();
                if (result == DialogResult.OK) SelectedPath = dialog.SelectedPath;
                return result;
            }
        }
    }
}
