using System.Windows.Forms;

namespace DRAVABEX.TsenitNET.KOrg
{
	/// <summary>
	/// Base of the primary controls of the KOrg documents: a data-bound grid filling the control.
	/// </summary>
	public class KOrgView : TsenitViewControl
	{
		protected KOrgGrid grd;

		public KOrgView()
		{
			grd = new KOrgGrid();
			grd.Name = "grd";
			grd.Dock = DockStyle.Fill;
			Controls.Add(grd);
		}

		protected void WaitCursor()
		{
			Cursor = Cursors.WaitCursor;
		}

		protected void DefaultCursor()
		{
			Cursor = Cursors.Default;
		}

		protected void ShowMessage(string text, string caption)
		{
			MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
