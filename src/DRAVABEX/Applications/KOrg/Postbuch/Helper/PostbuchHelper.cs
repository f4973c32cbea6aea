/*
 * Shows a prepared register entry's fields as plain text in a modal OK/Cancel dialog. Only OK
 * leads to Save with the given clerk as recording clerk, and the return value says whether the
 * user confirmed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DRAVABEX.Applications.KOrg.Postbuch.Helper
{
	public interface IPostbuchHelper
	{
		bool ShowPostbuchDialog(Postbucheintrag eintrag, int clerkId);
	}

	/// <summary>Shows a prepared register entry; OK stores it, recorded by the clerk.</summary>
	public class PostbuchHelper : IPostbuchHelper
	{
		public bool ShowPostbuchDialog(Postbucheintrag eintrag, int clerkId)
		{
			using (Form dialog = new Form { Text = "Postbucheintrag", Size = new Size(420, 330), StartPosition = FormStartPosition.CenterScreen })
			{
				Label text = new Label { Dock = DockStyle.Fill, Padding = new Padding(8) };
				// Shows ids and raw values, not names: shipping type and client type as base type
				// ids. A true IsInbound shows "Posteingang".
				text.Text = (eintrag.IsInbound.BoolValue ? "Posteingang" : "Postausgang")
					+ "\nDokumentvorlage: " + eintrag.DocumentTemplate
					+ "\nVersandart: " + eintrag.ShippingType.BaseTypeValue.ID
					+ "\nDatum des Dokuments: " + eintrag.DateDocument.DateTimeValue
					+ "\nEingangsdatum: " + eintrag.DateSentReceived.DateTimeValue
					+ "\nAktentyp: " + eintrag.ClientType.BaseTypeValue.ID
					+ "\nMandant: " + eintrag.Client.IntValue
					+ "\nZuständiger Mitarbeiter: " + eintrag.ResponsibleClerk.IntValue
					+ "\nZuständige Kanzlei: " + eintrag.ResponsibleOffice.IntValue
					+ "\nVeranlagungsjahr: " + eintrag.AssessmentYear.IntValue
					+ "\nBemerkung: " + eintrag.Memo.StringValue;
				FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
				Button cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel };
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
				// With RightToLeft flow, the first control added, Cancel, sits at the right edge
				// and OK sits to its left.
				buttons.Controls.AddRange(new Control[] { cancel, ok });
				// The fill label is added first, so the bottom panel docks first and the label
				// fills only the space above it.
				dialog.Controls.Add(text);
				dialog.Controls.Add(buttons);
				// Enter confirms and Esc cancels.
				dialog.AcceptButton = ok;
				dialog.CancelButton = cancel;
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
			}
			// Runs after the dialog is disposed. Save writes only an entry marked IsCreating, so
			// for an existing entry OK returns true without storing anything.
			eintrag.Save(clerkId);
			return true;
		}
	}
}
