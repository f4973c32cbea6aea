/*
 * A settings panel for an automatic task that imports mta files from a watched directory, copies
 * them to a backup directory and deletes backups after a number of days. PopulateCtrl splits the
 * current task's SpecialProperties string into the three text fields. PopulateAufgabe writes those
 * fields back through SetPropertiesMandantenImport. IsValid accepts only an existing watched
 * directory. Edits to the three fields set IsDirty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils.Win;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using DRAVABEX.Configuration;

namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
	internal class DetailMandantenImport: DetailBase
	{
		/// <summary>
		/// The client grid is hidden from editing: its assignment column is invisible and all rows
		/// are selected, then the grid is disabled, so the task cannot be limited to some clients.
		/// </summary>
		public DetailMandantenImport(AutoAufgBo bo): base(bo)
		{
			InitializeComponent();

			groupMandanten.Text = "Alle Mandanten/Kanzleien";
			gridViewMandanten.Columns["zugeordnet"].Visible = false;
			gridViewMandanten.SelectAll();
			gridCtrlMandanten.Enabled = false;

			txtUeberwacht.EditValueChanged	+= OnControlChanged;
			txtSicherung.EditValueChanged 	+= OnControlChanged;
			txtTage.EditValueChanged 		+= OnControlChanged;
		}

		void OnControlChanged(object sender, EventArgs e)
		{
			IsDirty = true;
		}

		internal override void PopulateCtrl()
		{
			base.PopulateCtrl();

			// The fields are cleared first so that values from a previously shown task never
			// remain; without a current task they stay empty.
			txtUeberwacht.Text 	= string.Empty;
			txtSicherung.Text  	= string.Empty;
			txtTage.EditValue  	= null;

			// The pattern yields key="value" tokens, whose value may hold spaces, or bare tokens.
			// For example, WatchPath="C:\In Box" ArchivClearDays=30 gives WatchPath="C:\In Box"
			// and ArchivClearDays=30. A null property string becomes empty and gives no tokens.
			var attributes	= System.Text.RegularExpressions.Regex.Matches(_bo.CurrentAufgabe?.SpecialProperties ?? string.Empty, @"[^\s""]+=""[^""]*""|[^\s""]+").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value).ToArray();
			foreach (var attribute in attributes)
			{
				if (attribute.StartsWith("WatchPath="))
				{
					// The value is everything after the first '=', so later '=' characters stay in
					// the path, and the surrounding quotes are trimmed off.
					txtUeberwacht.Text = attribute.Substring(attribute.IndexOf("=") + 1).Trim('"');
				}

				if (attribute.StartsWith("ArchivPath="))
				{
					txtSicherung.Text = attribute.Substring(attribute.IndexOf("=") + 1).Trim('"');
				}

				if (attribute.StartsWith("ArchivClearDays="))
				{
					txtTage.EditValue = attribute.Substring(attribute.IndexOf("=") + 1);
				}
			}

			// The list is rebuilt on each call so items don't pile up; Dauerhaft and Sekunden are
			// left out for this task type.
			cbRhythmus.Properties.Items.Clear();
			foreach (Enums.Rhythmus rhythmus in typeof(Enums.Rhythmus).GetEnumValues())
			{
				if (rhythmus == Enums.Rhythmus.Dauerhaft || rhythmus == Enums.Rhythmus.Sekunden) { continue; }
				
				cbRhythmus.Properties.Items.Add(rhythmus);
			}
		}

		internal override bool PopulateAufgabe()
		{
			// A new import task is created before the base fills the shared fields, so those
			// fields land on the right object.
			_bo.CurrentAufgabe = _bo.CurrentAufgabe ?? new AufgabeMandantenImport();
			base.PopulateAufgabe();
			// An existing task of another type is not overwritten; false is returned instead.
			if (!(_bo.CurrentAufgabe is AufgabeMandantenImport aufgabe)) { return false; }

			var path	= txtUeberwacht.Text;
			var archive	= txtSicherung.Text;
			// Empty or non-numeric text is stored as 0 days.
			if (!int.TryParse(txtTage.Text, out var days)) { days = 0; }

			aufgabe.SetPropertiesMandantenImport(path, archive, days);

			return true;
		}

		/// <summary>
		/// The base checks run first. The path message is assigned before the checks, so it is also
		/// passed out when the method returns true.
		/// </summary>
		internal override bool IsValid(out string message)
		{
			if (!base.IsValid(out message)) { return false; }

			var directory = txtUeberwacht.Text;

			message = "Bitte geben Sie einen gültigen Überwachungspfad ein.";

			if (directory.Length == 0) { return false; }
			if (!System.IO.Directory.Exists(directory)) { return false; }

			return true;
		}

		private void panelControl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

		}

		/// <summary>
		/// The dialog starts at the current path or at Transfer under Globals.DataPath. The field
		/// changes only when the user confirms with OK.
		/// </summary>
		private void btnUeberwacht_Click(object sender, EventArgs e)
		{
			var initialPath = txtUeberwacht.Text;
			if (string.IsNullOrWhiteSpace(initialPath))
			{
				initialPath = System.IO.Path.Combine(Globals.DataPath, "Transfer");
			}

			var browser = new DevExpress.XtraEditors.XtraFolderBrowserDialog
			              {
				              Title        = "Überwachtes Verzeichnis auswählen",
				              Description  = "Wählen Sie das zu überwachende Verzeichnis aus. " +
				                             "Alle gültigen mta-Dateien, die sich in diesem Verzeichnis befinden, werden automatisch importiert.",
				              SelectedPath = initialPath
			              };

			if (browser.ShowDialog() == DialogResult.OK) { txtUeberwacht.Text = browser.SelectedPath; }
		}

		/// <summary>
		/// Same as the watched-directory picker, but the default start folder is TransferSave.
		/// </summary>
		private void btnSicherung_Click(object sender, EventArgs e)
		{
			var description = "Wählen Sie ein Sicherungsverzeichnis, in das die mta-Dateien nach dem Import kopiert werden sollen.";
			var initialPath = txtSicherung.Text;
			if (string.IsNullOrWhiteSpace(initialPath))
			{
				initialPath = System.IO.Path.Combine(Globals.DataPath, "TransferSave");
			}

			var browser = new DevExpress.XtraEditors.XtraFolderBrowserDialog
			              {
				              Title        = "Sicherungsverzeichnis auswählen",
				              Description  = description,
				              SelectedPath = initialPath
			              };

			if (browser.ShowDialog() == DialogResult.OK) { txtSicherung.Text = browser.SelectedPath; }
		}
		
		/// <summary>
		/// Finds the checked list inside the popup window and hooks the handler that makes it
		/// single-choice. First throws if the popup holds no such container or list.
		/// </summary>
		internal static void checkedComboBoxEditKanzlei_Popup(object sender, EventArgs e)
		{
			if (sender is IPopupControl popUp)
			{
				var popUpWindow 	= popUp.PopupWindow;
				var popContainer 	= popUpWindow.Controls.OfType<PopupContainerControl>().First();
				var checkBoxList 	= popContainer.Controls.OfType<CheckedListBoxControl>().First();

				checkBoxList.ItemCheck += CheckedListBox_ItemCheck;
			}
		}

		/// <summary>
		/// When an item becomes checked, every other checked item is unchecked. For example, with 0
		/// and 2 checked, checking 4 leaves only 4 checked.
		/// </summary>
		private static void CheckedListBox_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			if (sender is CheckedListBoxControl checkedListBox)
			{
				if (e.State == CheckState.Checked)
				{
					var checkedIndices 	= checkedListBox.CheckedIndices.Cast<int>();
					var lstNotChanged 	= new List<CheckedListBoxItem>();
					foreach (var checkedIndex in checkedIndices)
					{
						if (checkedIndex != e.Index) { lstNotChanged.Add(checkedListBox.Items[checkedIndex]); }
					}

					foreach (var item in lstNotChanged)
					{
						item.CheckState = CheckState.Unchecked;
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls of the special-settings group and adjusts inherited controls. The
		/// day field takes digits only, up to three of them, so 0–999.
		/// </summary>
		private void InitializeComponent()
		{
			btnUeberwacht = new SimpleButton();
			txtUeberwacht = new TextEdit();
			labelControl9 = new LabelControl();
			btnSicherung = new SimpleButton();
			txtSicherung = new TextEdit();
			labelControl8 = new LabelControl();
			labelControl6 = new LabelControl();
			txtTage = new TextEdit();
			labelControl7 = new LabelControl();
			((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
			panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)groupMandanten).BeginInit();
			((System.ComponentModel.ISupportInitialize)groupAusfuehrung).BeginInit();
			groupAusfuehrung.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)tiBis.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)tiVon.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)txtRhythmus.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)cbRhythmus.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)dtAb.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)dtAb.Properties.CalendarTimeProperties).BeginInit();
			((System.ComponentModel.ISupportInitialize)cbMitarbeiter.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)groupSpecials).BeginInit();
			groupSpecials.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)chkImmer.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)txtUeberwacht.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)txtSicherung.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)txtTage.Properties).BeginInit();
			SuspendLayout();
			// 
			// panelControl1
			// 
			panelControl1.Paint += panelControl1_Paint;
			// 
			// lblAufgabenart
			// 
			lblAufgabenart.Appearance.Font = new System.Drawing.Font("Tahoma", 8.5F, System.Drawing.FontStyle.Bold);
			lblAufgabenart.Appearance.Options.UseFont = true;
			// 
			// groupMandanten
			// 
			groupMandanten.Location = new System.Drawing.Point(2, 308);
			groupMandanten.Size = new System.Drawing.Size(1042, 118);
			// 
			// tiBis
			// 
			tiBis.EditValue = new DateTime(2023, 1, 1, 23, 59, 59, 999);
			tiBis.Properties.Appearance.Options.UseTextOptions = true;
			tiBis.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			// 
			// tiVon
			// 
			tiVon.EditValue = new DateTime(2023, 1, 1, 0, 0, 0, 0);
			tiVon.Properties.Appearance.Options.UseTextOptions = true;
			tiVon.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			// 
			// txtRhythmus
			// 
			txtRhythmus.Properties.Appearance.Options.UseTextOptions = true;
			txtRhythmus.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			txtRhythmus.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
			txtRhythmus.Properties.MaskSettings.Set("MaskManagerSignature", "allowNull=False");
			txtRhythmus.Properties.MaskSettings.Set("mask", "d");
			// 
			// cbRhythmus
			// 
			cbRhythmus.Margin = new System.Windows.Forms.Padding(2);
			// 
			// dtAb
			// 
			dtAb.EditValue = null;
			dtAb.Properties.Appearance.Options.UseTextOptions = true;
			dtAb.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			dtAb.Properties.DisplayFormat.FormatString = "G";
			dtAb.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			dtAb.Properties.EditFormat.FormatString = "G";
			dtAb.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			dtAb.Properties.MaskSettings.Set("mask", "G");
			// 
			// cbMitarbeiter
			// 
			cbMitarbeiter.Margin = new System.Windows.Forms.Padding(2);
			cbMitarbeiter.Visible = false;
			// 
			// lblMitarbeiter
			// 
			lblMitarbeiter.Visible = false;
			// 
			// groupSpecials
			// 
			groupSpecials.Controls.Add(labelControl6);
			groupSpecials.Controls.Add(txtTage);
			groupSpecials.Controls.Add(labelControl7);
			groupSpecials.Controls.Add(btnSicherung);
			groupSpecials.Controls.Add(txtSicherung);
			groupSpecials.Controls.Add(labelControl8);
			groupSpecials.Controls.Add(btnUeberwacht);
			groupSpecials.Controls.Add(txtUeberwacht);
			groupSpecials.Controls.Add(labelControl9);
			groupSpecials.Size = new System.Drawing.Size(1043, 140);
			// 
			// btnUeberwacht
			// 
			btnUeberwacht.Location = new System.Drawing.Point(797, 37);
			btnUeberwacht.Margin = new System.Windows.Forms.Padding(2);
			btnUeberwacht.Name = "btnUeberwacht";
			btnUeberwacht.Size = new System.Drawing.Size(16, 20);
			btnUeberwacht.TabIndex = 79;
			btnUeberwacht.Text = "...";
			btnUeberwacht.Click += btnUeberwacht_Click;
			// 
			// txtUeberwacht
			// 
			txtUeberwacht.Location = new System.Drawing.Point(190, 38);
			txtUeberwacht.Margin = new System.Windows.Forms.Padding(2);
			txtUeberwacht.Name = "txtUeberwacht";
			txtUeberwacht.Size = new System.Drawing.Size(603, 20);
			txtUeberwacht.TabIndex = 78;
			// 
			// labelControl9
			// 
			labelControl9.Location = new System.Drawing.Point(11, 40);
			labelControl9.Margin = new System.Windows.Forms.Padding(2);
			labelControl9.Name = "labelControl9";
			labelControl9.Size = new System.Drawing.Size(119, 13);
			labelControl9.TabIndex = 77;
			labelControl9.Text = "Überwachtes Verzeichnis";
			// 
			// btnSicherung
			// 
			btnSicherung.Location = new System.Drawing.Point(797, 60);
			btnSicherung.Margin = new System.Windows.Forms.Padding(2);
			btnSicherung.Name = "btnSicherung";
			btnSicherung.Size = new System.Drawing.Size(16, 20);
			btnSicherung.TabIndex = 82;
			btnSicherung.Text = "...";
			btnSicherung.Click += btnSicherung_Click;
			// 
			// txtSicherung
			// 
			txtSicherung.Location = new System.Drawing.Point(190, 61);
			txtSicherung.Margin = new System.Windows.Forms.Padding(2);
			txtSicherung.Name = "txtSicherung";
			txtSicherung.Size = new System.Drawing.Size(603, 20);
			txtSicherung.TabIndex = 81;
			// 
			// labelControl8
			// 
			labelControl8.Location = new System.Drawing.Point(11, 63);
			labelControl8.Margin = new System.Windows.Forms.Padding(2);
			labelControl8.Name = "labelControl8";
			labelControl8.Size = new System.Drawing.Size(105, 13);
			labelControl8.TabIndex = 80;
			labelControl8.Text = "Sicherungsverzeichnis";
			// 
			// labelControl6
			// 
			labelControl6.Location = new System.Drawing.Point(227, 89);
			labelControl6.Margin = new System.Windows.Forms.Padding(2);
			labelControl6.Name = "labelControl6";
			labelControl6.Size = new System.Drawing.Size(30, 13);
			labelControl6.TabIndex = 85;
			labelControl6.Text = "Tagen";
			// 
			// txtTage
			// 
			txtTage.Location = new System.Drawing.Point(190, 87);
			txtTage.Margin = new System.Windows.Forms.Padding(2);
			txtTage.Name = "txtTage";
			txtTage.Properties.Appearance.Options.UseTextOptions = true;
			txtTage.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			txtTage.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
			txtTage.Properties.MaskSettings.Set("MaskManagerSignature", "allowNull=False");
			txtTage.Properties.MaskSettings.Set("mask", "d");
			txtTage.Properties.MaxLength = 3;
			txtTage.Size = new System.Drawing.Size(32, 20);
			txtTage.TabIndex = 84;
			// 
			// labelControl7
			// 
			labelControl7.Location = new System.Drawing.Point(11, 89);
			labelControl7.Margin = new System.Windows.Forms.Padding(2);
			labelControl7.Name = "labelControl7";
			labelControl7.Size = new System.Drawing.Size(153, 13);
			labelControl7.TabIndex = 83;
			labelControl7.Text = "Sicherungsdateien löschen nach";
			// 
			// DetailMandantenImport
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Name = "DetailMandantenImport";
			((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
			panelControl1.ResumeLayout(false);
			panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)groupMandanten).EndInit();
			((System.ComponentModel.ISupportInitialize)groupAusfuehrung).EndInit();
			groupAusfuehrung.ResumeLayout(false);
			groupAusfuehrung.PerformLayout();
			((System.ComponentModel.ISupportInitialize)tiBis.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)tiVon.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)txtRhythmus.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)cbRhythmus.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)dtAb.Properties.CalendarTimeProperties).EndInit();
			((System.ComponentModel.ISupportInitialize)dtAb.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)cbMitarbeiter.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)groupSpecials).EndInit();
			groupSpecials.ResumeLayout(false);
			groupSpecials.PerformLayout();
			((System.ComponentModel.ISupportInitialize)chkImmer.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)txtUeberwacht.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)txtSicherung.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)txtTage.Properties).EndInit();
			ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.SimpleButton btnUeberwacht;
		private DevExpress.XtraEditors.TextEdit txtUeberwacht;
		private DevExpress.XtraEditors.LabelControl labelControl9;
		private DevExpress.XtraEditors.SimpleButton btnSicherung;
		private DevExpress.XtraEditors.TextEdit txtSicherung;
		private DevExpress.XtraEditors.LabelControl labelControl8;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		/// <summary>
		/// Holds the number of days before backup files are deleted.
		/// </summary>
		private DevExpress.XtraEditors.TextEdit txtTage;
		private DevExpress.XtraEditors.LabelControl labelControl7;
	}
}
