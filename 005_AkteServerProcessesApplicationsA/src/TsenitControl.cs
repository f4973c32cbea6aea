/*
 * Hosts the workspace for automatic tasks of one type: a detail panel at the top of a vertical
 * split and a read-only grid of tasks below it. SetBusinessObject and AfterCreate capture the
 * business object and the proxy. RefreshContent, Save and delete all call
 * InitDataSourceAndDetails, which reads the task type from the proxy, builds the matching detail
 * panel, sets which buttons are enabled and rebinds the grid. Selecting a row makes that task the
 * business object's CurrentAufgabe and fills the panel from it; Save writes the panel back, stores
 * the task, reloads and refocuses it. Before another row, a new task or a cancelled switch,
 * Beenden offers to save unsaved panel edits, and _ignoreGridViewAufgabenSelectionChangedEvent
 * mutes the selection handler while code changes the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DRAVABEX.TsenitNET;

namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
    /// <summary>
    /// Exposed to COM under this ProgId, so a host can create the control by that name.
    /// </summary>
    [ComVisible(true)]
    [ProgId("DRAVABEX.Applications.Global.AutoAufgaben.1")]
    public class TsenitControl : TsenitViewControl
    {
        /// <summary>
        /// Document proxy taken in AfterCreate; read for the windowless flag and for the task-type
        /// property.
        /// </summary>
        private AktenProxy _proxy;
        /// <summary>
        /// Set only in SetBusinessObject, and only when the given object is an AutoAufgBo;
        /// otherwise it stays null.
        /// </summary>
        private AutoAufgBo _bo;
        /// <summary>
        /// Detail panel for the current task type, rebuilt on every InitDataSourceAndDetails;
        /// IsDirty reads and writes its dirty flag.
        /// </summary>
        private DetailBase _detail;
        /// <summary>
        /// Row handle whose task was last loaded into the panel, used to restore focus when the
        /// save prompt is cancelled; starts at 0 and is -1 after a new task is started.
        /// </summary>
        private int _selectedRowGridViewAufgaben;
        /// <summary>
        /// While true, gridViewAufgaben_SelectionChanged returns at once, so selection changes made
        /// by code neither prompt nor reload the panel.
        /// </summary>
        private bool _ignoreGridViewAufgabenSelectionChangedEvent;
        /// <summary>
        /// Created on first use and reused for every later call, so the dialog keeps its last
        /// chosen date.
        /// </summary>
        private FormDatePicker _frmDatePicker;
        /// <summary>
        /// Created on first use with the business object and reused for every later call.
        /// </summary>
        private FormListLog _frmListLog;

        private System.ComponentModel.IContainer components;
        private Dorrinex.Resources.ImageCollections.ResourceImageCollection resourceImageCollection1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem barButtonSpeichern;
        private DevExpress.XtraBars.BarButtonItem barButtonProtokolle;
        private DevExpress.XtraBars.BarButtonItem barButtonLoeschen;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.XtraFolderBrowserDialog xtraFolderBrowserDialog1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraBars.BarButtonItem barButtonNeu;
        private DevExpress.XtraBars.BarButtonItem barButtonProtokolleDel;
        private DevExpress.Utils.ToolTipController toolTipController1;
        internal DevExpress.XtraGrid.Views.Grid.GridView gridViewAufgaben;
        private DevExpress.XtraGrid.GridControl gridControlAufgaben;
        private DevExpress.Utils.DefaultToolTipController defaultToolTipController1;
        private DevExpress.XtraBars.PopupMenu popupMenuGridView1;
        private DevExpress.XtraBars.BarButtonItem barButtonItemShowLogEntries;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.ContextMenu akteMenu;
        private System.Windows.Forms.MenuItem menuItemHilfe;
        private System.Windows.Forms.MenuItem menuItemHilfeEigenschaften;
        private System.Windows.Forms.MenuItem menuItemHilfeDokument;
        private System.Windows.Forms.Panel autoScrollPanel;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;

        public TsenitControl()
        {
            try
            {
                // This call is required by the Windows.Forms Designer.
                InitializeComponent();

                // Keeps the split container as large as the scroll panel's client area but never
                // below its designer minimum of 1043 x 837, so a smaller control scrolls instead
                // of squeezing the panels.
                autoScrollPanel.Resize += AutoScrollPanel_Resize;

                // These captions replace the shorter ones set in InitializeComponent.
                barButtonSpeichern.Caption = "Aufgabe speichern";
                barButtonProtokolle.Caption = "Protokolle anzeigen";
                barButtonLoeschen.Caption = "Aufgabe löschen";
                barButtonNeu.Caption = "Neue Aufgabe";

                // HelpProvider
                wikiHelpProvider.DefaultHelpString = "HID_AKTE_STAMMDATEN_AUTOMATISCHEAUFGABEN_ARBEITSBEREICH";
                // Same help file and topic as menuItemHilfeDokument_Click uses.
                wikiHelpProvider.HelpNamespace = "akte_stammdaten.xml";
                wikiHelpProvider.SetShowHelp(this, true);
                // oldhelpProvider: ausblenden
                helpProvider.SetShowHelp(this, false);
            }
            catch (System.Exception ex)
            {
                // Errors during setup are shown instead of rethrown, so construction finishes even
                // if part of the setup did not run.
                ShowException(ex, "");
            }
        }

        public override void SetBusinessObject(BusinessObject bo, TsenitDocumentProxy proxy)
        {
            // Reset before the type check, so a business object of another type leaves _bo null
            // rather than keeping the previous one.
            _bo = null;  // Für Monitor-Umschaltung!
            if (bo is AutoAufgBo)
            {
                _bo = (AutoAufgBo)bo;
            }
            base.SetBusinessObject(bo, proxy);
        }

        /// <summary>
        /// The getter always returns the fixed title; a value assigned is still passed to the base
        /// but never read back here.
        /// </summary>
        public override string Text
        {
            get => "Automatische Aufgaben";
            set => base.Text = value;
        }

        #region MainMenu Delegation
        /// <summary>
        /// The host gets the help menu built in InitializeComponent, with its Eigenschaften and
        /// Dokument entries.
        /// </summary>
        public override Menu GetMenu()
        {
            return akteMenu;
        }

        private void menuItemHilfeDokument_Click(object sender, EventArgs e)
        {
            helpProvider.ShowWikiHelp("akte_stammdaten.xml", "HID_AKTE_STAMMDATEN_AUTOMATISCHEAUFGABEN_ARBEITSBEREICH");
        }

        private void menuItemHilfeEigenschaften_Click(object sender, EventArgs e)
        {
            helpProvider.ShowWikiHelp("akte_stammdaten.xml", "HID_AKTE_STAMMDATEN_AUTOMATISCHEAUFGABEN_EIGENSCHAFTEN");
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Wird aufgerufen, nachdem die Businessklasse erzeugt und die Initialisierung erfolgt ist (Create in der Businessklasse)
        /// </summary>
        /// <param name="tsenitDocumentProxy">Die Businessklasse</param>
        public override void AfterCreate(TsenitDocumentProxy tsenitDocumentProxy)
        {
            base.AfterCreate(tsenitDocumentProxy);
            _proxy = tsenitDocumentProxy as AktenProxy;
            // With no task types at all, the user is warned and the proxy's init message is marked
            // as failed.
            if (_bo.Aufgabenarten.Length == 0)
            {
                _ = System.Windows.Forms.MessageBox.Show("Es wurden keine Automatischen Aufgaben gefunden.\r\nDas Dokument kann nicht geöffnet werden.", "Automatische Aufgaben", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                tsenitDocumentProxy.InitMessage.InitAppFailed = true;
            }
        }

        /// <summary>
        /// Initialisiert das Grid (gridControlAufgaben) und alle Detailkomponenten, 
        /// d.h. Laden der Daten und Initialisierung der Detail-Panels
        /// </summary>
        private void InitDataSourceAndDetails(bool deactivateSelectionChangedEvent = false)
        {
            // Without a window there are no controls to build or bind.
            if (_proxy.IsWindowLess)
            {
                return;
            }
            // The task type is stored as a numeric string and cast to Enums.AufgabenArt below; if
            // it is missing or not a number, panel, buttons and grid stay as they are.
            if (!int.TryParse(_proxy.Properties[AutoAufgabenProperties.Aufgabenart], out int aufgabenartValue))
            {
                return;
            }
            // Without a portal login all five toolbar buttons are switched off and labelInfo,
            // which fills panelControl1, shows the reason; the grid is not bound.
            if (!_bo.CheckPortalLogin())
            {
                barButtonNeu.Enabled = false;
                barButtonSpeichern.Enabled = false;
                barButtonLoeschen.Enabled = false;
                barButtonProtokolle.Enabled = false;
                barButtonProtokolleDel.Enabled = false;
                labelInfo.Text = (_bo.Location == DRAVABEX.TsenitNET.Location.Kanzlei ? "Diese Kanzlei" : "Dieser Mandant") + " besitzt kein aktives DORRINEX Direkt.";
                return;
            }
            Cursor = Cursors.WaitCursor;
            Static.Trace.TraceInformation(" --- BEGINN");
            // This also removes labelInfo, so the text set above is visible only until a
            // successful load.
            panelControl1.Controls.Clear();
            _detail?.Dispose();
            // Must run before the switch, which reads CurrentAufgabenArt.
            _bo.SetCurrentAufgabenArt((Enums.AufgabenArt)aufgabenartValue);

            // Types that allow a single task enable "Neu" only while the list is empty.
            // BuchungenAusAOC, AkteImporter and SmartConnectSync allow any number.
            // DorrinexOnlineRights and MandantenImport can never be deleted from here.
            switch (_bo.CurrentAufgabenArt.Art)
            {
                case Enums.AufgabenArt.DateiImportAktenmanager:
                    _detail = new DetailDigibar(_bo);
                    barButtonNeu.Enabled = _bo.Aufgaben.Count == 0;
                    barButtonLoeschen.Enabled = _bo.Aufgaben.Count > 0;
                    break;
                case Enums.AufgabenArt.BuchungenAusAOC:
                    _detail = new DetailBuchungen(_bo);
                    barButtonNeu.Enabled = true;    // Immer aktivieren
                    barButtonLoeschen.Enabled = _bo.Aufgaben.Count > 0;
                    break;
                case Enums.AufgabenArt.DorrinexOnlineRights:
                    _detail = new DetailDorrinexOnlineRights(_bo);
                    barButtonNeu.Enabled = _bo.Aufgaben.Count == 0;
                    barButtonLoeschen.Enabled = false;
                    break;
                case Enums.AufgabenArt.AkteImporter:
                    _detail = new DetailAkteImporter(_bo);
                    barButtonNeu.Enabled = true;    // Immer aktivieren
                    barButtonLoeschen.Enabled = _bo.Aufgaben.Count > 0;
                    break;
                case Enums.AufgabenArt.Devisenkurse:
                    _detail = new DetailDevisenkurse(_bo);
                    barButtonNeu.Enabled = _bo.Aufgaben.Count == 0;
                    barButtonLoeschen.Enabled = _bo.Aufgaben.Count > 0;
                    break;
                case Enums.AufgabenArt.MandantenImport:
                    _detail = new DetailMandantenImport(_bo);
                    barButtonNeu.Enabled = _bo.Aufgaben.Count == 0;
                    barButtonLoeschen.Enabled = false;
                    break;
                case Enums.AufgabenArt.PortalnachrichtenLoeschen:
                    _detail = new DetailPortalnachrichtenLoeschen(_bo);
                    barButtonNeu.Enabled = _bo.Aufgaben.Count == 0;
                    barButtonLoeschen.Enabled = _bo.Aufgaben.Count > 0;
                    break;
                case Enums.AufgabenArt.SmartConnectSync:
                    _detail = new DetailSmartConnectSync(_bo);
                    barButtonNeu.Enabled = true;    // Immer aktivieren
                    barButtonLoeschen.Enabled = _bo.Aufgaben.Count > 0;
                    break;
                // Unknown types get the base panel and leave Neu and Löschen as they were before.
                default:
                    _detail = new DetailBase(_bo);
                    break;
            }

            // Fixe Größe des oberen Panels (Tipp von DevExpress)
            int preferredHeight = _detail.GetPreferredHeight();
            // Top panel and splitter both follow the panel's own height; for example, 350 gives a
            // 350-pixel detail area and leaves the rest of the split height to the grid.
            splitContainerControl1.Panel1.MinSize = preferredHeight;
            splitContainerControl1.SplitterPosition = preferredHeight;

            _detail.Parent = panelControl1;
            _detail.Dock = DockStyle.Top;

            // Tasks are only selected in the grid; editing happens in the detail panel.
            gridViewAufgaben.OptionsBehavior.Editable = false;
            // The suppression flag is set only for the rebinding; the finally block clears it,
            // clears the dirty flag and restores the cursor even if GetDataSource throws.
            _ignoreGridViewAufgabenSelectionChangedEvent = deactivateSelectionChangedEvent;
            gridControlAufgaben.DataSource = null;
            try
            {
                gridControlAufgaben.DataSource = _bo.GetDataSource();
            }
            finally
            {
                _ignoreGridViewAufgabenSelectionChangedEvent = false;
                IsDirty = false;
                Static.Trace.TraceInformation(" --- ENDE");
                Cursor = Cursors.Default;
            }

            // For Mandant and Kanzlei the client list is fixed to its first row and locked. If the
            // client already has a job, new, save and delete are switched off and the panel is
            // locked, so the save prompt cannot store the shared task with this client alone.
            if (_bo.Location == DRAVABEX.TsenitNET.Location.Mandant || _bo.Location == DRAVABEX.TsenitNET.Location.Kanzlei)
            {
                if (_bo.MandantAlreadyInJob)
                {
                    barButtonNeu.Enabled = false;
                    barButtonSpeichern.Enabled = false;
                    barButtonLoeschen.Enabled = false;
                    _detail.Enabled = false;
                }

                // The first client row is selected only if the list has rows, since SelectRow(0)
                // on an empty view has no row to select.
                if (_detail.GridViewMandanten.RowCount > 0)
                {
                    _detail.GridViewMandanten.SelectRow(0);
                }

                _detail.GridControlMandanten.Enabled = false;
            }
        }

        public override void RefreshContent()
        {
            Static.Trace.TraceInformation(" --- BEGINN");
            gridViewAufgaben.Columns.Clear();

            // Rebinds with the selection handler muted, so it neither prompts nor loads; the lines
            // below pick the row and load the panel instead.
            InitDataSourceAndDetails(true);
            base.RefreshContent();

            // Read before SelectRow(0): if nothing was selected, the array stays empty and loading
            // row 0 is left to the SelectionChanged event that SelectRow raises, now that the flag
            // is cleared again.
            int[] selectedRows = gridViewAufgaben.GetSelectedRows();
            // Fokus setzen
            if (selectedRows.Length == 0 && gridViewAufgaben.RowCount > 0)
            {
                gridViewAufgaben.SelectRow(0);
            }

            // Detail initialisieren
            if (selectedRows.Length > 0)
            {
                Static.Trace.TraceInformation("CALL PopulateDetail");
                // Only the first selected row is shown in the panel.
                PopulateDetail(selectedRows[0]);
            }
            Static.Trace.TraceInformation(" --- ENDE");
        }


        private void barButtonProtokolle_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Log files belong to one task, so a current task is required first.
            if (_bo.CurrentAufgabe == null)
            {
                _ = System.Windows.Forms.MessageBox.Show("Bitte wählen Sie die Aufgabe, für die Sie die Protokolle einsehen möchten.");
                return;
            }
            IEnumerable<FileInfo> protokolle = _bo.GetProtokolle();
            ProtokollSelect selectFrm = new ProtokollSelect();
            selectFrm.SetDataSource(protokolle);
            // The list is shown modally and the form is disposed once it closes.
            _ = selectFrm.ShowDialog();
            selectFrm.Dispose();
        }

        private void barButtonSpeichern_ItemClick(object sender, ItemClickEventArgs e)
        {
            _ = Save();
        }

        /// <summary>
        /// Returns true only when the task was stored: validation, copying the panel into the task,
        /// a current task and a zero result from SaveAufgabe must all succeed, and each failure
        /// ends with false.
        /// </summary>
        private bool Save()
        {
            if (!_detail.IsValid(out string errorMsg))
            {
                _ = System.Windows.Forms.MessageBox.Show(errorMsg + "\n\nDie Aufgabe kann nicht gespeichert werden.",
                    "Aufgabe speichern", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return false;
            }

            if (!_detail.PopulateAufgabe())
            {
                return false;
            }


            Aufgabe currentAufgabe = _bo.CurrentAufgabe;
            if (currentAufgabe == null)
            {
                return false;
            }

            if (_bo.SaveAufgabe(currentAufgabe, _detail.SaveClientSelection) != 0)
            {
                return false;
            }
            // Read after SaveAufgabe, so any id set while saving is the one searched for below.
            int idAfterSave = currentAufgabe.Id;

            // Reloading rebuilds the panel and grid, so the stored task is looked up again by id;
            // if it is not found, CurrentAufgabe becomes null.
            _bo.Refresh();
            InitDataSourceAndDetails();
            _bo.CurrentAufgabe = _bo.Aufgaben.FirstOrDefault(a => a.Id == idAfterSave);

            // Finds the saved task among the data rows and focuses it; for id 42 in row 2,
            // FocusedRowHandle becomes 2. If no row matches, focus is left as the rebinding set
            // it.
            for (int i = 0; i < gridViewAufgaben.DataRowCount; i++)
            {
                if (gridViewAufgaben.GetRow(i) is Aufgabe aufgabe && aufgabe.Id == idAfterSave)
                {
                    gridViewAufgaben.FocusedRowHandle = i;
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// False while no panel exists; assigning then does nothing.
        /// </summary>
        internal bool IsDirty
        {
            get => _detail != null && _detail.IsDirty;
            set
            {
                if (_detail != null)
                {
                    _detail.IsDirty = value;
                }
            }
        }

        /// <summary>
        /// Returns true when the caller may go on: nothing unsaved, Yes with a successful save, No
        /// (edits discarded by clearing the flag) or any other dialog result; Cancel and a failed
        /// save return false.
        /// </summary>
        internal bool Beenden()
        {
            if (!IsDirty)
            {
                return true;
            }

            switch (System.Windows.Forms.MessageBox.Show("Möchten Sie die Änderungen speichern?", "Automatische Aufgaben",
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case System.Windows.Forms.DialogResult.Yes:
                    return Save();
                case System.Windows.Forms.DialogResult.No:
                    IsDirty = false;
                    return true;
                case System.Windows.Forms.DialogResult.Cancel:
                    return false;
                default:
                    return true;
            }
        }

        private void barButtonLoeschen_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A selected row is required, though the deletion itself uses CurrentAufgabe, which
            // the selection handler keeps in step with that row.
            if (gridViewAufgaben.GetSelectedRows().Length == 0)
            {
                _ = System.Windows.Forms.MessageBox.Show("Es ist keine Aufgabe vorhanden, die gelöscht werden kann.", "Automatische Aufgaben", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (System.Windows.Forms.MessageBox.Show("Soll die Aufgabe wirklich gelöscht werden?", "Automatische Aufgaben", MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // Afterwards the data is reloaded and the panel rebuilt, so the deleted task drops out
            // of the grid and the button states are recomputed.
            _bo.DeleteAufgabe(_bo.CurrentAufgabe);

            _bo.Refresh();
            InitDataSourceAndDetails();
        }

        private void barButtonNeu_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Unsaved edits of the current task are offered for saving first; Cancel or a failed
            // save leaves everything as it was.
            if (!Beenden())
            {
                return;
            }
            // The default task becomes current only long enough for PopulateCtrl to fill the panel
            // with its values.
            _bo.CurrentAufgabe = _bo.GetDefaultAufgabe();
            int[] selectedRows = gridViewAufgaben.GetSelectedRows();
            if (selectedRows.Length > 0)
            {
                // Focus and selection are removed so the grid no longer points at the task shown
                // before.
                gridViewAufgaben.FocusedRowHandle = -1;
                gridViewAufgaben.UnselectRow(selectedRows[0]);
            }
            // No row is shown now, so choosing the former row again asks about the new task.
            _selectedRowGridViewAufgaben = -1;
            _detail.PopulateCtrl();
            // With CurrentAufgabe null, the next row click goes through gridViewAufgaben_RowClick,
            // which asks about saving and then loads the clicked row.
            _bo.CurrentAufgabe = null;
        }

        /// Lade alle Detailinformationen für das rowHandle aus dem Grid
        private void PopulateDetail(int rowHandle)
        {
            // Loads the task of the given row handle into the business object and the panel, then
            // marks the panel clean.
            Static.Trace.TraceInformation($"rowHandle={rowHandle}");

            // A handle without a task behind it yields a fresh task of the current type, so the
            // panel is always filled from some object.
            Aufgabe aktuelleAufgabe = gridViewAufgaben.GetRow(rowHandle) as Aufgabe ?? new Aufgabe { Aufgabenart = _bo.CurrentAufgabenArt.Art };
            _bo.CurrentAufgabe = aktuelleAufgabe;
            _detail?.PopulateCtrl();
            // Cleared after filling, so loaded values do not count as user changes.
            IsDirty = false;
        }

        private void gridViewAufgaben_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Static.Trace.TraceInformation(" --- BEGINN");
            if (_ignoreGridViewAufgabenSelectionChangedEvent)
            {
                Static.Trace.TraceInformation("_ignoreGridViewAufgabenSelectionChangedEvent = true --- ENDE");
                return;
            }
            // Only the first selected row is used; an empty selection changes nothing.
            int[] selectedRows = gridViewAufgaben.GetSelectedRows();
            if (selectedRows.Length == 0)
            {
                Static.Trace.TraceInformation("keine selektierte Zeile --- ENDE");
                return;
            }

            int newSelectedRow = selectedRows[0];
            Static.Trace.TraceInformation($"newSelectedRow={newSelectedRow}");

            if (_detail != null)
            {
                // The prompt appears only when the row really changed; for example, with row 1
                // loaded and row 3 clicked, Cancel puts focus back on row 1 and keeps the panel's
                // edits.
                if (_selectedRowGridViewAufgaben != newSelectedRow)
                {
                    Static.Trace.TraceInformation("Prüfen Speichern-Abfrage");
                    if (!Beenden())
                    {
                        // Muted so that refocusing the old row does not run this handler again.
                        _ignoreGridViewAufgabenSelectionChangedEvent = true;
                        gridViewAufgaben.FocusedRowHandle = _selectedRowGridViewAufgaben;
                        _ignoreGridViewAufgabenSelectionChangedEvent = false;
                        Static.Trace.TraceInformation($"Speichern abgebrochen, newSelectedRow={newSelectedRow} --- ENDE");
                        return;
                    }
                }
            }

            // Remembered before loading, so the next change is compared with this row.
            _selectedRowGridViewAufgaben = newSelectedRow;
            gridViewAufgaben.FocusedRowHandle = newSelectedRow;

            Static.Trace.TraceInformation($"CALL PopulateDetail, newSelectedRow={newSelectedRow}");
            PopulateDetail(_selectedRowGridViewAufgaben);
            Static.Trace.TraceInformation($"newSelectedRow={newSelectedRow} --- ENDE");
        }

        /// <summary>
        /// Wird (immer) aufgerufen, wenn auf einen Datensatz des Grids geklickt wurde.
        /// </summary>
        private void gridViewAufgaben_RowClick(object sender, RowClickEventArgs e)
        {
            // wenn beim Anzeigen der Detaildaten noch nicht alles fertig war,
            // dann die nötigen Aktionen ausführen
            if (_bo.CurrentAufgabe != null)
            {
                // A current task means the selection handler already loaded the row; only after a
                // new task has been started is CurrentAufgabe null here.
                return;
            }
            if (!Beenden())
            {
                return;
            }

            PopulateDetail(e.RowHandle);
        }

        private void barButtonProtokolleDel_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_frmDatePicker == null)
            {
                _frmDatePicker = new FormDatePicker();
            }

            // Only OK deletes; the count returned by DeleteLogEntries is shown to the user.
            if (_frmDatePicker.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                int result = _bo.DeleteLogEntries(_frmDatePicker.DateToDelete);
                _ = System.Windows.Forms.MessageBox.Show($"Die alten Protokoll-Einträge (Anzahl: {result}) wurden erfolgreich entfernt.", "Automatische Aufgaben", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        private void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // bestehende Aktives-Objekt-Info nicht überschreiben
            if (e.Info != null)
            {
                // Leaves tooltip info that is already set untouched and handles only the task
                // grid.
                return;
            }
            if (e.SelectedControl != gridControlAufgaben)
            {
                return;
            }

            DevExpress.XtraGrid.Views.Grid.GridView gridView = gridControlAufgaben.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
            // Only cell hits get a tooltip; headers and empty areas get none.
            GridHitInfo hitInfo = gridView.CalcHitInfo(e.ControlMousePosition);
            if (!hitInfo.InRowCell)
            {
                return;
            }

            string cellText = gridView.GetRowCellDisplayText(hitInfo.RowHandle, hitInfo.Column);
            // The row-and-column key differs per cell, so moving to another cell is treated as a
            // new tooltip object.
            string cell = hitInfo.RowHandle.ToString() + " - " + hitInfo.Column.ToString();
            // A last-error cell that parses as a date shows the business object's error
            // description instead of the date; the designer keeps tooltips open for 60000 ms, i.e.
            // one minute.
            if (hitInfo.Column.Name == "colLastErrorLog" && DateTime.TryParse(cellText, out _))
            {
                cellText = _bo.GetErrorDescription();
            }

            e.Info = new ToolTipControlInfo(cell, cellText);
        }
        #endregion

        #region Support

        private void gridView1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Right-clicking a row focuses it before the menu opens, so the menu item works on
            // that row; outside rows this handler shows nothing.
            GridView gridView1 = (GridView)sender;
            GridHitInfo info = gridView1.CalcHitInfo(e.Point);
            if (info.InRow || info.InRowCell)
            {
                gridView1.FocusedRowHandle = info.RowHandle;
                popupMenuGridView1.ShowPopup(System.Windows.Forms.Control.MousePosition);
            }
        }

        private void barButtonItemShowLogEntries_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The log list is opened modally with the business object passed at creation.
            if (_frmListLog == null)
            {
                _frmListLog = new FormListLog(_bo);
            }

            _ = _frmListLog.ShowDialog();
        }

        private void gridView1_ShowCustomizationForm(object sender, EventArgs e)
        {
            if (sender is GridView gv)
            {
                // Keeps the column chooser above other windows.
                gv.CustomizationForm.TopMost = true;
            }
        }
        #endregion

        private void AutoScrollPanel_Resize(object sender, EventArgs e)
        {
            splitContainerControl1.Width = Math.Max(splitContainerControl1.MinimumSize.Width, autoScrollPanel.ClientSize.Width);
            splitContainerControl1.Height = Math.Max(splitContainerControl1.MinimumSize.Height, autoScrollPanel.ClientSize.Height);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the bar manager, tooltip controller, folder dialog and popup menu
            // created in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Builds the layout: a toolbar with five buttons, then a scrolling panel holding a
        /// vertical split with panelControl1 and labelInfo on top and the task grid below, plus the
        /// grid's popup menu and the help menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.resourceImageCollection1 = new Dorrinex.Resources.ImageCollections.ResourceImageCollection();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barButtonNeu = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSpeichern = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonLoeschen = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonProtokolle = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonProtokolleDel = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItemShowLogEntries = new DevExpress.XtraBars.BarButtonItem();
            this.gridControlAufgaben = new DevExpress.XtraGrid.GridControl();
            this.gridViewAufgaben = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelInfo = new System.Windows.Forms.Label();
            this.xtraFolderBrowserDialog1 = new DevExpress.XtraEditors.XtraFolderBrowserDialog(this.components);
            this.defaultToolTipController1 = new DevExpress.Utils.DefaultToolTipController(this.components);
            this.popupMenuGridView1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.akteMenu = new System.Windows.Forms.ContextMenu();
            this.menuItemHilfe = new System.Windows.Forms.MenuItem();
            this.menuItemHilfeEigenschaften = new System.Windows.Forms.MenuItem();
            this.menuItemHilfeDokument = new System.Windows.Forms.MenuItem();
            this.autoScrollPanel = new System.Windows.Forms.Panel();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            ((System.ComponentModel.ISupportInitialize)(this.resourceImageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlAufgaben)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAufgaben)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuGridView1)).BeginInit();
            this.autoScrollPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).BeginInit();
            this.splitContainerControl1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).BeginInit();
            this.splitContainerControl1.Panel2.SuspendLayout();
            this.splitContainerControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // resourceImageCollection1
            // 
            this.resourceImageCollection1.ImageSize = new System.Drawing.Size(16, 16);
            this.resourceImageCollection1.IsDpiAware = DevExpress.Utils.DefaultBoolean.True;
            this.resourceImageCollection1.ListKey = "Images16";
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Images = this.resourceImageCollection1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonSpeichern,
            this.barButtonProtokolle,
            this.barButtonLoeschen,
            this.barButtonNeu,
            this.barButtonProtokolleDel,
            this.barButtonItemShowLogEntries});
            this.barManager1.MainMenu = this.bar1;
            this.barManager1.MaxItemId = 18;
            // 
            // bar1
            // 
            this.bar1.BarName = "Main menu";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonNeu),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonSpeichern),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonLoeschen),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonProtokolle),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonProtokolleDel)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Main menu";
            // 
            // barButtonNeu
            // 
            this.barButtonNeu.Caption = "Neue Aufgabe";
            this.barButtonNeu.Id = 4;
            this.barButtonNeu.ImageOptions.ImageIndex = 34;
            this.barButtonNeu.Name = "barButtonNeu";
            this.barButtonNeu.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonNeu_ItemClick);
            // 
            // barButtonSpeichern
            // 
            this.barButtonSpeichern.Caption = "Speichern";
            this.barButtonSpeichern.Id = 1;
            this.barButtonSpeichern.ImageOptions.ImageIndex = 11;
            this.barButtonSpeichern.Name = "barButtonSpeichern";
            this.barButtonSpeichern.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonSpeichern_ItemClick);
            // 
            // barButtonLoeschen
            // 
            this.barButtonLoeschen.Caption = "Löschen";
            this.barButtonLoeschen.Id = 3;
            this.barButtonLoeschen.ImageOptions.ImageIndex = 36;
            this.barButtonLoeschen.Name = "barButtonLoeschen";
            this.barButtonLoeschen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonLoeschen_ItemClick);
            // 
            // barButtonProtokolle
            // 
            this.barButtonProtokolle.Caption = "Protokolle";
            this.barButtonProtokolle.Id = 2;
            this.barButtonProtokolle.ImageOptions.ImageIndex = 3;
            this.barButtonProtokolle.Name = "barButtonProtokolle";
            this.barButtonProtokolle.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonProtokolle_ItemClick);
            // 
            // barButtonProtokolleDel
            // 
            this.barButtonProtokolleDel.Caption = "alte Protokoll-Einträge löschen";
            this.barButtonProtokolleDel.Id = 16;
            this.barButtonProtokolleDel.ImageOptions.ImageIndex = 92;
            this.barButtonProtokolleDel.Name = "barButtonProtokolleDel";
            this.barButtonProtokolleDel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonProtokolleDel_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(1043, 24);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 861);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(1043, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 837);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1043, 24);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 837);
            // 
            // barButtonItemShowLogEntries
            // 
            this.barButtonItemShowLogEntries.Caption = "Protokoll öffnen...";
            this.barButtonItemShowLogEntries.Id = 17;
            this.barButtonItemShowLogEntries.Name = "barButtonItemShowLogEntries";
            this.barButtonItemShowLogEntries.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemShowLogEntries_ItemClick);
            // 
            // gridControlAufgaben
            // 
            this.gridControlAufgaben.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlAufgaben.Location = new System.Drawing.Point(0, 0);
            this.gridControlAufgaben.MainView = this.gridViewAufgaben;
            this.gridControlAufgaben.MenuManager = this.barManager1;
            this.gridControlAufgaben.Name = "gridControlAufgaben";
            this.gridControlAufgaben.Size = new System.Drawing.Size(1043, 227);
            this.gridControlAufgaben.TabIndex = 4;
            this.gridControlAufgaben.ToolTipController = this.toolTipController1;
            this.gridControlAufgaben.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewAufgaben});
            // 
            // gridViewAufgaben
            // 
            this.gridViewAufgaben.GridControl = this.gridControlAufgaben;
            this.gridViewAufgaben.Name = "gridViewAufgaben";
            this.gridViewAufgaben.OptionsCustomization.AllowFilter = false;
            this.gridViewAufgaben.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewAufgaben.OptionsView.ShowGroupPanel = false;
            this.gridViewAufgaben.OptionsView.ShowIndicator = false;
            this.gridViewAufgaben.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gridViewAufgaben_RowClick);
            this.gridViewAufgaben.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView1_PopupMenuShowing);
            this.gridViewAufgaben.ShowCustomizationForm += new System.EventHandler(this.gridView1_ShowCustomizationForm);
            this.gridViewAufgaben.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridViewAufgaben_SelectionChanged);
            // 
            // toolTipController1
            // 
            this.toolTipController1.AutoPopDelay = 60000;
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // panelControl1
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.panelControl1, DevExpress.Utils.DefaultBoolean.Default);
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.labelInfo);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(2);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(1043, 600);
            this.panelControl1.TabIndex = 45;
            // 
            // labelInfo
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.labelInfo, DevExpress.Utils.DefaultBoolean.Default);
            this.labelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelInfo.Location = new System.Drawing.Point(0, 0);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(1043, 600);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "-";
            this.labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // xtraFolderBrowserDialog1
            // 
            this.xtraFolderBrowserDialog1.SelectedPath = "xtraFolderBrowserDialog1";
            // 
            // popupMenuGridView1
            // 
            this.popupMenuGridView1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemShowLogEntries)});
            this.popupMenuGridView1.Manager = this.barManager1;
            this.popupMenuGridView1.Name = "popupMenuGridView1";
            // 
            // akteMenu
            // 
            this.akteMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemHilfe});
            // 
            // menuItemHilfe
            // 
            this.menuItemHilfe.Index = 0;
            this.menuItemHilfe.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemHilfeEigenschaften,
            this.menuItemHilfeDokument});
            this.menuItemHilfe.Text = "&?";
            // 
            // menuItemHilfeEigenschaften
            // 
            this.menuItemHilfeEigenschaften.Index = 0;
            this.menuItemHilfeEigenschaften.Text = "Eigenschaften";
            this.menuItemHilfeEigenschaften.Click += new System.EventHandler(this.menuItemHilfeEigenschaften_Click);
            // 
            // menuItemHilfeDokument
            // 
            this.menuItemHilfeDokument.Index = 1;
            this.menuItemHilfeDokument.Text = "Dokument";
            this.menuItemHilfeDokument.Click += new System.EventHandler(this.menuItemHilfeDokument_Click);
            // 
            // autoScrollPanel
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.autoScrollPanel, DevExpress.Utils.DefaultBoolean.Default);
            this.autoScrollPanel.AutoScroll = true;
            this.autoScrollPanel.Controls.Add(this.splitContainerControl1);
            this.autoScrollPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.autoScrollPanel.Location = new System.Drawing.Point(0, 24);
            this.autoScrollPanel.Name = "autoScrollPanel";
            this.autoScrollPanel.Size = new System.Drawing.Size(1043, 837);
            this.autoScrollPanel.TabIndex = 51;
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.MinimumSize = new System.Drawing.Size(1043, 837);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.panelControl1);
            this.splitContainerControl1.Panel1.MinSize = 600;
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.gridControlAufgaben);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(1043, 837);
            this.splitContainerControl1.SplitterPosition = 404;
            this.splitContainerControl1.TabIndex = 50;
            this.splitContainerControl1.ToolTipController = this.defaultToolTipController1.DefaultController;
            // 
            // TsenitControl
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this, DevExpress.Utils.DefaultBoolean.Default);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.autoScrollPanel);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
            this.Name = "TsenitControl";
            this.helpProvider.SetShowHelp(this, true);
            this.Size = new System.Drawing.Size(1043, 861);
            ((System.ComponentModel.ISupportInitialize)(this.resourceImageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlAufgaben)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAufgaben)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuGridView1)).EndInit();
            this.autoScrollPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).EndInit();
            this.splitContainerControl1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).EndInit();
            this.splitContainerControl1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
