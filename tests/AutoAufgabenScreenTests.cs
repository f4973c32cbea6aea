/*
 * Drives the automatic tasks screen through its proxy in a shown window and checks its grids,
 * panels, buttons and dialogs against the database. Each test first stores tasks or log rows with
 * the base class's Save and Log, then calls Open, which runs InitApp and docks the primary control
 * in the form. Private controls are reached by name through Field, and buttons are pressed with
 * PerformClick. The tests read the list that Dialogs returns as the texts of the message boxes
 * shown while its action ran, answered with the DialogResult passed to it. A callback passed to
 * Dialogs handles the other windows that open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Akte.ServerProcesses.Applications.AutoAufgaben;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DRAVABEX.TsenitNET;
using Xunit;
using AutoAufgabenControl = Akte.ServerProcesses.Applications.AutoAufgaben.TsenitControl;

// 005's screen as the document container runs it: AutoAufgabenProxy through InitApp, TsenitControl in a shown window.
public class AutoAufgabenScreenTests : AutoAufgabenData
{
    readonly Form form = new Form { Width = 1100, Height = 950 };
    AutoAufgabenProxy proxy;
    InitTsenitMessage message;
    AutoAufgabenControl control;

    /// <summary>
    /// Disposes every open form, including the test's own form and any picker, log or help window a
    /// test left open, so none of them carries over into the next test. The list is copied with
    /// ToArray first because disposing a form takes it out of OpenForms while it is being
    /// enumerated.
    /// </summary>
    public override void Dispose()
    {
        foreach (var open in Application.OpenForms.Cast<Form>().ToArray())
            open.Dispose();
        base.Dispose();
    }

    /// <summary>
    /// Properties are set as strings before InitApp: the task type as its enum's integer value, and
    /// the location and client id. Location "Zentralakte" with client 0 opens the central list, and
    /// "Mandant" with a client id opens the screen at that client. InitApp runs inside Dialogs, so
    /// its messages are returned rather than blocking. The control exists only after InitApp.
    /// DoEvents lets the messages queued by Show be handled before a test reads the grids.
    /// </summary>
    List<string> Open(Enums.AufgabenArt art, string location = "Zentralakte", int clientId = 0)
    {
        proxy = new AutoAufgabenProxy { ConnectionString = Sql.ConnectionString };
        proxy.Properties[AutoAufgabenProperties.Aufgabenart] = ((int)art).ToString();
        proxy.Properties["Location"] = location;
        proxy.Properties["ClientId"] = clientId.ToString();
        message = new InitTsenitMessage();
        var texts = Dialogs(() => proxy.InitApp(message));
        control = (AutoAufgabenControl)proxy.PrimaryControl;
        control.Dock = DockStyle.Fill;
        form.Controls.Add(control);
        form.Show();
        Application.DoEvents();
        return texts;
    }

    /// <summary>
    /// Walks from the runtime type up through its base types because DeclaredOnly finds only fields
    /// declared on the exact type, so a private field of a base class (such as _detail) is still
    /// found. The most derived match wins. If no type declares the name, it throws with the name as
    /// the message. A field of another type fails at the cast.
    /// </summary>
    static T Field<T>(object owner, string name)
    {
        for (var type = owner.GetType(); type != null; type = type.BaseType)
        {
            var field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (field != null) return (T)field.GetValue(owner);
        }
        throw new InvalidOperationException(name);
    }

    /// <summary>
    /// Read anew on each access, so it always returns the panel the control holds at that moment.
    /// </summary>
    DetailBase Detail => Field<DetailBase>(control, "_detail");
    GridView Aufgaben => control.gridViewAufgaben;
    void Click(string button) => Field<BarButtonItem>(control, button).PerformClick();
    /// <summary>
    /// Also reads single values, such as a RhythmusCount or an idAutoAufgabenArt, and not only
    /// counts.
    /// </summary>
    int Count(string sql) => Convert.ToInt32(Sql.Scalar(sql));

    [Theory]
    [InlineData((int)Enums.AufgabenArt.DateiImportAktenmanager, typeof(DetailDigibar))]
    [InlineData((int)Enums.AufgabenArt.BuchungenAusAOC, typeof(DetailBuchungen))]
    [InlineData((int)Enums.AufgabenArt.DorrinexOnlineRights, typeof(DetailDorrinexOnlineRights))]
    [InlineData((int)Enums.AufgabenArt.AkteImporter, typeof(DetailAkteImporter))]
    [InlineData((int)Enums.AufgabenArt.Devisenkurse, typeof(DetailDevisenkurse))]
    [InlineData((int)Enums.AufgabenArt.PortalnachrichtenLoeschen, typeof(DetailPortalnachrichtenLoeschen))]
    [InlineData((int)Enums.AufgabenArt.MandantenImport, typeof(DetailMandantenImport))]
    [InlineData((int)Enums.AufgabenArt.SmartConnectSync, typeof(DetailSmartConnectSync))]
    public void OpeningATaskTypeListsItsTasksInItsPanel(int type, Type panel)
    {
        // Two tasks of the same type, so the assertions can check that the first row is selected
        // and that its values fill the panel. The expected "2" with Stunden is the rhythm these
        // saved tasks carry.
        var art = (Enums.AufgabenArt)type;
        Save(art);
        Save(art);

        Assert.Empty(Open(art));

        Assert.False(message.InitAppFailed);
        Assert.Equal("Automatische Aufgaben", control.Text);
        Assert.IsType(panel, Detail);
        Assert.Equal(2, Aufgaben.RowCount);
        Assert.Equal(new[] { 0 }, Aufgaben.GetSelectedRows());
        Assert.Same(Aufgaben.GetRow(0), ((AutoAufgBo)proxy.BusinessObject).CurrentAufgabe);
        Assert.Equal("2", Field<TextEdit>(Detail, "txtRhythmus").Text);
        Assert.Equal(Enums.Rhythmus.Stunden, Field<ComboBoxEdit>(Detail, "cbRhythmus").EditValue);
        Assert.False(Detail.IsDirty);
        Assert.True(Detail.GetPreferredHeight() > 100);
    }

    [Fact]
    public void WithoutTaskTypesTheDocumentDoesNotOpen()
    {
        // Hiding every task type makes InitApp show exactly one message and flag the init as
        // failed, so the document is not opened.
        Sql.Execute("UPDATE tAutoAufgabenArt SET ShowInUi = 0");

        var texts = Open(Enums.AufgabenArt.BuchungenAusAOC);

        Assert.Equal("Es wurden keine Automatischen Aufgaben gefunden.\r\nDas Dokument kann nicht geöffnet werden.", Assert.Single(texts));
        Assert.True(message.InitAppFailed);
    }

    [Fact]
    public void AClientWithoutPortalLoginGetsNoActions()
    {
        // Client 102 is the one without portal login: even with a task saved for it, the list
        // stays empty and the label explains why.
        Save(Enums.AufgabenArt.BuchungenAusAOC, "", 102);

        Open(Enums.AufgabenArt.BuchungenAusAOC, "Mandant", 102);

        Assert.All(new[] { "barButtonNeu", "barButtonSpeichern", "barButtonLoeschen", "barButtonProtokolle", "barButtonProtokolleDel" },
            b => Assert.False(Field<BarButtonItem>(control, b).Enabled));
        Assert.Equal("Dieser Mandant besitzt kein aktives DORRINEX Direkt.", Field<Label>(control, "labelInfo").Text);
        Assert.Equal(0, Aufgaben.RowCount);
    }

    [Fact]
    public void AtAClientItsOwnRowIsTakenLockedAndSavedWithANewTask()
    {
        // At a client, the client grid preselects the client's own row and is disabled. A new task
        // therefore needs only a date and a rhythm to save, and it is linked to client 101.
        Open(Enums.AufgabenArt.BuchungenAusAOC, "Mandant", 101);

        Assert.Equal(0, Aufgaben.RowCount);
        Assert.Equal(new[] { 0 }, Detail.GridViewMandanten.GetSelectedRows());
        Assert.False(Detail.GridControlMandanten.Enabled);
        Click("barButtonNeu");
        Field<DateEdit>(Detail, "dtAb").EditValue = new DateTime(2030, 1, 1);
        Field<ComboBoxEdit>(Detail, "cbRhythmus").EditValue = Enums.Rhythmus.Dauerhaft;
        Assert.Empty(Dialogs(() => Click("barButtonSpeichern")));
        Assert.Equal(1, Count("SELECT COUNT(*) FROM tAutoAufgabe a JOIN tAutoAufgabeMandant m ON m.flAutoAufgabeId = a.idAutoAufgabe WHERE m.flPsIdMandantKanzlei = 101"));
    }

    [Fact]
    public void AtAClientATaskSharedWithOthersIsShownLocked()
    {
        // A task shared by clients 101 and 102. Opening it at 101 reports it by the client's
        // number 10001 and disables the whole panel.
        Save(Enums.AufgabenArt.BuchungenAusAOC, "", 101, 102);

        Assert.StartsWith("Für den Mandanten \"10001\" wurde bereits", Assert.Single(Open(Enums.AufgabenArt.BuchungenAusAOC, "Mandant", 101)));

        Assert.False(Detail.Enabled);
    }

    /// <summary>
    /// Worked cases: Cancel stays on row 0, keeps "9" and leaves the stored count at 2. No moves to
    /// row 1 without saving. Yes stores 9 and moves. After No or Yes the panel shows row 1's own
    /// "2".
    /// </summary>
    [Theory]
    [InlineData(DialogResult.Cancel, 0, 2)]
    [InlineData(DialogResult.No, 1, 2)]
    [InlineData(DialogResult.Yes, 1, 9)]
    public void BrowsingWithUnsavedChangesAsks(DialogResult answer, int row, int savedCount)
    {
        int erste = Save(Enums.AufgabenArt.SmartConnectSync, "", 101);
        Save(Enums.AufgabenArt.SmartConnectSync, "", 102);
        Open(Enums.AufgabenArt.SmartConnectSync);
        Field<TextEdit>(Detail, "txtRhythmus").Text = "9";
        Assert.True(Detail.IsDirty);

        var texts = Dialogs(() => Aufgaben.FocusedRowHandle = 1, answer);

        Assert.Equal("Möchten Sie die Änderungen speichern?", Assert.Single(texts));
        Assert.Equal(new[] { row }, Aufgaben.GetSelectedRows());
        Assert.Equal(savedCount, Count("SELECT RhythmusCount FROM tAutoAufgabe WHERE idAutoAufgabe = " + erste));
        Assert.Equal(answer == DialogResult.Cancel ? "9" : "2", Field<TextEdit>(Detail, "txtRhythmus").Text);
    }

    [Fact]
    public void ANewTasksInputIsAskedAboutWhenTheFormerRowIsChosenAgain()
    {
        Save(Enums.AufgabenArt.SmartConnectSync, "", 101);
        Open(Enums.AufgabenArt.SmartConnectSync);
        Click("barButtonNeu");
        Field<TextEdit>(Detail, "txtRhythmus").Text = "9";

        // The new task has no row of its own yet, so refocusing row 0 must still ask, and Cancel
        // keeps the unsaved input.
        var texts = Dialogs(() => Aufgaben.FocusedRowHandle = 0, DialogResult.Cancel);

        Assert.Equal("Möchten Sie die Änderungen speichern?", Assert.Single(texts));
        Assert.Equal("9", Field<TextEdit>(Detail, "txtRhythmus").Text);
    }

    [Fact]
    public void ANewTaskShowsItsDefaultsAndIsSaved()
    {
        Open(Enums.AufgabenArt.PortalnachrichtenLoeschen);
        Assert.True(Field<BarButtonItem>(control, "barButtonNeu").Enabled);

        Click("barButtonNeu");

        // A new task starts tomorrow at 04:00, repeating every 1 day. This type shows no employee
        // picker.
        Assert.Equal(DateTime.Today.AddDays(1).AddHours(4), Field<DateEdit>(Detail, "dtAb").EditValue);
        Assert.Equal(Enums.Rhythmus.Tage, Field<ComboBoxEdit>(Detail, "cbRhythmus").EditValue);
        Assert.Equal("1", Field<TextEdit>(Detail, "txtRhythmus").Text);
        Assert.False(Field<ComboBoxEdit>(Detail, "cbMitarbeiter").Visible);

        Assert.Empty(Dialogs(() => Click("barButtonSpeichern")));

        Assert.Equal(1, Count("SELECT COUNT(*) FROM tAutoAufgabe WHERE Rhythmus = 4 AND RhythmusCount = 1 AND Ps_Id_Mitarbeiter_LetzteAenderung = 11"));
        Assert.Equal(1, Aufgaben.RowCount);
        Assert.Equal("ABC (Eva Albers)", ((Aufgabe)Aufgaben.GetRow(0)).GeaendertDisplay);
        // Once this type has one task, Neu is no longer enabled, while it was enabled with an
        // empty list.
        Assert.False(Field<BarButtonItem>(control, "barButtonNeu").Enabled);
    }

    [Fact]
    public void AnInvalidPanelSavesNothing()
    {
        Open(Enums.AufgabenArt.MandantenImport);
        Click("barButtonNeu");
        Field<DateEdit>(Detail, "dtAb").EditValue = new DateTime(2030, 1, 1);
        Field<ComboBoxEdit>(Detail, "cbRhythmus").EditValue = Enums.Rhythmus.Tage;
        Field<TextEdit>(Detail, "txtRhythmus").Text = "1";
        // A path under Work that does not exist, so the watched-path check fails.
        Field<TextEdit>(Detail, "txtUeberwacht").Text = Path.Combine(Work, "fehlt");

        var texts = Dialogs(() => Click("barButtonSpeichern"));

        Assert.Equal("Bitte geben Sie einen gültigen Überwachungspfad ein.\n\nDie Aufgabe kann nicht gespeichert werden.", Assert.Single(texts));
        // The path check comes first. Only after clearing the rhythm does the rhythm message
        // appear, which shows the checks run in this order and each one stops the save.
        Field<TextEdit>(Detail, "txtRhythmus").Text = "";
        Assert.Equal("Bitte geben Sie an, in welchem Abstand die Aufgabe wiederholt wird.\n\nDie Aufgabe kann nicht gespeichert werden.",
            Assert.Single(Dialogs(() => Click("barButtonSpeichern"))));
        Assert.Equal(0, Count("SELECT COUNT(*) FROM tAutoAufgabe"));
    }

    [Fact]
    public void ABookingImportIsSavedOnlyForTheLoggedOnClerk()
    {
        Save(Enums.AufgabenArt.BuchungenAusAOC, "", 102);
        Open(Enums.AufgabenArt.BuchungenAusAOC);
        Click("barButtonNeu");
        var mitarbeiter = Field<ComboBoxEdit>(Detail, "cbMitarbeiter");
        // The executing employee defaults to the logged-on one, ABC.
        Assert.Equal("ABC", ((Mitarbeiter)mitarbeiter.EditValue).Kurzname);
        Field<DateEdit>(Detail, "dtAb").EditValue = new DateTime(2030, 1, 1);
        Field<ComboBoxEdit>(Detail, "cbRhythmus").EditValue = Enums.Rhythmus.Dauerhaft;
        // Row 1 of the client grid is client 101, as the final query confirms.
        Detail.GridViewMandanten.SelectRow(1);
        mitarbeiter.EditValue = mitarbeiter.Properties.Items.Cast<Mitarbeiter>().Single(m => m.Kurzname == "XYZ");

        var texts = Dialogs(() => Click("barButtonSpeichern"));

        Assert.Equal("Der ausführende Mitarbeiter XYZ stimmt nicht mit dem angemeldeten Mitarbeiter 'ABC' überein.", Assert.Single(texts));
        // Still only the task saved for 102: the rejected save wrote nothing.
        Assert.Equal(1, Count("SELECT COUNT(*) FROM tAutoAufgabe"));
        mitarbeiter.EditValue = mitarbeiter.Properties.Items.Cast<Mitarbeiter>().Single(m => m.Kurzname == "ABC");
        Assert.Empty(Dialogs(() => Click("barButtonSpeichern")));
        // The saved task's ProcessParams begins with "Crypted=".
        Assert.Equal(1, Count("SELECT COUNT(*) FROM tAutoAufgabe a JOIN tAutoAufgabeMandant m ON m.flAutoAufgabeId = a.idAutoAufgabe WHERE m.flPsIdMandantKanzlei = 101 AND a.ProcessParams LIKE 'Crypted=%'"));
        Assert.Equal(2, Aufgaben.RowCount);
    }

    [Fact]
    public void AClientOfAnotherTaskCannotBeClicked()
    {
        Save(Enums.AufgabenArt.AkteImporter, "", 102);
        Open(Enums.AufgabenArt.AkteImporter);
        Click("barButtonNeu");
        var grid = Detail.GridControlMandanten;
        // Finds client 102's row by its PsId text, since the row order is not assumed.
        var zeile = Enumerable.Range(0, Detail.GridViewMandanten.RowCount).Single(i => Detail.GridViewMandanten.GetRowCellDisplayText(i, Detail.GridViewMandanten.Columns["PsId"]) == "102");
        Assert.Equal("ja", Detail.GridViewMandanten.GetRowCellDisplayText(zeile, Detail.GridViewMandanten.Columns["zugeordnet"]));

        var texts = Dialogs(() =>
        {
            // The click goes through the grid's protected mouse handlers by reflection, in down,
            // up, click order as a real click produces them. Column 1 is the cell that is hit.
            var cell = grid.GetCellDisplayRectangle(1, zeile, false);
            var click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0);
            foreach (var name in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { click });
        });

        Assert.Equal("Mandant 10002 ist bereits einer anderen Automatischen Aufgabe zugeordnet.", Assert.Single(texts));
        // The refused client stays unselected. The panel stays dirty from Neu.
        Assert.Empty(Detail.GridViewMandanten.GetSelectedRows());
        Assert.True(Detail.IsDirty);
    }

    [Fact]
    public void DeleteAsksAndRemovesTheTask()
    {
        int id = Save(Enums.AufgabenArt.BuchungenAusAOC, "", 101);
        Open(Enums.AufgabenArt.BuchungenAusAOC);

        // Answering No leaves the task in place. Yes then removes it together with its client
        // rows.
        Assert.Equal("Soll die Aufgabe wirklich gelöscht werden?", Assert.Single(Dialogs(() => Click("barButtonLoeschen"), DialogResult.No)));
        Assert.Equal(1, Aufgaben.RowCount);
        Dialogs(() => Click("barButtonLoeschen"), DialogResult.Yes);

        Assert.Equal(0, Aufgaben.RowCount);
        Assert.Equal(0, Count("SELECT COUNT(*) FROM tAutoAufgabe"));
        Assert.Equal(0, Count("SELECT COUNT(*) FROM tAutoAufgabeMandant WHERE flAutoAufgabeId = " + id));
        Assert.False(Field<BarButtonItem>(control, "barButtonLoeschen").Enabled);
        // With the button disabled, the click handler is called directly to reach its own message
        // for an empty list.
        Assert.Equal("Es ist keine Aufgabe vorhanden, die gelöscht werden kann.", Assert.Single(Dialogs(() => control.GetType()
            .GetMethod("barButtonLoeschen_ItemClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { null, null }))));
    }

    [Fact]
    public void LogFilesAreListedAndShown()
    {
        int id = Save(Enums.AufgabenArt.BuchungenAusAOC);
        // Log files are looked up under Daten\PROTOKOLLE\Logs relative to the working directory. A
        // task's log is named with its id, and the host's log is listed with it.
        string logs = Directory.CreateDirectory(Path.Combine("Daten", "PROTOKOLLE", "Logs")).FullName;
        File.WriteAllText(Path.Combine(logs, $"task1_{id}.log.1"), "Lauf beendet");
        File.WriteAllText(Path.Combine(logs, "Akte.ServerProcesses.AutoAufgabenHost.log.1"), "Host gestartet");
        Open(Enums.AufgabenArt.BuchungenAusAOC);
        var shown = new List<string>();

        Dialogs(() => Click("barButtonProtokolle"), window =>
        {
            if (window is ProtokollSelect select)
            {
                var view = Field<GridView>(select, "gridViewProtokolle");
                shown.AddRange(Enumerable.Range(0, view.RowCount).Select(i => ((FileInfo)view.GetRow(i)).Name));
                // Opens the last listed file. The click is posted with BeginInvoke, so it runs
                // after the callback returns and the selection window keeps running. The viewer it
                // opens then reaches the else branch.
                view.FocusedRowHandle = view.RowCount - 1;
                select.BeginInvoke(new Action(() => { Field<SimpleButton>(select, "btnOeffnen").PerformClick(); select.Close(); }));
            }
            else
            {
                shown.Add(window.Text + ": " + window.Controls.OfType<TextBox>().Single().Text);
                window.Close();
            }
        });

        // The list order is not fixed, so the first two names are sorted before comparing. The
        // third entry is the opened file's name and text, and its file is read back to compare.
        Assert.Equal(new[] { "Akte.ServerProcesses.AutoAufgabenHost.log.1", $"task1_{id}.log.1" }, shown.Take(2).OrderBy(n => n));
        Assert.Equal(3, shown.Count);
        Assert.EndsWith(".log.1: " + File.ReadAllText(Path.Combine(logs, shown[2].Substring(0, shown[2].IndexOf(':')))), shown[2]);
    }

    [Fact]
    public void LogEntriesShowAndOldOnesAreDeleted()
    {
        int id = Save(Enums.AufgabenArt.BuchungenAusAOC);
        int art = Count("SELECT idAutoAufgabenArt FROM tAutoAufgabenArt WHERE AutoAufgabenArt = 1");
        // One entry 10 days old and one 1 day old. The list shows the newer one first. Deleting
        // entries older than 5 days removes only the 10-day one, so 1 row remains.
        Log(id, art, 4, DateTime.Now.AddDays(-10), "Verbindung fehlgeschlagen");
        Log(id, art, 3, DateTime.Now.AddDays(-1), "Mandant gesperrt");
        Open(Enums.AufgabenArt.BuchungenAusAOC);
        var rows = new List<string>();

        Dialogs(() => Click("barButtonItemShowLogEntries"), window =>
        {
            var view = Field<GridView>(window, "gridViewLog");
            rows.AddRange(Enumerable.Range(0, view.RowCount).Select(i => view.GetRowCellDisplayText(i, view.Columns["Beschreibung"])));
            window.Close();
        });
        var texts = Dialogs(() => Click("barButtonProtokolleDel"), window =>
        {
            Field<DateTimePicker>(window, "dateTimePickerToDel").Value = DateTime.Now.AddDays(-5);
            Field<SimpleButton>(window, "simpleButtonOk").PerformClick();
        });

        Assert.Equal(new[] { "Mandant gesperrt", "Verbindung fehlgeschlagen" }, rows);
        Assert.Equal("Die alten Protokoll-Einträge (Anzahl: 1) wurden erfolgreich entfernt.", Assert.Single(texts));
        Assert.Equal(1, Count("SELECT COUNT(*) FROM tAutoAufgabeProtokoll"));
    }

    [Fact]
    public void TheLastErrorColumnExplainsTheErrorInItsTooltip()
    {
        int id = Save(Enums.AufgabenArt.BuchungenAusAOC);
        Log(id, Count("SELECT idAutoAufgabenArt FROM tAutoAufgabenArt WHERE AutoAufgabenArt = 1"), 4, new DateTime(2024, 5, 1), "Verbindung fehlgeschlagen");
        Open(Enums.AufgabenArt.BuchungenAusAOC);
        var grid = Field<GridControl>(control, "gridControlAufgaben");
        var tooltips = Field<DevExpress.Utils.ToolTipController>(control, "toolTipController1");
        // Calls the controller's private ShowHint at a point 5 pixels inside the first row's cell
        // and returns the hint text it builds.
        string Hint(string column)
        {
            int index = grid.Columns[column].Index;
            var cell = grid.GetCellDisplayRectangle(index, 0, false);
            var method = tooltips.GetType().GetMethod("ShowHint", BindingFlags.NonPublic | BindingFlags.Instance);
            return ((DevExpress.Utils.ToolTipControlInfo)method.Invoke(tooltips, new object[] { grid, new System.Drawing.Point(cell.X + 5, cell.Y + 5) })).Text;
        }

        Assert.Equal("Verbindung fehlgeschlagen", Hint("colLastErrorLog"));
        Assert.Equal("alle 2 Stunden", Hint("colRhythmusDisplay"));
    }

    [Fact]
    public void HelpMenuShowsTheTopics()
    {
        Open(Enums.AufgabenArt.BuchungenAusAOC);
        var hilfe = control.GetMenu().MenuItems[0];

        hilfe.MenuItems[0].PerformClick();
        hilfe.MenuItems[1].PerformClick();

        var links = Application.OpenForms.Cast<Form>().Where(f => f.Text == "Hilfe").Select(f => f.Controls.OfType<LinkLabel>().Single()).ToArray();
        Assert.Equal(new[] { "akte_stammdaten.xml#HID_AKTE_STAMMDATEN_AUTOMATISCHEAUFGABEN_EIGENSCHAFTEN", "akte_stammdaten.xml#HID_AKTE_STAMMDATEN_AUTOMATISCHEAUFGABEN_ARBEITSBEREICH" },
            links.Select(l => l.Text));
        // Mono cannot hand the address to the system: the window says so instead of ending the program.
        var click = typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance);
        // The link's protected OnLinkClicked is invoked to act as a user click.
        Assert.StartsWith("akte_stammdaten.xml#HID_AKTE_STAMMDATEN_AUTOMATISCHEAUFGABEN_EIGENSCHAFTEN kann nicht geöffnet werden: ",
            Assert.Single(Dialogs(() => click.Invoke(links[0], new object[] { new LinkLabelLinkClickedEventArgs(links[0].Links[0]) }))));
    }

    [Fact]
    public void TheFolderPickersStartInTheDataFolderAndTakeTheChoice()
    {
        string transfer = Directory.CreateDirectory(Path.Combine("Daten", "Transfer")).FullName;
        Open(Enums.AufgabenArt.MandantenImport);
        Click("barButtonNeu");
        var titles = new List<string>();

        Dialogs(() => Field<SimpleButton>(Detail, "btnUeberwacht").PerformClick(), window =>
        {
            titles.Add(window.Controls.OfType<Label>().Single().Text);
            // OK accepts the folder the picker starts in, Daten\Transfer. Cancel on the second
            // picker leaves its field empty.
            window.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
        });
        Dialogs(() => Field<SimpleButton>(Detail, "btnSicherung").PerformClick(), window => window.Controls.OfType<Button>().Single(b => b.Text == "Cancel").PerformClick());

        Assert.Equal(transfer, Field<TextEdit>(Detail, "txtUeberwacht").Text);
        Assert.Equal("", Field<TextEdit>(Detail, "txtSicherung").Text);
        Assert.StartsWith("Überwachtes Verzeichnis auswählen\nWählen Sie das zu überwachende Verzeichnis aus.", Assert.Single(titles).Replace("\r", ""));
    }

    [Fact]
    public void QuitAsksAboutUnsavedChangesAndCancelKeepsTheDocument()
    {
        Save(Enums.AufgabenArt.Devisenkurse);
        Open(Enums.AufgabenArt.Devisenkurse);
        Field<TextEdit>(Detail, "txtRhythmus").Text = "5";
        // A new message for each Quit, because Quit writes its ReturnValue through the ref
        // argument.
        var quit = new TsenitMessage();

        // Cancel sets ReturnValue to 1 and keeps the control. No sets 0 and disposes it without
        // saving.
        Assert.Equal("Möchten Sie die Änderungen speichern?", Assert.Single(Dialogs(() => proxy.Quit(ref quit), DialogResult.Cancel)));
        Assert.Equal(1, quit.ReturnValue);
        Assert.False(control.IsDisposed);

        quit = new TsenitMessage();
        Dialogs(() => proxy.Quit(ref quit), DialogResult.No);
        Assert.Equal(0, quit.ReturnValue);
        Assert.True(control.IsDisposed);
    }

    [Fact]
    public void TheFileImportPanelShowsAndWritesItsSettingsWithOneOffice()
    {
        // Adds office 502, number 2, "Kanzlei Nord", next to office 501 ("1 Kanzlei Süd"), which
        // the stored settings refer to.
        Sql.Execute("INSERT INTO Person_v4 (Ps_Id) VALUES (502)");
        Sql.Execute("INSERT INTO vzPerson (Ps_Id, ManNr, Mandant, Kanzlei) VALUES (502, 2, 'Kanzlei Nord', 1)");
        // The folder name contains a space, which the stored WatchPath has to keep inside its
        // quotes.
        string watch = Directory.CreateDirectory(Path.Combine(Work, "Im port")).FullName;
        var digibar = new AufgabeDigitalbar();
        // Arguments as the stored parameters show them: subject area 1 "Allgemein", watched path,
        // an empty value, 30 days, office 501 and Postbucheintrag 1.
        digibar.SetPropertiesDigibar(1, "Allgemein", watch, "", 30, 501, 1);
        int id = Save(Enums.AufgabenArt.DateiImportAktenmanager, digibar.SpecialProperties);
        Open(Enums.AufgabenArt.DateiImportAktenmanager);
        var kanzlei = Field<CheckedComboBoxEdit>(Detail, "cbKanzlei");
        Assert.Equal((watch, "30", "1 Kanzlei Süd", true), (Field<TextEdit>(Detail, "txtUeberwacht").Text, Field<TextEdit>(Detail, "txtTage").Text,
            kanzlei.Text, Field<CheckEdit>(Detail, "chkPostbucheintrag").Checked));

        kanzlei.ShowPopup();
        var list = kanzlei.PopupWindow.Controls.OfType<PopupContainerControl>().Single().Controls.OfType<CheckedListBoxControl>().Single();
        // Checking the second office replaces the first, so only "2 Kanzlei Nord" remains and
        // KanzleiAkteId becomes 502.
        list.SetItemChecked(1, true);
        kanzlei.ClosePopup();
        Field<CheckEdit>(Detail, "chkPostbucheintrag").Checked = false;
        Assert.Empty(Dialogs(() => Click("barButtonSpeichern")));

        Assert.Equal("2 Kanzlei Nord", kanzlei.Text);
        Assert.Equal($" Sachgebiet=1 SachgebietBez=\"Allgemein\" WatchPath=\"{watch}\" ArchivClearDays=30 KanzleiAkteId=502 Postbucheintrag=0",
            Sql.Scalar("SELECT ProcessParams FROM tAutoAufgabe WHERE idAutoAufgabe = " + id));
    }
}
