using System.Windows.Forms;

namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
	/// <summary>
	/// The booking import (AufgabeBuchungen) for the selected clients. It runs with the logon of
	/// the executing clerk, who must be the clerk logged on now; saving stores that logon.
	/// </summary>
	internal class DetailBuchungen : DetailBase
	{
		public DetailBuchungen(AutoAufgBo bo) : base(bo)
		{
			SaveClientSelection = true;
			groupSpecials.Visible = false;
		}

		/// <summary>
		/// A task without an executing clerk proposes the clerk logged on.
		/// </summary>
		internal override void PopulateCtrl()
		{
			base.PopulateCtrl();
			if (cbMitarbeiter.EditValue == null)
				cbMitarbeiter.EditValue = _bo.GetAngemeldeterMitarbeiter();
		}

		internal override bool PopulateAufgabe()
		{
			base.PopulateAufgabe();
			if (!(_bo.CurrentAufgabe is AufgabeBuchungen aufgabe)) { return false; }

			_bo.UpdateUserDataStore();
			if (!aufgabe.SetAuthentifizierung(out string errorMessage))
			{
				MessageBox.Show(errorMessage, "Aufgabe speichern", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			return true;
		}
	}
}
