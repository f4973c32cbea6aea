using System.Data;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace DRAVABEX.TsenitNET.KOrg
{
	/// <summary>
	/// The KOrg views' grid: the data-bound grid bound to a DataView, with the selected rows as a table
	/// and a double click in a data row.
	/// </summary>
	public class KOrgGrid : GridDataBoundGrid
	{
		public event GridCellClickEventHandler DoubleClickInDataRow;

		/// <summary>
		/// The selected rows in the grid's order, as a table with the data source's columns; null
		/// while no DataView is bound.
		/// </summary>
		public DataTable GetSelection()
		{
			DataView view = DataSource as DataView;
			if (view == null)
			{
				return null;
			}
			DataTable selection = view.Table.Clone();
			// rows being rebuilt by a reload are not bound yet
			foreach (DataRowView row in SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => r.DataBoundItem).OfType<DataRowView>())
			{
				selection.ImportRow(row.Row);
			}
			return selection;
		}

		protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
		{
			base.OnCellDoubleClick(e);
			if (e.RowIndex >= 0)
			{
				DoubleClickInDataRow?.Invoke(this, new GridCellClickEventArgs());
			}
		}
	}
}
