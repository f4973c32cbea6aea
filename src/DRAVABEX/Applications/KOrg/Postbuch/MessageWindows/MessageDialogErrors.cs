/*
 * A dialog that lists errors in a two-column details view, one row per ErrorEntry, and closes with
 * OK. ErrorEntry pairs an item with its message and cannot be changed after construction.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVABEX.Applications.KOrg.Postbuch.MessageWindows
{
	/// <summary>Lists errors: for each item what went wrong.</summary>
	public class MessageDialogErrors : Form
	{
		public MessageDialogErrors(string title, List<ErrorEntry> errors)
		{
			Text = title;
			Size = new Size(560, 320);
			// Centres over the owner when shown modally with one.
			StartPosition = FormStartPosition.CenterParent;
			ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
			list.Columns.Add("Eintrag", 260);
			list.Columns.Add("Fehler", 260);
			foreach (ErrorEntry error in errors)
			{
				// Item fills the "Eintrag" column and Message the "Fehler" column. An empty list
				// gives an empty view.
				list.Items.Add(new ListViewItem(new[] { error.Item, error.Message }));
			}
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(list);
			Controls.Add(ok);
			// Enter presses OK; its DialogResult closes a modal dialog.
			AcceptButton = ok;
		}

		public class ErrorEntry
		{
			public ErrorEntry(string item, string message)
			{
				Item = item;
				Message = message;
			}

			public string Item { get; private set; }
			public string Message { get; private set; }
		}
	}
}
