/*
 * Adds the importer task's own settings to the common task panel: an import system chosen from
 * _bo.Importsysteme and the source, backup and destination folders. PopulateCtrl reads these back
 * from the task's SpecialProperties through ParseSpecials. IsValid runs after the base checks.
 * PopulateAufgabe passes the settings to SetPropertiesAkteImporter once the base has written the
 * common fields. Each folder row is built by AddFolder, and its "..." button fills the text
 * through ChooseFolder.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DevExpress.XtraEditors;

namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
	/// <summary>
	/// The AkteImporter (AufgabeAkteImporter) for the selected clients: the import system (one of
	/// _bo.Importsysteme) and the source, backup and destination folders.
	/// </summary>
	internal class DetailAkteImporter : DetailBase
	{
		public DetailAkteImporter(AutoAufgBo bo) : base(bo)
		{
			InitializeComponent();

			// With this set, the base restores the grid selection in PopulateCtrl, requires at
			// least one selected row in IsValid and stores the selected ids in PopulateAufgabe.
			SaveClientSelection = true;
			cbImportsystem.Properties.Items.AddRange(_bo.Importsysteme.ToArray());

			cbImportsystem.EditValueChanged += OnControlChanged;
			txtQuelle.EditValueChanged += OnControlChanged;
			txtSicherung.EditValueChanged += OnControlChanged;
			txtZiel.EditValueChanged += OnControlChanged;
		}

		/// <summary>
		/// Sets IsDirty on any change, including the values PopulateCtrl assigns here after the
		/// base has finished filling its own fields.
		/// </summary>
		void OnControlChanged(object sender, EventArgs e)
		{
			IsDirty = true;
		}

		internal override void PopulateCtrl()
		{
			base.PopulateCtrl();

			// With no current task, ParseSpecials gets null and returns an empty dictionary, so
			// every field below ends up empty.
			Dictionary<string, string> specials = ParseSpecials(_bo.CurrentAufgabe?.SpecialProperties);
			// A missing key leaves impOrgNr null, and no ImpOrg_Nr string equals null, so the
			// combo is cleared; "ImpOrg_Nr=7" selects the system whose number prints as "7".
			specials.TryGetValue("ImpOrg_Nr", out string impOrgNr);
			cbImportsystem.EditValue = _bo.Importsysteme.FirstOrDefault(i => i.ImpOrg_Nr.ToString() == impOrgNr);
			txtQuelle.Text = specials.TryGetValue("DirectorySource", out string source) ? source : string.Empty;
			txtSicherung.Text = specials.TryGetValue("DirectoryBackup", out string backup) ? backup : string.Empty;
			txtZiel.Text = specials.TryGetValue("DirectoryDestination", out string destination) ? destination : string.Empty;
		}

		internal override bool PopulateAufgabe()
		{
			base.PopulateAufgabe();
			// The base has already created a default task if there was none and written the common
			// fields into it; a task of another type stops here with false.
			if (!(_bo.CurrentAufgabe is AufgabeAkteImporter aufgabe)) { return false; }

			// Expects IsValid to have run first, because that check rejects an empty import system
			// and this line reads its members.
			var importsystem = (Importsystem)cbImportsystem.EditValue;
			aufgabe.SetPropertiesAkteImporter(importsystem.ImpOrg_Nr, importsystem.ImpInfo_Path, txtQuelle.Text, txtSicherung.Text, txtZiel.Text);
			return true;
		}

		internal override bool IsValid(out string message)
		{
			if (!base.IsValid(out message)) { return false; }

			// Only the first failing check sets the message. The source must be an existing
			// folder, the destination only needs to be non-empty, and the backup folder is not
			// checked.
			if (cbImportsystem.EditValue == null)
				message = "Bitte wählen Sie ein Importsystem.";
			else if (!System.IO.Directory.Exists(txtQuelle.Text))
				message = "Bitte geben Sie ein gültiges Quellverzeichnis ein.";
			else if (txtZiel.Text.Length == 0)
				message = "Bitte geben Sie ein Zielverzeichnis ein.";
			return message == null;
		}

		private void btnQuelle_Click(object sender, EventArgs e)
		{
			// The second argument is the dialog title; "Transfer" is the subfolder of the data
			// path that the dialog opens in when the text is empty.
			ChooseFolder(txtQuelle, "Quellverzeichnis auswählen", "Transfer");
		}

		private void btnSicherung_Click(object sender, EventArgs e)
		{
			ChooseFolder(txtSicherung, "Sicherungsverzeichnis auswählen", "TransferSave");
		}

		private void btnZiel_Click(object sender, EventArgs e)
		{
			ChooseFolder(txtZiel, "Zielverzeichnis auswählen", "Import");
		}

		private void InitializeComponent()
		{
			labelImportsystem = new LabelControl();
			cbImportsystem = new ComboBoxEdit();
			txtQuelle = new TextEdit();
			txtSicherung = new TextEdit();
			txtZiel = new TextEdit();
			groupSpecials.SuspendLayout();
			SuspendLayout();
			// 
			// groupSpecials
			// 
			groupSpecials.Controls.Add(labelImportsystem);
			groupSpecials.Controls.Add(cbImportsystem);
			AddFolder("Quellverzeichnis", txtQuelle, 52, btnQuelle_Click);
			AddFolder("Sicherungsverzeichnis", txtSicherung, 78, btnSicherung_Click);
			AddFolder("Zielverzeichnis", txtZiel, 104, btnZiel_Click);
			groupSpecials.Size = new System.Drawing.Size(1043, 140);
			// 
			// labelImportsystem
			// 
			labelImportsystem.Location = new System.Drawing.Point(11, 26);
			labelImportsystem.Name = "labelImportsystem";
			labelImportsystem.Text = "Importsystem";
			// 
			// cbImportsystem
			// 
			cbImportsystem.Location = new System.Drawing.Point(190, 23);
			cbImportsystem.Name = "cbImportsystem";
			cbImportsystem.Size = new System.Drawing.Size(250, 20);
			cbImportsystem.TabIndex = 1;
			// 
			// DetailAkteImporter
			// 
			Name = "DetailAkteImporter";
			groupSpecials.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary>
		/// A folder row of groupSpecials: label, text and the "..." button that picks the folder.
		/// </summary>
		private void AddFolder(string caption, TextEdit edit, int top, EventHandler pick)
		{
			// The button sits one pixel above the edit and the label three pixels below it; for
			// top 52 this gives the edit at y 52, the button at 51 and the label at 55, with rows
			// 26 pixels apart.
			var button = new SimpleButton { Location = new System.Drawing.Point(797, top - 1), Size = new System.Drawing.Size(24, 22), Text = "..." };
			button.Click += pick;
			edit.Location = new System.Drawing.Point(190, top);
			edit.Size = new System.Drawing.Size(603, 20);
			groupSpecials.Controls.Add(new LabelControl { Location = new System.Drawing.Point(11, top + 3), Text = caption });
			groupSpecials.Controls.Add(edit);
			groupSpecials.Controls.Add(button);
		}

		private LabelControl labelImportsystem;
		private ComboBoxEdit cbImportsystem;
		private TextEdit txtQuelle;
		private TextEdit txtSicherung;
		private TextEdit txtZiel;
	}
}
