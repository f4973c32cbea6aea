// Stands in for the Syncfusion grid's model (see GridDataBoundGrid.cs): the two model events the parts subscribe.
namespace Syncfusion.Windows.Forms.Grid
{
	public class GridModel
	{
		public event GridSelectionChangedEventHandler SelectionChanged;
		public event GridQueryOleDataSourceDataEventHandler QueryOleDataSourceData;

		internal void OnSelectionChanged(GridSelectionChangedEventArgs e)
		{
			SelectionChanged?.Invoke(this, e);
		}

		internal void OnQueryOleDataSourceData(GridQueryOleDataSourceDataEventArgs e)
		{
			QueryOleDataSourceData?.Invoke(this, e);
		}
	}
}
