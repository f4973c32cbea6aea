using System;
using System.Windows.Forms;

namespace DRAVABEX.Windows.Forms
{
	/// <summary>
	/// The "?" button of a dialog: a click asks for help as F1 does, so the dialog's HelpProvider
	/// shows its topic.
	/// </summary>
	public class HelpButton : Button
	{
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			OnHelpRequested(new HelpEventArgs(MousePosition));
		}
	}
}
