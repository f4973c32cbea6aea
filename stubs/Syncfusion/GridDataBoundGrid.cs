// Stands in for the Syncfusion Essential Grid for Windows Forms (its data-bound grid), which is not served.
// Only the members the parts call, on the WinForms DataGridView: rows from DataSource, the table style's ReadOnly,
// selection with Model.SelectionChanged, CurrentCellMoved, and OLE drag of a selected range: QueryCanOleDragRange
// may cancel it, the Model's QueryOleDataSourceData handlers fill the data object (else the grid puts in the cells' text).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
	public class GridDataBoundGrid : DataGridView
	{
		private GridStyleInfo _tableStyle = new GridStyleInfo();
		private Rectangle _dragBox = Rectangle.Empty;
		private int _pressedRow = -1;

		public GridDataBoundGrid()
		{
			Model = new GridModel();
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			RowHeadersVisible = false;
		}

		public GridModel Model { get; private set; }

		public GridStyleInfo TableStyle
		{
			get { return _tableStyle; }
			set { _tableStyle = value; ReadOnly = value.ReadOnly; }
		}

		public event GridCurrentCellMovedEventHandler CurrentCellMoved;
		public event GridQueryCanOleDragRangeEventHandler QueryCanOleDragRange;

		protected override void OnCurrentCellChanged(EventArgs e)
		{
			base.OnCurrentCellChanged(e);
			CurrentCellMoved?.Invoke(this, new GridCurrentCellMovedEventArgs());
		}

		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged(e);
			Model.OnSelectionChanged(new GridSelectionChangedEventArgs());
		}

		/// <summary>
		/// Return reaches the KeyDown handlers instead of moving the current cell to the next row.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Return)
			{
				OnKeyDown(new KeyEventArgs(keyData));
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// A press on a selected row without modifier keys keeps the selection, so that the whole range can be dragged.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			HitTestInfo hit = HitTest(e.X, e.Y);
			if (e.Button == MouseButtons.Left && ModifierKeys == Keys.None && hit.RowIndex >= 0 && Rows[hit.RowIndex].Selected)
			{
				Size size = SystemInformation.DragSize;
				_dragBox = new Rectangle(e.X - size.Width / 2, e.Y - size.Height / 2, size.Width, size.Height);
				_pressedRow = hit.RowIndex;
				return;
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (_dragBox.IsEmpty || (e.Button & MouseButtons.Left) == 0 || _dragBox.Contains(e.Location))
			{
				return;
			}
			_dragBox = Rectangle.Empty;
			_pressedRow = -1;
			DataObject data = QueryOleDragData();
			if (data != null)
			{
				DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Link);
			}
		}

		/// <summary>
		/// A press on a selected row that did not become a drag selects that row alone, as a click does.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (_pressedRow >= 0 && _pressedRow < Rows.Count)
			{
				ClearSelection();
				CurrentCell = Rows[_pressedRow].Cells[Math.Max(0, CurrentCellAddress.X)];
				Rows[_pressedRow].Selected = true;
			}
			_dragBox = Rectangle.Empty;
			_pressedRow = -1;
			base.OnMouseUp(e);
		}

		/// <summary>
		/// The data object of an OLE drag of the selected range, or null when a QueryCanOleDragRange handler cancels.
		/// </summary>
		internal DataObject QueryOleDragData()
		{
			GridQueryCanOleDragRangeEventArgs canDrag = new GridQueryCanOleDragRangeEventArgs();
			QueryCanOleDragRange?.Invoke(this, canDrag);
			if (canDrag.Cancel || SelectedRows.Count == 0)
			{
				return null;
			}
			GridQueryOleDataSourceDataEventArgs query = new GridQueryOleDataSourceDataEventArgs(new DataObject());
			Model.OnQueryOleDataSourceData(query);
			return query.Handled ? query.DataObject : GetClipboardContent();
		}
	}
}
