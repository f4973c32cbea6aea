/*
 * Lets the user pick a log file and read it. The caller passes FileInfo objects to SetDataSource,
 * which sorts them and binds them to the grid. Öffnen reads the focused file in full and shows its
 * text in a modal, read-only window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
	/// <summary>
	/// Lists log files (name, date, size); "Öffnen" shows the selected one.
	/// </summary>
	internal class ProtokollSelect : Form
	{
		public ProtokollSelect()
		{
			InitializeComponent();
		}

		internal void SetDataSource(IEnumerable<FileInfo> protokolle)
		{
			gridViewProtokolle.Columns.Clear();
			// Sorting by LastWriteTime descending puts the most recently written file in the first
			// row, and ToList binds a fixed list rather than the lazy query.
			gridControlProtokolle.DataSource = protokolle.OrderByDescending(f => f.LastWriteTime).ToList();
			// The columns were generated from the FileInfo properties when the data source was
			// set, and all but these three are hidden.
			foreach (GridColumn column in gridViewProtokolle.Columns)
				column.Visible = column.FieldName == "Name" || column.FieldName == "LastWriteTime" || column.FieldName == "Length";
		}

		/// <summary>
		/// Shows the log file of the focused row, read while the task may still write it.
		/// </summary>
		private void btnOeffnen_Click(object sender, EventArgs e)
		{
			// Nothing happens when no row is focused or the row is not a FileInfo.
			if (!(gridViewProtokolle.GetRow(gridViewProtokolle.FocusedRowHandle) is FileInfo datei)) { return; }

			string text;
			// FileShare.ReadWrite lets the open succeed while another process still has the file
			// open for writing, and Delete lets it be removed or renamed meanwhile.
			using (var stream = new FileStream(datei.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
			using (var reader = new StreamReader(stream))
				text = reader.ReadToEnd();

			// Because of the using block, the modal viewer is disposed once ShowDialog returns.
			using (var form = new Form { Text = datei.Name, Size = new System.Drawing.Size(900, 600), StartPosition = FormStartPosition.CenterParent })
			{
				form.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Text = text });
				form.ShowDialog(this);
			}
		}

		private void InitializeComponent()
		{
			gridControlProtokolle = new GridControl();
			gridViewProtokolle = new GridView();
			btnOeffnen = new SimpleButton();
			btnSchliessen = new SimpleButton();
			SuspendLayout();
			// 
			// gridControlProtokolle
			// 
			gridControlProtokolle.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			gridControlProtokolle.Location = new System.Drawing.Point(12, 12);
			gridControlProtokolle.MainView = gridViewProtokolle;
			gridControlProtokolle.Name = "gridControlProtokolle";
			gridControlProtokolle.Size = new System.Drawing.Size(560, 300);
			// 
			// gridViewProtokolle
			// 
			gridViewProtokolle.Name = "gridViewProtokolle";
			gridViewProtokolle.OptionsBehavior.Editable = false;
			gridViewProtokolle.OptionsView.ShowGroupPanel = false;
			// 
			// btnOeffnen
			// 
			btnOeffnen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOeffnen.Location = new System.Drawing.Point(416, 322);
			btnOeffnen.Name = "btnOeffnen";
			btnOeffnen.Size = new System.Drawing.Size(75, 23);
			btnOeffnen.Text = "Öffnen";
			btnOeffnen.Click += btnOeffnen_Click;
			// 
			// btnSchliessen
			// 
			btnSchliessen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnSchliessen.DialogResult = DialogResult.Cancel;
			btnSchliessen.Location = new System.Drawing.Point(497, 322);
			btnSchliessen.Name = "btnSchliessen";
			btnSchliessen.Size = new System.Drawing.Size(75, 23);
			btnSchliessen.Text = "Schließen";
			// 
			// ProtokollSelect
			// 
			CancelButton = btnSchliessen;
			ClientSize = new System.Drawing.Size(584, 357);
			Controls.Add(gridControlProtokolle);
			Controls.Add(btnOeffnen);
			Controls.Add(btnSchliessen);
			Name = "ProtokollSelect";
			ShowIcon = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Protokolle";
			ResumeLayout(false);
		}

		private GridControl gridControlProtokolle;
		private GridView gridViewProtokolle;
		private SimpleButton btnOeffnen;
		private SimpleButton btnSchliessen;
	}
}
