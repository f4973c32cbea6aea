// Stand-in for the DevExpress WinForms grid (DevExpress.XtraGrid), which cannot be had here: the
// GridControl is a DataGridView in virtual mode showing the rows of its view; the GridView holds the
// rows of the DataSource, the columns (captions from the Display attributes), selection and focus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        private object _dataSource;
        private BaseView _mainView;
        internal bool Syncing;

        public GridControl()
        {
            VirtualMode = true;
            // The grid is always read only here, whatever OptionsBehavior.Editable says, unlike
            // DevExpress, where a GridView lets its cells be edited unless Editable is false.
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
        }

        public BaseView MainView { get => _mainView; set { _mainView = value; value.GridControl = this; } }
        /// <summary>
        /// Always the main view, as this stub has no detail views; in DevExpress a focused detail
        /// view is returned instead.
        /// </summary>
        public BaseView FocusedView => _mainView;
        public object MenuManager { get; set; }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public ToolTipController ToolTipController { set => value?.Attach(this); }
        public new object DataSource { get => _dataSource; set { _dataSource = value; View?.SetDataSource(value); } }

        private GridView View => _mainView as GridView;

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValueNeeded(e);
            e.Value = View.GetRowCellDisplayText(e.RowIndex, View.VisibleColumns[e.ColumnIndex]);
        }

        // Only a selection the user made goes to the view; one the DataGridView makes itself is undone.
        private bool _userInput;
        protected override void OnMouseDown(MouseEventArgs e) { _userInput = true; base.OnMouseDown(e); _userInput = false; }
        protected override void OnKeyDown(KeyEventArgs e) { _userInput = true; base.OnKeyDown(e); _userInput = false; }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); if (View != null) Sync(); }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (Syncing || View == null) return;
            if (_userInput) View.TakeSelection(SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index), CurrentCellAddress.Y);
            else Sync();
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            // A right click on a header opens the column chooser at once, while DevExpress first
            // shows the column header menu, which offers the chooser as one of its items.
            if (e.Button == MouseButtons.Right && e.RowIndex < 0) View?.ShowCustomization();
            else if (e.Button == MouseButtons.Right) View?.RaisePopupMenuShowing(PointToClient(MousePosition));
            else if (e.RowIndex >= 0) View?.RaiseRowClick(e.RowIndex);
        }

        // Mono's DataGridView removes its rows on Dispose, then fails on the rows still selected.
        protected override void Dispose(bool disposing)
        {
            Syncing = true;
            if (disposing && !IsDisposed) ClearSelection();
            base.Dispose(disposing);
        }

        /// <summary>Shows the view's columns, rows and selection.</summary>
        internal void Sync()
        {
            Syncing = true;
            try
            {
                ClearSelection();
                MultiSelect = View.OptionsSelection.MultiSelect;
                RowHeadersVisible = View.OptionsView.ShowIndicator;
                var names = View.VisibleColumns.Select(c => c.Name).ToArray();
                if (!Columns.Cast<DataGridViewColumn>().Select(c => c.Name).SequenceEqual(names))
                {
                    RowCount = 0;
                    Columns.Clear();
                    // Header clicks never sort here, unlike DevExpress, where clicking a column
                    // header sorts by that column by default.
                    foreach (var c in View.VisibleColumns)
                        Columns.Add(new DataGridViewTextBoxColumn { Name = c.Name, HeaderText = c.Caption, SortMode = DataGridViewColumnSortMode.NotSortable });
                }
                if (ColumnCount > 0 && RowCount != View.RowCount) { RowCount = 0; RowCount = View.RowCount; }
                foreach (var row in View.GetSelectedRows().Where(r => r < RowCount)) Rows[row].Selected = true;
                Invalidate();
            }
            finally { Syncing = false; }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        private bool _visible = true;
        internal GridView View;
        internal PropertyDescriptor Property;
        internal string Format;
        public string FieldName { get; internal set; }
        public string Name { get; internal set; }
        public string Caption { get; set; }
        public bool Visible { get => _visible; set { _visible = value; View?.Changed(); } }
        public override string ToString() => Caption;
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly GridView _view;
        internal GridColumnCollection(GridView view) { _view = view; }
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
        protected override void ClearItems() { base.ClearItems(); _view.Changed(); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// One options class stands in for the separate option classes of DevExpress. AllowFilter and
    /// ShowGroupPanel are only stored, so this stub shows no filter buttons and no group panel,
    /// both of which DevExpress shows by default.
    /// </summary>
    public class GridOptions
    {
        public bool Editable { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool MultiSelect { get; set; }
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
    }

    public class RowClickEventArgs : EventArgs
    {
        public RowClickEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(Point point) { Point = point; }
        public Point Point { get; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class GridView : BaseView
    {
        private List<object> _rows = new List<object>();
        private SortedSet<int> _selected = new SortedSet<int>();
        private int _focused = -1;

        public GridView() { Columns = new GridColumnCollection(this); }
        public GridColumnCollection Columns { get; }
        public GridOptions OptionsBehavior { get; } = new GridOptions();
        public GridOptions OptionsCustomization { get; } = new GridOptions();
        public GridOptions OptionsSelection { get; } = new GridOptions();
        public GridOptions OptionsView { get; } = new GridOptions();
        public Form CustomizationForm { get; private set; }
        public event RowClickEventHandler RowClick;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event EventHandler ShowCustomizationForm;
        public event SelectionChangedEventHandler SelectionChanged;

        public int RowCount => _rows.Count;
        /// <summary>
        /// Equals RowCount because this stub has no grouping; in DevExpress RowCount also counts
        /// group rows.
        /// </summary>
        public int DataRowCount => _rows.Count;
        internal GridColumn[] VisibleColumns => Columns.Where(c => c.Visible).ToArray();

        public object GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < _rows.Count ? _rows[rowHandle] : null;
        public int[] GetSelectedRows() => _selected.ToArray();

        public int FocusedRowHandle
        {
            get => _focused;
            set
            {
                _focused = value;
                if (GetRow(value) != null && !OptionsSelection.MultiSelect) SetSelection(new[] { value });
                else Changed();
            }
        }

        public void SelectRow(int rowHandle)
        {
            if (GetRow(rowHandle) == null) return;
            SetSelection(OptionsSelection.MultiSelect ? _selected.Concat(new[] { rowHandle }) : new[] { rowHandle });
        }

        public void UnselectRow(int rowHandle) => SetSelection(_selected.Where(r => r != rowHandle));

        public void SelectAll()
        {
            if (OptionsSelection.MultiSelect) SetSelection(Enumerable.Range(0, _rows.Count));
        }

        public GridHitInfo CalcHitInfo(Point point)
        {
            var hit = GridControl.HitTest(point.X, point.Y);
            var info = new GridHitInfo { RowHandle = hit.RowIndex };
            info.InRowCell = hit.Type == DataGridViewHitTestType.Cell;
            info.InRow = info.InRowCell || hit.Type == DataGridViewHitTestType.RowHeader;
            if (info.InRowCell) info.Column = VisibleColumns[hit.ColumnIndex];
            return info;
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            var row = GetRow(rowHandle);
            var value = row == null ? null : column.Property.GetValue(row);
            if (value == null || value is DBNull) return string.Empty;
            return column.Format != null ? string.Format(column.Format, value) : Convert.ToString(value);
        }

        /// <summary>Takes the rows of the source; without columns, makes one per browsable property
        /// (caption and order from its Display attribute, a negative order hides it). Focuses the first row.</summary>
        internal void SetDataSource(object source)
        {
            IEnumerable items = source is IListSource ls ? ls.GetList() : source as IEnumerable;
            // The rows are copied once, so later changes to the list show only after DataSource is
            // set again, whereas DevExpress follows the change notifications of an IBindingList.
            _rows = items?.Cast<object>().ToList() ?? new List<object>();
            if (Columns.Count == 0 && source != null)
            {
                var props = source is IListSource || source is ITypedList ? ListBindingHelper.GetListItemProperties(source) : TypeDescriptor.GetProperties(ItemType(source));
                var columns = props.Cast<PropertyDescriptor>().Where(p => p.IsBrowsable)
                    .Select(p => new { p, d = p.Attributes[typeof(DisplayAttribute)] as DisplayAttribute })
                    .OrderBy(x => x.d?.GetOrder() ?? 0).ToList();
                foreach (var x in columns)
                    Columns.Add(new GridColumn
                    {
                        View = this, Property = x.p, FieldName = x.p.Name, Name = "col" + x.p.Name,
                        Caption = x.d?.GetName() ?? x.p.DisplayName, Visible = !((x.d?.GetOrder() ?? 0) < 0),
                        Format = (x.p.Attributes[typeof(DisplayFormatAttribute)] as DisplayFormatAttribute)?.DataFormatString,
                    });
            }
            _focused = _rows.Count > 0 ? 0 : -1;
            SetSelection(_rows.Count > 0 && !OptionsSelection.MultiSelect ? new[] { 0 } : new int[0], true);
        }

        private static Type ItemType(object source) =>
            source.GetType().GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                .Select(i => i.GetGenericArguments()[0]).FirstOrDefault() ?? typeof(object);

        private void SetSelection(IEnumerable<int> rows, bool always = false)
        {
            var selected = new SortedSet<int>(rows);
            var changed = always || !selected.SetEquals(_selected);
            _selected = selected;
            Changed();
            if (changed) SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
        }

        /// <summary>The user selected rows in the control.</summary>
        internal void TakeSelection(IEnumerable<int> rows, int focused)
        {
            _focused = focused;
            SetSelection(rows);
        }

        internal void Changed()
        {
            if (GridControl != null && !GridControl.Syncing) GridControl.Sync();
        }

        internal void RaiseRowClick(int rowHandle) => RowClick?.Invoke(this, new RowClickEventArgs(rowHandle));

        internal void RaisePopupMenuShowing(Point point) => PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs(point));

        /// <summary>Opens the column chooser (right click on a header): a list of the columns, checked while visible.</summary>
        internal void ShowCustomization()
        {
            var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            foreach (var c in Columns) list.Items.Add(c, c.Visible);
            list.ItemCheck += (s, e) => Columns[e.Index].Visible = e.NewValue == CheckState.Checked;
            CustomizationForm = new Form { Text = "Spalten", Size = new Size(220, 300), FormBorderStyle = FormBorderStyle.SizableToolWindow };
            CustomizationForm.Controls.Add(list);
            ShowCustomizationForm?.Invoke(this, EventArgs.Empty);
            CustomizationForm.Show(GridControl);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public bool InRow { get; internal set; }
        public bool InRowCell { get; internal set; }
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }
    }
}
