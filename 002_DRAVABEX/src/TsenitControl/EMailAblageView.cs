/*
 * Shows the e-mail list in a read-only grid, with matching menu, context menu and toolbar commands
 * to open, delete and edit the properties of selected mails. SetBusinessObject must run before
 * anything loads: it stores the business object and proxy and hooks the grid events, and
 * InitializeView does nothing while either is missing. InitializeView turns the proxy's filter
 * properties into SQL constraints, has the business object refill its DataSet, and binds the grid
 * to it once. Selection changes, clicks and cell moves keep every command enabled only while rows
 * are selected, and dragging rows hands the proxy's payload string to the drag data object.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;

using DRAVABEX.Applications.KOrg.EMailAblage;
using DRAVABEX.TsenitNET;
using DRAVABEX.TsenitNET.KOrg;
using DRAVABEX.Applications.KOrg.EMail;
using DRAVABEX.Common.KOrg.TransferableObjectSystem;
using DRAVABEX.Diagnostics;
using DRAVABEX.Resources;

namespace TsenitControl
{
	/// <summary>
	/// Primary control of the EMailAblage application.
	/// </summary>
	public class EMailAblageView : KOrgView
	{
		private System.Windows.Forms.ContextMenu mainMenu2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuDeleteMail;
		private System.Windows.Forms.MenuItem menuShowMail;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem löschenToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem anzeigenToolStripMenuItem;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton toolStripButtonOpen;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton toolStripButtonDelete;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.ToolStripMenuItem eigenschaftenToolStripMenuItem;
		private System.Windows.Forms.MenuItem menuItemProperties;
		private System.Windows.Forms.ToolStripButton toolStripButtonProperties;
		private EMailAblageBO _BO;
		private EMailAblageProxy _Proxy;
		
		public EMailAblageView()
		{
			this.InitializeComponent();
			Dbg.D(1, "ctor");

			ResourceLoader resourceLoader = ResourceLoader.Instance;			
			// Replaces the designer images with bitmaps from ResourceLoader, giving each toolbar
			// button and its context-menu counterpart the same image.
			this.toolStripButtonOpen.Image = this.anzeigenToolStripMenuItem.Image = resourceLoader.LoadBitmap(Misc.ImageShowDocument);
			this.toolStripButtonDelete.Image = this.löschenToolStripMenuItem.Image = resourceLoader.LoadBitmap(Misc.ImageDeleteDocument);
			this.toolStripButtonProperties.Image = this.eigenschaftenToolStripMenuItem.Image = resourceLoader.LoadBitmap(Misc.ImageShowProperties);
		}

		public override void SetBusinessObject(BusinessObject bo, TsenitDocumentProxy proxy)
		{
			base.SetBusinessObject(bo, proxy);
			_BO = bo as EMailAblageBO;
			_Proxy = proxy as EMailAblageProxy;

			// The drag-data handler reads _Proxy, which is only assigned just above.
			grd.Model.SelectionChanged += new Syncfusion.Windows.Forms.Grid.GridSelectionChangedEventHandler(Model_SelectionChanged);
			grd.CurrentCellMoved +=new Syncfusion.Windows.Forms.Grid.GridCurrentCellMovedEventHandler(grd_CurrentCellMoved);
			grd.Click +=new EventHandler(grd_Click);
			grd.Model.QueryOleDataSourceData += new Syncfusion.Windows.Forms.Grid.GridQueryOleDataSourceDataEventHandler(Model_QueryOleDataSourceData);
			grd.QueryCanOleDragRange += new Syncfusion.Windows.Forms.Grid.GridQueryCanOleDragRangeEventHandler(grd_QueryCanOleDragRange);
		}

		void grd_QueryCanOleDragRange(object sender, Syncfusion.Windows.Forms.Grid.GridQueryCanOleDragRangeEventArgs e)
		{
			// Allows every selected range to be dragged.
			e.Cancel = false;
		}
		
		void Model_QueryOleDataSourceData(object sender, Syncfusion.Windows.Forms.Grid.GridQueryOleDataSourceDataEventArgs e)
		{
			// Supplies the proxy's pipe-separated string as the drag data.
			e.DataObject.SetData(this._Proxy.GetDragNDropData());
			e.Handled = true;
		}
		
		void grd_Click(object sender, EventArgs e)
		{
			this.updateMenuitemstates();
		}

		void grd_CurrentCellMoved(object sender, Syncfusion.Windows.Forms.Grid.GridCurrentCellMovedEventArgs e)
		{
			this.updateMenuitemstates();
		}
		
		void Model_SelectionChanged(object sender, Syncfusion.Windows.Forms.Grid.GridSelectionChangedEventArgs e)
		{
			this.updateMenuitemstates();
		}

		/// <summary>
		/// Designer layout: the Bearbeiten menu, the context menu and the toolbar each wire Open,
		/// Properties and Delete to the same three handlers, and double-click and Enter in the grid
		/// also open the selected mail.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			Syncfusion.Windows.Forms.Grid.GridStyleInfo gridStyleInfo1 = new Syncfusion.Windows.Forms.Grid.GridStyleInfo();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EMailAblageView));
			this.mainMenu2 = new System.Windows.Forms.ContextMenu();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuShowMail = new System.Windows.Forms.MenuItem();
			this.menuItemProperties = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuDeleteMail = new System.Windows.Forms.MenuItem();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.anzeigenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.eigenschaftenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.löschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonOpen = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonProperties = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			((System.ComponentModel.ISupportInitialize)(this.grd)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// grd
			// 
			this.grd.ContextMenuStrip = this.contextMenuStrip1;
			gridStyleInfo1.ReadOnly = true;
			this.grd.TableStyle = gridStyleInfo1;
			this.grd.DoubleClickInDataRow += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.grd_DoubleClickInDataRow);
			this.grd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grd_KeyDown);
			this.grd.Location = new System.Drawing.Point(0, 25);
			this.grd.Size = new System.Drawing.Size(600, 242);
			// 
			// helpProvider
			// 
			this.helpProvider.HelpFile = "SV90.chm";
			// 
			// mainMenu2
			// 
			this.mainMenu2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem3});
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 0;
			this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuShowMail,
            this.menuItemProperties,
            this.menuItem1,
            this.menuDeleteMail});
			this.menuItem3.Text = "&Bearbeiten";
			// 
			// menuShowMail
			// 
			this.menuShowMail.Index = 0;
			this.menuShowMail.Text = "&Öffnen";
			this.menuShowMail.Click += new System.EventHandler(this.showSelectedMail);
			// 
			// menuItemProperties
			// 
			this.menuItemProperties.Index = 1;
			this.menuItemProperties.Text = "&Eigenschaften";
			this.menuItemProperties.Click += new System.EventHandler(this.toolStripButtonProperties_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "-";
			// 
			// menuDeleteMail
			// 
			this.menuDeleteMail.Index = 3;
			this.menuDeleteMail.Text = "&Löschen";
			this.menuDeleteMail.Click += new System.EventHandler(this.menuDeleteMail_Click);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.anzeigenToolStripMenuItem,
            this.eigenschaftenToolStripMenuItem,
            this.toolStripSeparator3,
            this.löschenToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(154, 76);
			// 
			// anzeigenToolStripMenuItem
			// 
			this.anzeigenToolStripMenuItem.Name = "anzeigenToolStripMenuItem";
			this.anzeigenToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
			this.anzeigenToolStripMenuItem.Text = "&Öffnen";
			this.anzeigenToolStripMenuItem.Click += new System.EventHandler(this.showSelectedMail);
			// 
			// eigenschaftenToolStripMenuItem
			// 
			this.eigenschaftenToolStripMenuItem.Name = "eigenschaftenToolStripMenuItem";
			this.eigenschaftenToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
			this.eigenschaftenToolStripMenuItem.Text = "&Eigenschaften";
			this.eigenschaftenToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonProperties_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(150, 6);
			// 
			// löschenToolStripMenuItem
			// 
			this.löschenToolStripMenuItem.Name = "löschenToolStripMenuItem";
			this.löschenToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
			this.löschenToolStripMenuItem.Text = "&Löschen";
			this.löschenToolStripMenuItem.Click += new System.EventHandler(this.menuDeleteMail_Click);
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonOpen,
            this.toolStripButtonProperties,
            this.toolStripSeparator1,
            this.toolStripButtonDelete,
            this.toolStripSeparator2});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStrip1.Size = new System.Drawing.Size(600, 25);
			this.toolStrip1.TabIndex = 3;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripButtonOpen
			// 
			this.toolStripButtonOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonOpen.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonOpen.Image")));
			this.toolStripButtonOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonOpen.Name = "toolStripButtonOpen";
			this.toolStripButtonOpen.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonOpen.Text = "Öffnen...";
			this.toolStripButtonOpen.Click += new System.EventHandler(this.showSelectedMail);
			// 
			// toolStripButtonProperties
			// 
			this.toolStripButtonProperties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonProperties.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonProperties.Image")));
			this.toolStripButtonProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonProperties.Name = "toolStripButtonProperties";
			this.toolStripButtonProperties.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonProperties.Text = "Eigenschaften...";
			this.toolStripButtonProperties.Click += new System.EventHandler(this.toolStripButtonProperties_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonDelete
			// 
			this.toolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDelete.Image")));
			this.toolStripButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonDelete.Name = "toolStripButtonDelete";
			this.toolStripButtonDelete.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonDelete.Text = "Löschen";
			this.toolStripButtonDelete.Click += new System.EventHandler(this.menuDeleteMail_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// EMailAblageView
			// 
			this.Controls.Add(this.toolStrip1);
			this.helpProvider.SetHelpKeyword(this, "8");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.helpProvider.SetHelpString(this, "");
			this.Name = "EMailAblageView";
			this.helpProvider.SetShowHelp(this, true);
			this.Size = new System.Drawing.Size(600, 267);
			this.Controls.SetChildIndex(this.toolStrip1, 0);
			this.Controls.SetChildIndex(this.grd, 0);
			((System.ComponentModel.ISupportInitialize)(this.grd)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		void grd_DoubleClickInDataRow(object sender, Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs e)
		{
			this.showSelectedMail(sender, e);
		}
		
		public override Menu GetMenu()
		{
			return mainMenu2;
		}

		public override void RefreshContent()
		{
			InitializeView();
		}
		
		public override void ChangeNotification(ChangeEventArgs eventArgs)
		{
			InitializeView();
		}

		private void InitializeView()
		{
			// Returns early until SetBusinessObject has supplied both the business object and the
			// proxy.
			if (null == _BO || null == _Proxy)
			{
				return;
			}
			
			WaitCursor();
			
			string zustKanzleiConstraint = _Proxy.PropertyAsConstraint(KOrgPropertyNames.ResponsibleOffice, "ResponsibleOfficeNr", "ResponsibleOfficeId");
			string zustMitarbeiterConstraint = _Proxy.PropertyAsConstraint(KOrgPropertyNames.ResponsibleClerk, "ResponsibleClerkNr", "ResponsibleClerkId");
			string zustPartnerConstraint = _Proxy.PropertyAsConstraint(KOrgPropertyNames.ResponsiblePartner, "ResponsiblePartnerNr", "ResponsiblePartnerId");
			
			object propertyValue = _Proxy.GetProperty(KOrgPropertyNames.AssociatedPersonType);
			string erstelltFuerConstraint = _Proxy.PropertyAsConstraint(KOrgPropertyNames.AssociatedPerson, "AssociatedPersonNr", "AssociatedPersonId");
			// The person-type filter is appended to the person constraint unless it is '<alle>' or
			// '0', with single quotes doubled; for example, type A with a non-empty person
			// constraint adds ' AND (AssociatedPersonType = 'A')'.
			if (propertyValue != null && propertyValue.ToString() != "<alle>" && propertyValue.ToString() != "0")
			{
				erstelltFuerConstraint += erstelltFuerConstraint.Length > 0 ? " AND " : "";
				erstelltFuerConstraint += "(AssociatedPersonType = '" + propertyValue.ToString().Replace("'", "''") + "')";
			} 
			//else leave it as it is
			
			DataSet dataSet = _BO.UpdateDataSet(zustKanzleiConstraint, zustMitarbeiterConstraint, zustPartnerConstraint, erstelltFuerConstraint,
			                                    _Proxy.GeneralProperties.Year);
			// Bound only once: later refreshes refill the same table inside the reused DataSet, so
			// the existing DataView shows the new rows.
			if (grd.DataSource == null)
			{
				DataView view = new DataView(dataSet.Tables[0]);
				view.AllowDelete = false;
				view.AllowNew = false;
				view.AllowEdit = false;
				grd.DataSource = view;
			} 

			DefaultCursor();
			
			this.updateMenuitemstates();
		}

		/// <summary>
		/// Builds one key per selected row and returns an empty list, never null, when nothing is
		/// selected. Each listed column must hold a non-null int (EntryId a string), otherwise the
		/// cast throws.
		/// </summary>
		private IList<EMailKeyBean> GetSelectectedMailKeys()
		{
			DataTable selection = grd.GetSelection();
			
			IList<EMailKeyBean> mailKeys = new List<EMailKeyBean>();
			if (selection == null || selection.Rows.Count < 1)
			{
				return mailKeys;
			}

			foreach (DataRow row in selection.Rows)
			{
				mailKeys.Add(new EMailKeyBean((int)row["idEMail"], (string)row["EntryId"], (int)row["ResponsibleOffice"], (int)row["AssociatedPerson"], (int)row["Year"]));
			}

			return mailKeys;
		}
		
		/// <summary>
		/// Order matters: an empty selection only shows a message, the user must confirm, and only
		/// a successful delete asks the proxy to refresh the tree.
		/// </summary>
		private void menuDeleteMail_Click(object sender, System.EventArgs e)
		{
			IList<EMailKeyBean> mailKeys = this.GetSelectectedMailKeys();
			
			if (mailKeys.Count == 0)
			{
				ShowMessage("Keine E-Mails zum löschen ausgewählt", "Liste der E-Mails");
				return;
			}
			
			if (DialogResult.No == MessageBox.Show(this, "Möchten Sie die ausgewählten E-Mails wirklich löschen? Auch in der Akte angelegte Verknüpfungen zu dieser E-Mail werden gelöscht.", "Liste der E-Mails", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
			{
				return;
			}

			string errorString = "";
			if (!_BO.DeleteMails(mailKeys, ref errorString))
			{
				ShowMessage("Die E-Mail konnte nicht gelöscht werden:\n\n" + errorString, "Liste der E-Mails");
				return;
			}
			
			_Proxy.SendMsgRefreshTree();
		}

		/// <summary>
		/// Only the first selected mail is opened, even when several rows are selected.
		/// </summary>
		private void showSelectedMail(object sender, System.EventArgs e)
		{
			IList<EMailKeyBean> mailKeys = this.GetSelectectedMailKeys();
			
			if (mailKeys.Count == 0)
			{
				ShowMessage("Keine E-Mails zum anzeigen.", "Liste der E-Mails");
				return;
			}
			
			string errorString = "";
			EMailKeyBean toShow = null;
			foreach (EMailKeyBean currentBean in mailKeys)
			{
				toShow = currentBean;
				//take the first of the available keys ;)
				break;
			}
			
			if (!_BO.GetOutlookItem(toShow, ref errorString))
			{
				ShowMessage("Die E-Mail kann nicht angezeigt werden:\n\n" + errorString, "Liste der E-Mails");
				return;
			}
		}
		
		/// <summary>
		/// All nine commands share one flag, so each is enabled exactly when at least one row is
		/// selected.
		/// </summary>
		private void updateMenuitemstates()
		{
			DataTable currentSelection = grd.GetSelection();
			bool hasSelection = currentSelection != null && currentSelection.Rows.Count > 0;
			anzeigenToolStripMenuItem.Enabled = hasSelection;
			löschenToolStripMenuItem.Enabled = hasSelection;
			eigenschaftenToolStripMenuItem.Enabled = hasSelection;
			menuDeleteMail.Enabled = hasSelection;
			menuShowMail.Enabled = hasSelection;
			menuItemProperties.Enabled = hasSelection;
			toolStripButtonDelete.Enabled = hasSelection;
			toolStripButtonOpen.Enabled = hasSelection;
			toolStripButtonProperties.Enabled = hasSelection;
		}

		internal System.Data.DataTable GetCurrentSelection()
		{
			return grd.GetSelection();
		}

		/// <summary>
		/// Shows one line per error message in a single box; nothing appears for an empty
		/// dictionary.
		/// </summary>
		internal void ShowDropToAkteFailedError(IDictionary<int, string> errors)
		{
			if (errors.Count > 0)
			{
				string errormessage = "";
				foreach (int id in errors.Keys)
				{
					errormessage += errors[id] + "\n";
				}
				MessageBox.Show("Das Verknüpfen des Dokuments ist fehlgeschlagen:\n\n" + errormessage, "Liste der E-Mails", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private void grd_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The enabled state of the open command serves as the has-selection check, so Enter
			// without a selection does nothing.
			if (!anzeigenToolStripMenuItem.Enabled)
			{
				return;
			}
			
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
			{
				this.showSelectedMail(sender, e);
			}
		}

		/// <summary>
		/// Null while the grid is not bound to a DataView.
		/// </summary>
		internal DataView CurrentDataView { 
			get { return grd.DataSource as DataView; }
		}
		/// <summary>
		/// Passes the selected keys and the clerk id to the EMail application's UpdateMails, then
		/// reloads the list; does nothing when no row is selected.
		/// </summary>
		private void toolStripButtonProperties_Click(object sender, System.EventArgs e)
		{
			IList<EMailKeyBean> mailKeys = this.GetSelectectedMailKeys();
			
			if (mailKeys.Count > 0)
			{
				(new DRAVABEX.Applications.KOrg.EMail.ApplicationClass()).UpdateMails(mailKeys, _Proxy.GeneralProperties.ClerkId);
				RefreshContent();
			}
		}
	}
}
