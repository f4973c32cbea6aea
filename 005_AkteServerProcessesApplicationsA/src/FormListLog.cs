/*
 * Shows the current task's log entries in a read-only grid. The constructor only keeps the
 * business object; each time the form becomes visible it retitles itself and reloads the grid.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
	/// <summary>
	/// The warnings and errors logged for the current task (_bo.GetLogEntries), newest first;
	/// loaded each time the form is shown.
	/// </summary>
	internal class FormListLog : Form
	{
		private readonly AutoAufgBo _bo;

		internal FormListLog(AutoAufgBo bo)
		{
			_bo = bo;
			InitializeComponent();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Hiding the form raises this event too, and only showing it reloads.
			if (!Visible) { return; }

			Text = "Protokoll: " + _bo.CurrentAufgabenArt.Bezeichnung;
			// The columns are cleared before the new data source is set so that the grid builds
			// them anew for the loaded entries.
			gridViewLog.Columns.Clear();
			gridControlLog.DataSource = _bo.GetLogEntries();
		}

		private void InitializeComponent()
		{
			gridControlLog = new GridControl();
			gridViewLog = new GridView();
			btnSchliessen = new SimpleButton();
			SuspendLayout();
			// 
			// gridControlLog
			// 
			gridControlLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			gridControlLog.Location = new System.Drawing.Point(12, 12);
			gridControlLog.MainView = gridViewLog;
			gridControlLog.Name = "gridControlLog";
			gridControlLog.Size = new System.Drawing.Size(760, 400);
			// 
			// gridViewLog
			// 
			gridViewLog.Name = "gridViewLog";
			gridViewLog.OptionsBehavior.Editable = false;
			gridViewLog.OptionsView.ShowGroupPanel = false;
			// 
			// btnSchliessen
			// 
			btnSchliessen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnSchliessen.DialogResult = DialogResult.Cancel;
			btnSchliessen.Location = new System.Drawing.Point(697, 422);
			btnSchliessen.Name = "btnSchliessen";
			btnSchliessen.Size = new System.Drawing.Size(75, 23);
			btnSchliessen.Text = "Schließen";
			// 
			// FormListLog
			// 
			CancelButton = btnSchliessen;
			ClientSize = new System.Drawing.Size(784, 457);
			Controls.Add(gridControlLog);
			Controls.Add(btnSchliessen);
			Name = "FormListLog";
			ShowIcon = false;
			StartPosition = FormStartPosition.CenterScreen;
			ResumeLayout(false);
		}

		private GridControl gridControlLog;
		private GridView gridViewLog;
		private SimpleButton btnSchliessen;
	}
}
