/*
 * Base panel for editing one automatic task: start, time window, rhythm, executing clerk and the
 * client grid bound to _bo.Mandanten. PopulateCtrl shows _bo.CurrentAufgabe, IsValid checks the
 * editors, and PopulateAufgabe writes them back, first creating a default task if there is none.
 * Subclass overrides call the base first, then handle their own settings, which they keep as
 * key=value text read with ParseSpecials. Editor changes set IsDirty through OnChanged, except
 * while PopulateCtrl is filling the editors. The groups dock to the top of panelControl1, so
 * GetPreferredHeight adds up the visible ones.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

using DRAVABEX.Configuration;

namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
	/// <summary>
	/// Detail panel of a task: the common fields (start, time window, rhythm, executing clerk) and
	/// the clients of the task. The groups stack from the top; a hidden group takes no room.
	/// Subclasses add their settings to groupSpecials.
	/// </summary>
	internal class DetailBase : UserControl
	{
		/// <summary>
		/// Shared with subclasses; holds the current task, its type and the lists the combos and
		/// grid show.
		/// </summary>
		protected readonly AutoAufgBo _bo;
		/// <summary>
		/// True only while PopulateCtrl fills the editors, so that values set from code do not
		/// count as user edits.
		/// </summary>
		private bool _populating;

		public DetailBase(AutoAufgBo bo)
		{
			_bo = bo;
			InitializeComponent();

			// The grid is bound before the columns are hidden, because the columns come from the
			// bound table; PsId stays in the data and is read by PsId().
			gridCtrlMandanten.DataSource = _bo.Mandanten;
			gridViewMandanten.Columns["PsId"].Visible = false;
			gridViewMandanten.Columns["selectbit"].Visible = false;

			dtAb.EditValueChanged += OnChanged;
			tiVon.EditValueChanged += OnChanged;
			tiBis.EditValueChanged += OnChanged;
			txtRhythmus.EditValueChanged += OnChanged;
			cbRhythmus.EditValueChanged += OnChanged;
			cbMitarbeiter.EditValueChanged += OnChanged;
			// The checkbox has its own handler, which toggles the time editors and then calls
			// OnChanged.
			chkImmer.CheckedChanged += chkImmer_CheckedChanged;
		}

		internal bool IsDirty { get; set; }

		/// <summary>
		/// True when the selected clients are the task's clients and are saved with it.
		/// </summary>
		internal bool SaveClientSelection { get; set; }

		internal GridView GridViewMandanten { get { return gridViewMandanten; } }

		internal GridControl GridControlMandanten { get { return gridCtrlMandanten; } }

		/// <summary>
		/// The height of the visible groups; the panel takes this height.
		/// </summary>
		internal int GetPreferredHeight()
		{
			// Sums the heights of the visible direct children and adds 4. All four shown give 24 +
			// 136 + 170 + 220 + 4 = 554; after HideClientsAndLogin it is 24 + 136 + 4 = 164.
			Height = panelControl1.Controls.Cast<Control>().Where(c => c.Visible).Sum(c => c.Height) + 4;
			return Height;
		}

		private void OnChanged(object sender, EventArgs e)
		{
			if (!_populating)
				IsDirty = true;
		}

		private void chkImmer_CheckedChanged(object sender, EventArgs e)
		{
			// When checked, the task runs all day; the time editors are disabled, and
			// PopulateAufgabe and IsValid ignore them.
			tiVon.Enabled = tiBis.Enabled = !chkImmer.Checked;
			OnChanged(sender, e);
		}

		/// <summary>
		/// Shows _bo.CurrentAufgabe; without one, the fields are empty.
		/// </summary>
		internal virtual void PopulateCtrl()
		{
			// The finally block resets the flag even if filling throws, so later edits still mark
			// the panel dirty.
			_populating = true;
			try
			{
				Aufgabe aufgabe = _bo.CurrentAufgabe;
				lblAufgabenart.Text = _bo.CurrentAufgabenArt.Bezeichnung;

				// The items are cleared before refilling, so repeated calls do not add duplicates.
				cbRhythmus.Properties.Items.Clear();
				foreach (Enums.Rhythmus rhythmus in typeof(Enums.Rhythmus).GetEnumValues())
					cbRhythmus.Properties.Items.Add(rhythmus);
				cbMitarbeiter.Properties.Items.Clear();
				cbMitarbeiter.Properties.Items.AddRange(_bo.MitarbeiterList.ToArray());

				dtAb.EditValue = aufgabe?.Start;
				// With no task, or with both bounds null, the panel shows the whole-day setting.
				chkImmer.Checked = aufgabe == null || (aufgabe.ZeitfensterVon == null && aufgabe.ZeitfensterBis == null);
				tiVon.EditValue = aufgabe?.ZeitfensterVon ?? DateTime.Today;
				// The defaults are 00:00 and today plus 1439 minutes, i.e. 23:59.
				tiBis.EditValue = aufgabe?.ZeitfensterBis ?? DateTime.Today.AddMinutes(24 * 60 - 1);
				txtRhythmus.Text = aufgabe == null ? string.Empty : aufgabe.RhythmusCount.ToString();
				cbRhythmus.EditValue = aufgabe?.Rhythmus;
				cbMitarbeiter.EditValue = aufgabe?.Login;

				// Clients of other tasks of this type are marked; the task's own clients are selected.
				// A locked list (the Akte's own client or office) keeps its selection.
				List<int> zugeordnet = aufgabe?.GetZugeordneteMandantIds() ?? new List<int>();
				// Every row gets "ja" or an empty string in its zugeordnet column; RowClick reads
				// this column to refuse a selection.
				foreach (DataRow row in _bo.Mandanten.Rows)
					row["zugeordnet"] = zugeordnet.Contains((int)row["PsId"]) ? "ja" : string.Empty;
				if (SaveClientSelection && gridCtrlMandanten.Enabled)
				{
					List<int> ids = aufgabe?.GetMandantIds() ?? new List<int>();
					foreach (int rowHandle in gridViewMandanten.GetSelectedRows())
						gridViewMandanten.UnselectRow(rowHandle);
					// Row handles 0 to RowCount-1 cover the rows as the view lists them.
					for (int i = 0; i < gridViewMandanten.RowCount; i++)
						if (ids.Contains(PsId(i)))
							gridViewMandanten.SelectRow(i);
				}
				// Repaints the grid so the rewritten zugeordnet values show.
				gridCtrlMandanten.Invalidate();
			}
			finally
			{
				_populating = false;
			}
		}

		/// <summary>
		/// Writes the fields into _bo.CurrentAufgabe, a new task of the current type if there is none.
		/// </summary>
		internal virtual bool PopulateAufgabe()
		{
			// All the steps below write into this one object, which stays as _bo.CurrentAufgabe.
			_bo.CurrentAufgabe = _bo.CurrentAufgabe ?? _bo.GetDefaultAufgabe();
			Aufgabe aufgabe = _bo.CurrentAufgabe;
			aufgabe.Aufgabenart = _bo.CurrentAufgabenArt.Art;
			aufgabe.Start = dtAb.EditValue as DateTime?;
			// A checked box stores both bounds as null, which PopulateCtrl reads back as the
			// whole-day setting.
			aufgabe.ZeitfensterVon = chkImmer.Checked ? null : tiVon.EditValue as DateTime?;
			aufgabe.ZeitfensterBis = chkImmer.Checked ? null : tiBis.EditValue as DateTime?;
			// No rhythm chosen falls back to Dauerhaft, and a count that does not parse is stored
			// as 0.
			aufgabe.Rhythmus = cbRhythmus.EditValue is Enums.Rhythmus rhythmus ? rhythmus : Enums.Rhythmus.Dauerhaft;
			aufgabe.RhythmusCount = int.TryParse(txtRhythmus.Text, out int count) ? count : 0;
			aufgabe.Login = cbMitarbeiter.EditValue as Mitarbeiter;
			aufgabe.Geaendert = _bo.GetAngemeldeterMitarbeiter();
			// Stores the PsId of each selected row, in the order the view returns the selection.
			if (SaveClientSelection)
				aufgabe.SetMandantIds(gridViewMandanten.GetSelectedRows().Select(PsId).ToList());
			return true;
		}

		internal virtual bool IsValid(out string message)
		{
			message = null;
			// Checks run in order and only the first failure is reported. The count must be
			// positive unless the rhythm is Dauerhaft. The window compares times of day only, so
			// 22:00 to 02:00 or equal times are rejected. The clerk is needed only when visible,
			// and a client only when SaveClientSelection is set.
			if (dtAb.EditValue == null)
				message = "Bitte geben Sie an, ab wann die Aufgabe ausgeführt werden soll.";
			else if (!(cbRhythmus.EditValue is Enums.Rhythmus rhythmus))
				message = "Bitte wählen Sie einen Rhythmus.";
			else if (rhythmus != Enums.Rhythmus.Dauerhaft && (!int.TryParse(txtRhythmus.Text, out int count) || count <= 0))
				message = "Bitte geben Sie an, in welchem Abstand die Aufgabe wiederholt wird.";
			else if (!chkImmer.Checked && ((DateTime)tiVon.EditValue).TimeOfDay >= ((DateTime)tiBis.EditValue).TimeOfDay)
				message = "Der Beginn des Zeitfensters muss vor seinem Ende liegen.";
			else if (cbMitarbeiter.Visible && cbMitarbeiter.EditValue == null)
				message = "Bitte wählen Sie den ausführenden Mitarbeiter.";
			else if (SaveClientSelection && gridViewMandanten.GetSelectedRows().Length == 0)
				message = "Bitte wählen Sie mindestens einen Mandanten oder eine Kanzlei.";
			return message == null;
		}

		/// <summary>
		/// A client that another task already has cannot be selected.
		/// </summary>
		private void gridViewMandanten_RowClick(object sender, RowClickEventArgs e)
		{
			// Any row click marks the panel dirty; the check below applies only when the clicked
			// row is now selected.
			IsDirty = true;
			if (!gridViewMandanten.GetSelectedRows().Contains(e.RowHandle))
				return;
			int psId = PsId(e.RowHandle);
			DataRowView row = (DataRowView)gridViewMandanten.GetRow(e.RowHandle);
			// A row is refused if it is marked "ja", or if a task exists and _bo reports the
			// client as not selectable; the message shows the row's first two columns, then the
			// row is unselected.
			if ((string)row["zugeordnet"] == "ja" || (_bo.CurrentAufgabe != null && !_bo.IsMandantSelectable(psId)))
			{
				MessageBox.Show(string.Format("{0} {1} ist bereits einer anderen Automatischen Aufgabe zugeordnet.", row[0], row[1]),
					"Automatische Aufgaben", MessageBoxButtons.OK, MessageBoxIcon.Information);
				gridViewMandanten.UnselectRow(e.RowHandle);
			}
		}

		private int PsId(int rowHandle)
		{
			return (int)((DataRowView)gridViewMandanten.GetRow(rowHandle))["PsId"];
		}

		/// <summary>
		/// For tasks that run for all clients without an executing clerk: only start, time window and rhythm.
		/// </summary>
		protected void HideClientsAndLogin()
		{
			// Hidden groups no longer count in GetPreferredHeight, and the hidden clerk combo
			// makes IsValid skip its check.
			groupMandanten.Visible = false;
			groupSpecials.Visible = false;
			cbMitarbeiter.Visible = false;
			lblMitarbeiter.Visible = false;
		}

		/// <summary>
		/// Lets the user pick a folder for the edit; an empty edit starts in DataPath\defaultFolder.
		/// </summary>
		protected static void ChooseFolder(TextEdit edit, string title, string defaultFolder)
		{
			// Blank or whitespace text opens the dialog in Globals.DataPath\defaultFolder;
			// otherwise it opens at the current text, which is overwritten only on OK.
			var browser = new XtraFolderBrowserDialog
			              {
				              Title        = title,
				              SelectedPath = string.IsNullOrWhiteSpace(edit.Text) ? System.IO.Path.Combine(Globals.DataPath, defaultFolder) : edit.Text
			              };

			if (browser.ShowDialog() == DialogResult.OK) { edit.Text = browser.SelectedPath; }
		}

		/// <summary>
		/// The settings as key=value pairs; a value in quotes may contain spaces.
		/// </summary>
		protected static Dictionary<string, string> ParseSpecials(string specialProperties)
		{
			// A key is a run without whitespace, quotes or '='. A value is either a quoted string
			// without inner quotes or a run without whitespace or quotes. So A=1 P="x y" B= gives
			// A:1, P:x y and B as empty; a repeated key makes ToDictionary throw.
			return System.Text.RegularExpressions.Regex.Matches(specialProperties ?? string.Empty, @"([^\s""=]+)=(""[^""]*""|[^\s""]*)")
				.Cast<System.Text.RegularExpressions.Match>()
				.ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value.Trim('"'));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			panelControl1 = new PanelControl();
			lblAufgabenart = new LabelControl();
			groupAusfuehrung = new GroupControl();
			labelAb = new LabelControl();
			dtAb = new DateEdit();
			labelZeitfenster = new LabelControl();
			tiVon = new TimeEdit();
			labelBis = new LabelControl();
			tiBis = new TimeEdit();
			chkImmer = new CheckEdit();
			labelRhythmus = new LabelControl();
			txtRhythmus = new TextEdit();
			cbRhythmus = new ComboBoxEdit();
			lblMitarbeiter = new LabelControl();
			cbMitarbeiter = new ComboBoxEdit();
			groupSpecials = new GroupControl();
			groupMandanten = new GroupControl();
			gridCtrlMandanten = new GridControl();
			gridViewMandanten = new GridView();
			((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
			panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)groupAusfuehrung).BeginInit();
			groupAusfuehrung.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)dtAb.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)groupMandanten).BeginInit();
			groupMandanten.SuspendLayout();
			SuspendLayout();
			// 
			// panelControl1
			// 
			panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			panelControl1.Controls.Add(groupMandanten);
			panelControl1.Controls.Add(groupSpecials);
			panelControl1.Controls.Add(groupAusfuehrung);
			panelControl1.Controls.Add(lblAufgabenart);
			panelControl1.Dock = DockStyle.Fill;
			panelControl1.Name = "panelControl1";
			// 
			// lblAufgabenart
			// 
			lblAufgabenart.AutoSize = false;
			lblAufgabenart.Dock = DockStyle.Top;
			lblAufgabenart.Name = "lblAufgabenart";
			lblAufgabenart.Padding = new Padding(8, 0, 0, 0);
			lblAufgabenart.Size = new System.Drawing.Size(1043, 24);
			// 
			// groupAusfuehrung
			// 
			groupAusfuehrung.Controls.Add(labelAb);
			groupAusfuehrung.Controls.Add(dtAb);
			groupAusfuehrung.Controls.Add(labelZeitfenster);
			groupAusfuehrung.Controls.Add(tiVon);
			groupAusfuehrung.Controls.Add(labelBis);
			groupAusfuehrung.Controls.Add(tiBis);
			groupAusfuehrung.Controls.Add(chkImmer);
			groupAusfuehrung.Controls.Add(labelRhythmus);
			groupAusfuehrung.Controls.Add(txtRhythmus);
			groupAusfuehrung.Controls.Add(cbRhythmus);
			groupAusfuehrung.Controls.Add(lblMitarbeiter);
			groupAusfuehrung.Controls.Add(cbMitarbeiter);
			groupAusfuehrung.Dock = DockStyle.Top;
			groupAusfuehrung.Name = "groupAusfuehrung";
			groupAusfuehrung.Size = new System.Drawing.Size(1043, 136);
			groupAusfuehrung.Text = "Ausführung";
			// 
			// labelAb
			// 
			labelAb.Location = new System.Drawing.Point(11, 26);
			labelAb.Name = "labelAb";
			labelAb.Text = "Ausführen ab";
			// 
			// dtAb
			// 
			dtAb.Location = new System.Drawing.Point(190, 23);
			dtAb.Name = "dtAb";
			dtAb.Properties.DisplayFormat.FormatString = "G";
			dtAb.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			dtAb.Size = new System.Drawing.Size(180, 20);
			dtAb.TabIndex = 1;
			// 
			// labelZeitfenster
			// 
			labelZeitfenster.Location = new System.Drawing.Point(11, 52);
			labelZeitfenster.Name = "labelZeitfenster";
			labelZeitfenster.Text = "Zeitfenster von";
			// 
			// tiVon
			// 
			tiVon.Location = new System.Drawing.Point(190, 49);
			tiVon.Name = "tiVon";
			tiVon.Size = new System.Drawing.Size(80, 20);
			tiVon.TabIndex = 2;
			// 
			// labelBis
			// 
			labelBis.Location = new System.Drawing.Point(280, 52);
			labelBis.Name = "labelBis";
			labelBis.Text = "bis";
			// 
			// tiBis
			// 
			tiBis.Location = new System.Drawing.Point(305, 49);
			tiBis.Name = "tiBis";
			tiBis.Size = new System.Drawing.Size(80, 20);
			tiBis.TabIndex = 3;
			// 
			// chkImmer
			// 
			chkImmer.Location = new System.Drawing.Point(400, 49);
			chkImmer.Name = "chkImmer";
			chkImmer.Size = new System.Drawing.Size(150, 20);
			chkImmer.TabIndex = 4;
			chkImmer.Text = "immer (ganzer Tag)";
			// 
			// labelRhythmus
			// 
			labelRhythmus.Location = new System.Drawing.Point(11, 78);
			labelRhythmus.Name = "labelRhythmus";
			labelRhythmus.Text = "Wiederholen alle";
			// 
			// txtRhythmus
			// 
			txtRhythmus.Location = new System.Drawing.Point(190, 75);
			txtRhythmus.Name = "txtRhythmus";
			txtRhythmus.Size = new System.Drawing.Size(50, 20);
			txtRhythmus.TabIndex = 5;
			// 
			// cbRhythmus
			// 
			cbRhythmus.Location = new System.Drawing.Point(250, 75);
			cbRhythmus.Name = "cbRhythmus";
			cbRhythmus.Size = new System.Drawing.Size(120, 20);
			cbRhythmus.TabIndex = 6;
			// 
			// lblMitarbeiter
			// 
			lblMitarbeiter.Location = new System.Drawing.Point(11, 104);
			lblMitarbeiter.Name = "lblMitarbeiter";
			lblMitarbeiter.Text = "Ausführender Mitarbeiter";
			// 
			// cbMitarbeiter
			// 
			cbMitarbeiter.Location = new System.Drawing.Point(190, 101);
			cbMitarbeiter.Name = "cbMitarbeiter";
			cbMitarbeiter.Size = new System.Drawing.Size(250, 20);
			cbMitarbeiter.TabIndex = 7;
			// 
			// groupSpecials
			// 
			groupSpecials.Dock = DockStyle.Top;
			groupSpecials.Name = "groupSpecials";
			groupSpecials.Size = new System.Drawing.Size(1043, 170);
			groupSpecials.Text = "Einstellungen";
			// 
			// groupMandanten
			// 
			groupMandanten.Controls.Add(gridCtrlMandanten);
			groupMandanten.Dock = DockStyle.Top;
			groupMandanten.Name = "groupMandanten";
			groupMandanten.Size = new System.Drawing.Size(1043, 220);
			groupMandanten.Text = "Mandanten/Kanzleien";
			// 
			// gridCtrlMandanten
			// 
			gridCtrlMandanten.Dock = DockStyle.Fill;
			gridCtrlMandanten.MainView = gridViewMandanten;
			gridCtrlMandanten.Name = "gridCtrlMandanten";
			// 
			// gridViewMandanten
			// 
			gridViewMandanten.Name = "gridViewMandanten";
			gridViewMandanten.OptionsBehavior.Editable = false;
			gridViewMandanten.OptionsSelection.MultiSelect = true;
			gridViewMandanten.OptionsView.ShowGroupPanel = false;
			gridViewMandanten.RowClick += gridViewMandanten_RowClick;
			// 
			// DetailBase
			// 
			Controls.Add(panelControl1);
			Name = "DetailBase";
			Size = new System.Drawing.Size(1043, 560);
			((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
			panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)groupAusfuehrung).EndInit();
			groupAusfuehrung.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)dtAb.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)groupMandanten).EndInit();
			groupMandanten.ResumeLayout(false);
			ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components;
		protected PanelControl panelControl1;
		protected LabelControl lblAufgabenart;
		protected GroupControl groupAusfuehrung;
		private LabelControl labelAb;
		protected DateEdit dtAb;
		private LabelControl labelZeitfenster;
		protected TimeEdit tiVon;
		private LabelControl labelBis;
		protected TimeEdit tiBis;
		protected CheckEdit chkImmer;
		private LabelControl labelRhythmus;
		protected TextEdit txtRhythmus;
		protected ComboBoxEdit cbRhythmus;
		protected LabelControl lblMitarbeiter;
		protected ComboBoxEdit cbMitarbeiter;
		protected GroupControl groupSpecials;
		protected GroupControl groupMandanten;
		protected GridControl gridCtrlMandanten;
		protected GridView gridViewMandanten;
	}
}
