/*
 * Adds the file import task's settings to the common task panel: subject area, watched and backup
 * folder, days until backups are deleted, one office and a Postbuch flag. The client grid is
 * hidden, and SaveClientSelection keeps its default false, so the base neither restores, validates
 * nor stores clients. PopulateCtrl reads the values back from SpecialProperties through
 * ParseSpecials. PopulateAufgabe passes them to SetPropertiesDigibar after the base has written
 * the common fields, using 0 for anything missing. IsValid adds two checks to the base checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
	/// <summary>
	/// Settings of the file import (AufgabeDigitalbar): subject area, watched and backup folder,
	/// days until backups are deleted, the office the files go to (one of _bo.Kanzleien) and
	/// whether a Postbuch entry is made.
	/// </summary>
	internal class DetailDigibar : DetailBase
	{
		public DetailDigibar(AutoAufgBo bo) : base(bo)
		{
			InitializeComponent();

			// Only the client group is hidden; groupSpecials stays visible and holds the editors
			// built in InitializeComponent.
			groupMandanten.Visible = false;
			cbSachgebiet.Properties.Items.AddRange(_bo.Sachgebiete.ToArray());
			// Each office becomes a checkable item whose Value is the office object itself, which
			// PopulateCtrl and PopulateAufgabe cast back to Kanzlei.
			foreach (var kanzlei in _bo.Kanzleien)
				cbKanzlei.Properties.Items.Add(new CheckedListBoxItem(kanzlei, kanzlei.ToString()));

			cbSachgebiet.EditValueChanged += OnControlChanged;
			txtUeberwacht.EditValueChanged += OnControlChanged;
			txtSicherung.EditValueChanged += OnControlChanged;
			txtTage.EditValueChanged += OnControlChanged;
			cbKanzlei.EditValueChanged += OnControlChanged;
			chkPostbucheintrag.CheckedChanged += OnControlChanged;
		}

		/// <summary>
		/// Sets IsDirty on any change, including the values PopulateCtrl assigns after the base has
		/// finished.
		/// </summary>
		void OnControlChanged(object sender, EventArgs e)
		{
			IsDirty = true;
		}

		internal override void PopulateCtrl()
		{
			base.PopulateCtrl();

			Dictionary<string, string> specials = ParseSpecials(_bo.CurrentAufgabe?.SpecialProperties);
			// A missing key leaves the variable null, which matches no subject area, no office and
			// no "1".
			specials.TryGetValue("Sachgebiet", out string sachgebiet);
			specials.TryGetValue("KanzleiAkteId", out string kanzlei);
			specials.TryGetValue("Postbucheintrag", out string postbucheintrag);
			cbSachgebiet.EditValue = _bo.Sachgebiete.FirstOrDefault(s => s.Id.ToString() == sachgebiet);
			txtUeberwacht.Text = specials.TryGetValue("WatchPath", out string watch) ? watch : string.Empty;
			txtSicherung.Text = specials.TryGetValue("ArchivPath", out string archiv) ? archiv : string.Empty;
			txtTage.Text = specials.TryGetValue("ArchivClearDays", out string tage) ? tage : string.Empty;
			// Only the office whose Ps_Id prints as KanzleiAkteId is checked; without that key
			// every office is unchecked.
			foreach (CheckedListBoxItem item in cbKanzlei.Properties.Items)
				item.CheckState = ((Kanzlei)item.Value).Ps_Id.ToString() == kanzlei ? CheckState.Checked : CheckState.Unchecked;
			// The check states were changed on the items directly, so the edit's displayed value
			// is rebuilt from them here.
			cbKanzlei.RefreshEditValue();
			// Only the exact text "1" counts as checked; PopulateAufgabe writes 1 or 0.
			chkPostbucheintrag.Checked = postbucheintrag == "1";
		}

		internal override bool PopulateAufgabe()
		{
			base.PopulateAufgabe();
			if (!(_bo.CurrentAufgabe is AufgabeDigitalbar aufgabe)) { return false; }

			var sachgebiet = cbSachgebiet.EditValue as Sachgebiete;
			// Several offices can be checked, but only the first checked one in item order is
			// used; none checked gives null and is saved as 0.
			var kanzlei = cbKanzlei.Properties.Items.Where(i => i.CheckState == CheckState.Checked).Select(i => (Kanzlei)i.Value).FirstOrDefault();
			// Empty or non-numeric text is stored as 0 days; the mask and MaxLength of 3 allow at
			// most 999.
			if (!int.TryParse(txtTage.Text, out var days)) { days = 0; }

			// With no subject area chosen, the id is 0 and the name null.
			aufgabe.SetPropertiesDigibar(sachgebiet?.Id ?? 0, sachgebiet?.Name, txtUeberwacht.Text, txtSicherung.Text, days,
				kanzlei?.Ps_Id ?? 0, chkPostbucheintrag.Checked ? 1 : 0);
			return true;
		}

		internal override bool IsValid(out string message)
		{
			if (!base.IsValid(out message)) { return false; }

			// The subject area is required and the watched folder must exist; the backup folder
			// and the day count are not checked.
			if (cbSachgebiet.EditValue == null)
				message = "Bitte wählen Sie ein Standard-Sachgebiet.";
			else if (!System.IO.Directory.Exists(txtUeberwacht.Text))
				message = "Bitte geben Sie einen gültigen Überwachungspfad ein.";
			return message == null;
		}

		private void btnUeberwacht_Click(object sender, EventArgs e)
		{
			// "Transfer" and "TransferSave" are the data-path subfolders the dialogs open in when
			// the text is empty.
			ChooseFolder(txtUeberwacht, "Überwachtes Verzeichnis auswählen", "Transfer");
		}

		private void btnSicherung_Click(object sender, EventArgs e)
		{
			ChooseFolder(txtSicherung, "Sicherungsverzeichnis auswählen", "TransferSave");
		}

		private void InitializeComponent()
		{
			labelSachgebiet = new LabelControl();
			cbSachgebiet = new ComboBoxEdit();
			labelUeberwacht = new LabelControl();
			txtUeberwacht = new TextEdit();
			btnUeberwacht = new SimpleButton();
			labelSicherung = new LabelControl();
			txtSicherung = new TextEdit();
			btnSicherung = new SimpleButton();
			labelTage = new LabelControl();
			txtTage = new TextEdit();
			labelTage2 = new LabelControl();
			labelKanzlei = new LabelControl();
			cbKanzlei = new CheckedComboBoxEdit();
			chkPostbucheintrag = new CheckEdit();
			groupSpecials.SuspendLayout();
			SuspendLayout();
			// 
			// groupSpecials
			// 
			groupSpecials.Controls.Add(labelSachgebiet);
			groupSpecials.Controls.Add(cbSachgebiet);
			groupSpecials.Controls.Add(labelUeberwacht);
			groupSpecials.Controls.Add(txtUeberwacht);
			groupSpecials.Controls.Add(btnUeberwacht);
			groupSpecials.Controls.Add(labelSicherung);
			groupSpecials.Controls.Add(txtSicherung);
			groupSpecials.Controls.Add(btnSicherung);
			groupSpecials.Controls.Add(labelTage);
			groupSpecials.Controls.Add(txtTage);
			groupSpecials.Controls.Add(labelTage2);
			groupSpecials.Controls.Add(labelKanzlei);
			groupSpecials.Controls.Add(cbKanzlei);
			groupSpecials.Controls.Add(chkPostbucheintrag);
			// 
			// labelSachgebiet
			// 
			labelSachgebiet.Location = new System.Drawing.Point(11, 26);
			labelSachgebiet.Name = "labelSachgebiet";
			labelSachgebiet.Text = "Standard-Sachgebiet";
			// 
			// cbSachgebiet
			// 
			cbSachgebiet.Location = new System.Drawing.Point(190, 23);
			cbSachgebiet.Name = "cbSachgebiet";
			cbSachgebiet.Size = new System.Drawing.Size(250, 20);
			cbSachgebiet.TabIndex = 1;
			// 
			// labelUeberwacht
			// 
			labelUeberwacht.Location = new System.Drawing.Point(11, 52);
			labelUeberwacht.Name = "labelUeberwacht";
			labelUeberwacht.Text = "Überwachtes Verzeichnis";
			// 
			// txtUeberwacht
			// 
			txtUeberwacht.Location = new System.Drawing.Point(190, 49);
			txtUeberwacht.Name = "txtUeberwacht";
			txtUeberwacht.Size = new System.Drawing.Size(603, 20);
			txtUeberwacht.TabIndex = 2;
			// 
			// btnUeberwacht
			// 
			btnUeberwacht.Location = new System.Drawing.Point(797, 48);
			btnUeberwacht.Name = "btnUeberwacht";
			btnUeberwacht.Size = new System.Drawing.Size(24, 22);
			btnUeberwacht.TabIndex = 3;
			btnUeberwacht.Text = "...";
			btnUeberwacht.Click += btnUeberwacht_Click;
			// 
			// labelSicherung
			// 
			labelSicherung.Location = new System.Drawing.Point(11, 78);
			labelSicherung.Name = "labelSicherung";
			labelSicherung.Text = "Sicherungsverzeichnis";
			// 
			// txtSicherung
			// 
			txtSicherung.Location = new System.Drawing.Point(190, 75);
			txtSicherung.Name = "txtSicherung";
			txtSicherung.Size = new System.Drawing.Size(603, 20);
			txtSicherung.TabIndex = 4;
			// 
			// btnSicherung
			// 
			btnSicherung.Location = new System.Drawing.Point(797, 74);
			btnSicherung.Name = "btnSicherung";
			btnSicherung.Size = new System.Drawing.Size(24, 22);
			btnSicherung.TabIndex = 5;
			btnSicherung.Text = "...";
			btnSicherung.Click += btnSicherung_Click;
			// 
			// labelTage
			// 
			labelTage.Location = new System.Drawing.Point(11, 104);
			labelTage.Name = "labelTage";
			labelTage.Text = "Sicherungsdateien löschen nach";
			// 
			// txtTage
			// 
			txtTage.Location = new System.Drawing.Point(190, 101);
			txtTage.Name = "txtTage";
			txtTage.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
			txtTage.Properties.MaskSettings.Set("mask", "d");
			txtTage.Properties.MaxLength = 3;
			txtTage.Size = new System.Drawing.Size(32, 20);
			txtTage.TabIndex = 6;
			// 
			// labelTage2
			// 
			labelTage2.Location = new System.Drawing.Point(227, 104);
			labelTage2.Name = "labelTage2";
			labelTage2.Text = "Tagen";
			// 
			// labelKanzlei
			// 
			labelKanzlei.Location = new System.Drawing.Point(11, 130);
			labelKanzlei.Name = "labelKanzlei";
			labelKanzlei.Text = "Kanzlei";
			// 
			// cbKanzlei
			// 
			cbKanzlei.Location = new System.Drawing.Point(190, 127);
			cbKanzlei.Name = "cbKanzlei";
			cbKanzlei.Size = new System.Drawing.Size(250, 20);
			cbKanzlei.TabIndex = 7;
			cbKanzlei.Popup += DetailMandantenImport.checkedComboBoxEditKanzlei_Popup;
			// 
			// chkPostbucheintrag
			// 
			chkPostbucheintrag.Location = new System.Drawing.Point(460, 127);
			chkPostbucheintrag.Name = "chkPostbucheintrag";
			chkPostbucheintrag.Size = new System.Drawing.Size(250, 20);
			chkPostbucheintrag.TabIndex = 8;
			chkPostbucheintrag.Text = "Postbucheintrag erstellen";
			// 
			// DetailDigibar
			// 
			Name = "DetailDigibar";
			groupSpecials.ResumeLayout(false);
			ResumeLayout(false);
		}

		private LabelControl labelSachgebiet;
		private ComboBoxEdit cbSachgebiet;
		private LabelControl labelUeberwacht;
		private TextEdit txtUeberwacht;
		private SimpleButton btnUeberwacht;
		private LabelControl labelSicherung;
		private TextEdit txtSicherung;
		private SimpleButton btnSicherung;
		private LabelControl labelTage;
		private TextEdit txtTage;
		private LabelControl labelTage2;
		private LabelControl labelKanzlei;
		private CheckedComboBoxEdit cbKanzlei;
		private CheckEdit chkPostbucheintrag;
	}
}
