// Stands in for the Syncfusion grid's style (see GridDataBoundGrid.cs): a read-only table style.
namespace Syncfusion.Windows.Forms.Grid
{
	public class GridStyleInfo
	{
		public bool ReadOnly { get; set; }
	}
}
