// Stands in for the Syncfusion grid's event handlers and arguments (see GridDataBoundGrid.cs) that the parts use.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
	public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);
	public delegate void GridCurrentCellMovedEventHandler(object sender, GridCurrentCellMovedEventArgs e);
	public delegate void GridQueryOleDataSourceDataEventHandler(object sender, GridQueryOleDataSourceDataEventArgs e);
	public delegate void GridQueryCanOleDragRangeEventHandler(object sender, GridQueryCanOleDragRangeEventArgs e);
	public delegate void GridCellClickEventHandler(object sender, GridCellClickEventArgs e);

	public class GridSelectionChangedEventArgs : EventArgs
	{
	}

	public class GridCurrentCellMovedEventArgs : EventArgs
	{
	}

	public class GridQueryCanOleDragRangeEventArgs : CancelEventArgs
	{
	}

	/// <summary>
	/// Handled: the handlers filled DataObject, the grid adds no data of its own.
	/// </summary>
	public class GridQueryOleDataSourceDataEventArgs : EventArgs
	{
		public GridQueryOleDataSourceDataEventArgs(DataObject dataObject)
		{
			DataObject = dataObject;
		}

		public DataObject DataObject { get; private set; }
		public bool Handled { get; set; }
	}

	public class GridCellClickEventArgs : EventArgs
	{
	}
}
