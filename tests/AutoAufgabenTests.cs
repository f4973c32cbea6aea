/*
 * Integration tests for the automatic-task business object AutoAufgBo, run against a seeded SQL
 * Server database and a throwaway working directory. The base class's constructor seeds task
 * types, staff, clients, an office, import settings and the logged-on clerk's encrypted password.
 * Its helpers build a business object for a type and location, save a standard task, write log
 * rows and answer the modal message boxes an action opens. The test class derives from it, so each
 * test starts from the same seed with its own fixture and directory, and Dispose undoes both. The
 * tests drive saving, reloading, client assignment, authentication, offered task types and log
 * access, then check the database or the returned objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Akte.ServerProcesses.Applications.AutoAufgaben;
using Daltetec.Rewe.Utils;
using DRAVABEX.TsenitNET;
using Xunit;

// 005's data on the SQL Server stand-in: task types, staff (11 ABC logged on, 12 XYZ), clients 101 (Nr 10001, portal
// login) and 102 (10002), office 201 (K1), office file 501, subject area 1, import system 3, global values 179/180;
// a working directory with the DRAVABEX ini ([Login] MitId=11) and DataPath "Daten".
public class AutoAufgabenData : IDisposable
{
    /// <summary>
    /// A new fixture is made per instance, and xUnit creates one test-class instance per test, so
    /// each test gets a fresh fixture seeded by the constructor below.
    /// </summary>
    protected readonly SqlServerFixture Sql = new SqlServerFixture();
    readonly string oldDirectory = Directory.GetCurrentDirectory();
    /// <summary>
    /// The folder sits under the temp path and is named "aa" plus a GUID without hyphens, so runs
    /// never share a folder.
    /// </summary>
    protected readonly string Work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "aa" + Guid.NewGuid().ToString("N"))).FullName;

    public AutoAufgabenData()
    {
        // From here on, relative paths such as the ini file and the "Daten" log folder of the
        // log-file test resolve inside Work.
        Directory.SetCurrentDirectory(Work);
        File.WriteAllText("Dravabex.ini", "[Login]\nMitId=11\n");
        // UserDataStore is static, so without this reset a name and password left by the
        // authentication test would carry into the next test; that test expects
        // UpdateUserDataStore to fill them.
        UserDataStore.CurrentUserName = UserDataStore.CurrentUserPassword = null;
        // Types 0, 1 and 3 to 8 (no 2) get one row each, all shown in the UI, with an exe name
        // built from the number, e.g. type 1 gives "Task1.exe";
        // TaskTypesDependOnLocationAndGlobalValues expects exactly these numbers.
        foreach (var (art, name) in new[] { (0, "Dateiimport"), (1, "Buchungsimport"), (3, "Online-Rechte"), (4, "AkteImporter"), (5, "Devisenkurse"),
            (6, "Portalnachrichten löschen"), (7, "Mandantenimport"), (8, "SmartConnect") })
            Sql.Execute("INSERT INTO tAutoAufgabenArt (AutoAufgabenArt, Bezeichnung, ProcessExe, ShowInUi) VALUES (@a, @b, @c, 1)", "@a", art, "@b", name, "@c", "Task" + art + ".exe");
        foreach (var (id, kurz, name) in new[] { (11, "ABC", "Albers"), (12, "XYZ", "Xaver"), (13, "OLD", "Alt") })
        {
            Sql.Execute("INSERT INTO Person_v4 (Ps_Id, Ps_Kurzname) VALUES (@i, @k)", "@i", id, "@k", kurz);
            // Only staff 13 gets a leaving date and the other two pass null; the (object) cast
            // lets the conditional mix a DateTime with null.
            Sql.Execute("INSERT INTO vzMitarbeiterGrunddaten (MitId, MitNr, Kurzname, Name, Vorname, AusgeschiedenAm) VALUES (@i, @i, @k, @n, 'Eva', @a)",
                "@i", id, "@k", kurz, "@n", name, "@a", id == 13 ? (object)new DateTime(2020, 1, 1) : null);
        }
        // Each tuple is record id, person id, number, office flag and name; the -1 flag marks
        // person 201 as the office, which the grid shows as "K1" next to client number 10001.
        foreach (var (pl, ps, nr, kanzlei, name) in new[] { (1, 101, 10001, 0, "Muster GmbH"), (2, 102, 10002, 0, "Beispiel KG"), (3, 201, 1, -1, "Kanzlei Süd") })
        {
            Sql.Execute("INSERT INTO Personalie (Pl_Id, Ps_Id, Pl_Name, Pl_Bezeichnung) VALUES (@p, @s, @n, @n)", "@p", pl, "@s", ps, "@n", name);
            Sql.Execute("INSERT INTO Mandant_Zeit (Zt_Id, Pl_Id, MaZt_Kanzlei, dbCurrentYear) VALUES (@p, @p, @k, 1)", "@p", pl, "@k", kanzlei);
            Sql.Execute("INSERT INTO tTempMandantenBrowser (idPerson, flPersonalieZeit, dlNr, dsKurzname) VALUES (@s, @p, @n, 'K')", "@s", ps, "@p", pl, "@n", nr);
        }
        Sql.Execute("INSERT INTO Person_Portal (Ps_Id, LoginFlags, dlNetworkMemberType) VALUES (101, 8, 5)");
        // Person 501 is the office file that the digital-binder settings reference through
        // KanzleiAkteId=501.
        Sql.Execute("INSERT INTO Person_v4 (Ps_Id) VALUES (501)");
        Sql.Execute("INSERT INTO vzPerson (Ps_Id, ManNr, Mandant, Kanzlei) VALUES (501, 1, 'Kanzlei Süd', 1)");
        // Subject area 1 is linked to install type 1 through tIARegister.
        Sql.Execute("INSERT INTO Register (Reg_Id, Reg_Bezeichnung) VALUES (1, 'Allgemein')");
        Sql.Execute("INSERT INTO tInstArt (idIA, dbIALizenz) VALUES (1, 1)");
        Sql.Execute("INSERT INTO tIARegister (fiIA, fiReg) VALUES (1, 1)");
        // Origin app 3 with its info path is the pair the AkteImporter test passes to
        // SetPropertiesAkteImporter.
        Sql.Execute("INSERT INTO ImpSystems (ImpSys_Nr, ImpSys_Name) VALUES (2, 'AkteImporter')");
        Sql.Execute("INSERT INTO ImpOrignApps (ImpOrg_Nr, ImpOrg_Name) VALUES (3, 'Fremdsystem')");
        Sql.Execute("INSERT INTO ImpInformation (ImpInfo_OrgNr, ImpInfo_SysNr, ImpInfo_Path) VALUES (3, 2, 'C:\\Import Info')");
        // Both global values start at 1; TaskTypesDependOnLocationAndGlobalValues shows that at 0
        // types 7 and 6 drop from the central list.
        GlobalValues(1);
        bool encrypt = true;
        // The ref flag true selects encryption here; the authentication test passes false to
        // decrypt, and UpdateUserDataStore reads this row to yield clerk ABC and the password
        // asserted there.
        Sql.Execute("INSERT INTO SYS_Passwort (Ps_Id, Passwort) VALUES (11, @p)", "@p", new Interop.srvBS.BSCryptClass().gsCryptStringRC4Hex("ABCgeheim", "Schluessel5", ref encrypt));
    }

    public virtual void Dispose()
    {
        // Work stops being the current directory before it is deleted recursively; the fixture is
        // released last.
        Directory.SetCurrentDirectory(oldDirectory);
        Directory.Delete(Work, true);
        Sql.Dispose();
    }

    /// <summary>
    /// It deletes before inserting, so a later call such as GlobalValues(0) leaves exactly one row
    /// each for ids 179 and 180.
    /// </summary>
    protected void GlobalValues(int value)
    {
        Sql.Execute("DELETE FROM tGlobalValue");
        Sql.Execute("INSERT INTO tGlobalValue (Id, Value) VALUES (179, @v), (180, @v)", "@v", value);
    }

    /// <summary>
    /// This uses the shared Notifier singleton and defaults to the central file with client id 0.
    /// The current type it sets decides which saved tasks Aufgaben returns:
    /// FolderSettingsWithSpacesShowWholeInTheGrid saves two tasks but sees one per type.
    /// </summary>
    internal AutoAufgBo Bo(Enums.AufgabenArt art, Location location = Location.Zentralakte, int clientId = 0)
    {
        var bo = new AutoAufgBo(Notifier.GetInstance(), Sql.ConnectionString, location, clientId);
        bo.SetCurrentAufgabenArt(art);
        return bo;
    }

    /// <summary>A task saved through the business object, with its clients.</summary>
    internal int Save(Enums.AufgabenArt art, string specials = "", params int[] mandanten)
    {
        // The default task gets clerk 11 as login, a fixed start and a two-hour rhythm, so tests
        // vary only the type, the settings string and the clients. With no clients the grid shows
        // "alle"; the method returns the id SaveAufgabe assigned.
        var bo = Bo(art);
        var aufgabe = bo.GetDefaultAufgabe();
        aufgabe.Aufgabenart = art;
        aufgabe.Login = bo.MitarbeiterList.Single(m => m.Id == 11);
        aufgabe.Start = new DateTime(2030, 1, 2, 3, 4, 5);
        aufgabe.Rhythmus = Enums.Rhythmus.Stunden;
        aufgabe.RhythmusCount = 2;
        aufgabe.SpecialProperties = specials;
        aufgabe.SetMandantIds(mandanten.ToList());
        bo.SaveAufgabe(aufgabe, true);
        return aufgabe.Id;
    }

    /// <summary>
    /// flArt is the row id of the task type, not its type number, which is why LogEntriesOfTheTask
    /// looks it up first; ProcessId is always 1.
    /// </summary>
    internal void Log(int aufgabeId, int artId, int level, DateTime at, string text) =>
        Sql.Execute("INSERT INTO tAutoAufgabeProtokoll (ErstelltAm, ProcessId, LogLevel, Beschreibung, flArt, flAutoAufgabeId) VALUES (@e, 1, @l, @b, @a, @i)",
            "@e", at, "@l", level, "@b", text, "@a", artId, "@i", aufgabeId);

    /// <summary>Runs the action; each modal window it opens goes to answer (message boxes: their text, then closed with the next result).</summary>
    internal static List<string> Dialogs(Action action, params DialogResult[] results) => Dialogs(action, null, results);

    /// <summary>
    /// A Windows Forms timer ticks on the UI thread, also inside the message loop a modal window
    /// runs. So while the action blocks on a dialog, the tick handler can read and answer it; other
    /// receives each modal window that is not a message box.
    /// </summary>
    internal static List<string> Dialogs(Action action, Action<Form> other, params DialogResult[] results)
    {
        var texts = new List<string>();
        // Answers are used in order, one per message box; once they run out, every further box
        // gets OK.
        var answers = new Queue<DialogResult>(results);
        // Setting DialogResult closes a form only after the tick returns, so it may still be
        // listed on the next tick; the set keeps it from being handled twice.
        var seen = new HashSet<Form>();
        using (var timer = new Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !seen.Contains(f)).ToArray())
                {
                    seen.Add(form);
                    // The message box's form class is matched by its type name, because that type
                    // is not public.
                    if (form.GetType().Name != "MessageBoxForm")
                    {
                        other(form);
                        continue;
                    }
                    // The box's text is read from a private field by reflection, so the result
                    // depends on that field's name.
                    texts.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    form.DialogResult = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
                }
            };
            timer.Start();
            // The action runs synchronously; the timer is disposed once it returns, so windows
            // opened afterwards are not handled.
            action();
        }
        return texts;
    }
}

public class AutoAufgabenTests : AutoAufgabenData
{
    /// <summary>
    /// SaveAufgabe returns 0 on success, assigns the id and writes one tAutoAufgabeMandant row per
    /// client. After Refresh the reloaded task keeps its subtype, login and changer (ABC, the ini's
    /// clerk 11), and its display texts come from stored data: 15 minutes shows as "alle 15
    /// Minuten", clients 101 and 201 as "10001, K1". Saving the reloaded task with only client 102
    /// replaces both rows and keeps the id.
    /// </summary>
    [Fact]
    public void SaveStoresTaskClientsAndReloads()
    {
        var bo = Bo(Enums.AufgabenArt.BuchungenAusAOC);
        var aufgabe = (AufgabeBuchungen)bo.GetDefaultAufgabe();
        aufgabe.Aufgabenart = Enums.AufgabenArt.BuchungenAusAOC;
        aufgabe.Login = bo.MitarbeiterList.Single(m => m.Kurzname == "XYZ");
        aufgabe.Geaendert = bo.GetAngemeldeterMitarbeiter();
        aufgabe.Start = new DateTime(2030, 1, 2, 3, 4, 5);
        aufgabe.ZeitfensterVon = new DateTime(2030, 1, 1, 8, 0, 0);
        aufgabe.ZeitfensterBis = new DateTime(2030, 1, 1, 18, 0, 0);
        aufgabe.Rhythmus = Enums.Rhythmus.Minuten;
        aufgabe.RhythmusCount = 15;
        aufgabe.SetMandantIds(new List<int> { 101, 201 });

        Assert.Equal(0, bo.SaveAufgabe(aufgabe, true));

        Assert.True(aufgabe.Id > 0);
        Assert.Equal(2, Convert.ToInt32(Sql.Scalar("SELECT COUNT(*) FROM tAutoAufgabeMandant WHERE flAutoAufgabeId = @i", "@i", aufgabe.Id)));
        bo.Refresh();
        var geladen = bo.Aufgaben.Single();
        Assert.IsType<AufgabeBuchungen>(geladen);
        Assert.Equal(aufgabe.Id, geladen.Id);
        Assert.Equal("Buchungsimport", geladen.AufgabenartDisplay);
        Assert.Equal("XYZ", geladen.Login.Kurzname);
        Assert.Equal("ABC", geladen.Geaendert.Kurzname);
        Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 5), geladen.Start);
        Assert.Equal(new DateTime(2030, 1, 1, 18, 0, 0), geladen.ZeitfensterBis);
        Assert.Equal("alle 15 Minuten", geladen.RhythmusDisplay);
        Assert.Equal("10001, K1", geladen.MandantKanzleiNrn);
        Assert.Equal("keine Fehler aufgetreten", geladen.LastErrorLog);

        // saving again with another client list replaces the assignments
        geladen.SetMandantIds(new List<int> { 102 });
        bo.SaveAufgabe(geladen, true);
        bo.Refresh();
        Assert.Equal("10002", bo.Aufgaben.Single().MandantKanzleiNrn);
        Assert.Equal(aufgabe.Id, bo.Aufgaben.Single().Id);
    }

    /// <summary>
    /// A business object at client 101 offers only types 4 and 1, so saving a currency-rate task
    /// (type 5) throws the asserted message and writes no task row.
    /// </summary>
    [Fact]
    public void SaveOfATypeNotOfferedHereThrows()
    {
        var bo = Bo(Enums.AufgabenArt.BuchungenAusAOC, Location.Mandant, 101);
        var aufgabe = new AufgabeDevisenkursImport { Aufgabenart = Enums.AufgabenArt.Devisenkurse };

        var ex = Assert.Throws<Exception>(() => bo.SaveAufgabe(aufgabe, false));

        Assert.Equal("Die Aufgabenart Devisenkurse ist nicht in der DB enthalten.", ex.Message);
        Assert.Equal(0, Convert.ToInt32(Sql.Scalar("SELECT COUNT(*) FROM tAutoAufgabe")));
    }

    /// <summary>
    /// The settings string puts each path in double quotes, so folders with spaces survive the
    /// round trip, and the reloaded digital-binder task parses its fields back. Having no clients
    /// it shows "alle". Each type's business object returns only its own task, and the client
    /// import's empty backup folder reloads as empty.
    /// </summary>
    [Fact]
    public void FolderSettingsWithSpacesShowWholeInTheGrid()
    {
        var digibar = new AufgabeDigitalbar();
        digibar.SetPropertiesDigibar(1, "Allgemein", @"C:\Im port", @"D:\Sich erung", 30, 501, 1);
        int id = Save(Enums.AufgabenArt.DateiImportAktenmanager, digibar.SpecialProperties);
        var import = new AufgabeMandantenImport();
        import.SetPropertiesMandantenImport(@"\\server\mta dateien", "", 7);
        Save(Enums.AufgabenArt.MandantenImport, import.SpecialProperties);

        var geladen = (AufgabeDigitalbar)Bo(Enums.AufgabenArt.DateiImportAktenmanager).Aufgaben.Single();
        Assert.Equal(id, geladen.Id);
        Assert.Equal(" Sachgebiet=1 SachgebietBez=\"Allgemein\" WatchPath=\"C:\\Im port\" ArchivPath=\"D:\\Sich erung\" ArchivClearDays=30 KanzleiAkteId=501 Postbucheintrag=1", geladen.SpecialProperties);
        Assert.Equal((1, "Allgemein", @"C:\Im port", @"D:\Sich erung", 30, "alle"),
            (geladen.SachgebietId, geladen.StandardSachgebiet, geladen.Ueberwacht, geladen.Sicherung, geladen.Tage, geladen.MandantKanzleiNrn));
        var importGeladen = (AufgabeMandantenImport)Bo(Enums.AufgabenArt.MandantenImport).Aufgaben.Single();
        Assert.Equal((@"\\server\mta dateien", "", 7), (importGeladen.Ueberwacht, importGeladen.Sicherung, importGeladen.Tage));
    }

    /// <summary>
    /// An empty backup folder is still written as a quoted "" pair, and the string begins with a
    /// space before the first key.
    /// </summary>
    [Fact]
    public void AkteImporterKeepsItsFoldersQuoted()
    {
        var aufgabe = new AufgabeAkteImporter();
        aufgabe.SetPropertiesAkteImporter(3, @"C:\Import Info", @"C:\Quelle 1", "", @"C:\Ziel");
        Save(Enums.AufgabenArt.AkteImporter, aufgabe.SpecialProperties, 101);

        Assert.Equal(" ImpOrg_Nr=3 ImpInfo_Path=\"C:\\Import Info\" DirectorySource=\"C:\\Quelle 1\" DirectoryBackup=\"\" DirectoryDestination=\"C:\\Ziel\"",
            Bo(Enums.AufgabenArt.AkteImporter).Aufgaben.Single().SpecialProperties);
    }

    /// <summary>
    /// SetAuthentifizierung succeeds only when the task's login is the logged-on clerk. It then
    /// writes "Crypted=" with name and password joined by "|" in encrypted hex, which decrypts back
    /// with the flag set to false. Another clerk, or no login, fails with the asserted message and
    /// leaves Crypted null; with no login the name is empty, hence the double space.
    /// </summary>
    [Fact]
    public void AuthenticationStoresTheLoggedOnClerkEncrypted()
    {
        var bo = Bo(Enums.AufgabenArt.BuchungenAusAOC);
        bo.UpdateUserDataStore();
        Assert.Equal(("ABC", "geheim"), (UserDataStore.CurrentUserName, UserDataStore.CurrentUserPassword));
        var aufgabe = new AufgabeBuchungen { Login = bo.MitarbeiterList.Single(m => m.Kurzname == "ABC") };

        Assert.True(aufgabe.SetAuthentifizierung(out string message));

        Assert.Null(message);
        Assert.StartsWith("Crypted=", aufgabe.SpecialProperties);
        bool encrypt = false;
        Assert.Equal("ABC|geheim", new Interop.srvBS.BSCryptClass().gsCryptStringRC4Hex(aufgabe.Crypted, "<CRYPT_KEY>", ref encrypt));

        var fremd = new AufgabeBuchungen { Login = bo.MitarbeiterList.Single(m => m.Kurzname == "XYZ") };
        Assert.False(fremd.SetAuthentifizierung(out message));
        Assert.Equal("Der ausführende Mitarbeiter XYZ stimmt nicht mit dem angemeldeten Mitarbeiter 'ABC' überein.", message);
        Assert.Null(fremd.Crypted);
        Assert.False(new AufgabeBuchungen().SetAuthentifizierung(out message));
        Assert.Equal("Der ausführende Mitarbeiter  stimmt nicht mit dem angemeldeten Mitarbeiter 'ABC' überein.", message);
    }

    /// <summary>
    /// Task eine holds client 101 and andere client 102, both of type 1. For eine its own client
    /// and the unassigned office 201 are selectable, but the other task's client is not.
    /// GetZugeordneteMandantIds lists clients held by other tasks: 102 for eine, and both for a new
    /// unsaved task.
    /// </summary>
    [Fact]
    public void AClientOfAnotherTaskIsNotSelectable()
    {
        int eine = Save(Enums.AufgabenArt.BuchungenAusAOC, "", 101);
        int andere = Save(Enums.AufgabenArt.BuchungenAusAOC, "", 102);
        var bo = Bo(Enums.AufgabenArt.BuchungenAusAOC);
        bo.CurrentAufgabe = bo.Aufgaben.Single(a => a.Id == eine);

        Assert.True(bo.IsMandantSelectable(101));
        Assert.False(bo.IsMandantSelectable(102));
        Assert.True(bo.IsMandantSelectable(201));
        Assert.Equal(new[] { 102 }, bo.CurrentAufgabe.GetZugeordneteMandantIds());
        Assert.Equal(new[] { 101, 102 }, bo.GetDefaultAufgabe().GetZugeordneteMandantIds().OrderBy(i => i));
    }

    /// <summary>
    /// At client 101's location, only the task listing 101 is loaded. Reading Aufgaben shows one
    /// message box, answered OK, because that task was set up in the central file; it also sets
    /// MandantAlreadyInJob. The client table then holds only the location's client.
    /// </summary>
    [Fact]
    public void AtAClientOnlyItsTasksShowAndASharedOneIsReported()
    {
        Save(Enums.AufgabenArt.BuchungenAusAOC, "", 101, 102);
        Save(Enums.AufgabenArt.BuchungenAusAOC, "", 102);
        var bo = Bo(Enums.AufgabenArt.BuchungenAusAOC, Location.Mandant, 101);
        List<Aufgabe> aufgaben = null;

        var messages = Dialogs(() => aufgaben = bo.Aufgaben);

        Assert.Single(aufgaben);
        Assert.True(bo.MandantAlreadyInJob);
        Assert.StartsWith("Für den Mandanten \"10001\" wurde bereits eine Automatische Aufgabe in der Zentralakte angelegt", Assert.Single(messages));
        Assert.Equal(1, bo.Mandanten.Rows.Count);
    }

    /// <summary>
    /// The lists keep the order Aufgabenarten returns, not numeric order. Against the central list,
    /// the office drops 6, a client keeps only 4 and 1, an unknown location drops 4, 1 and 6, and
    /// global values of 0 drop 7 and 6.
    /// </summary>
    [Fact]
    public void TaskTypesDependOnLocationAndGlobalValues()
    {
        string Arten(Location location) => string.Join(",", Bo(Enums.AufgabenArt.BuchungenAusAOC, location).Aufgabenarten.Select(a => (int)a.Art));

        Assert.Equal("4,1,0,5,7,3,6,8", Arten(Location.Zentralakte));
        Assert.Equal("4,1", Arten(Location.Mandant));
        Assert.Equal("4,1,0,5,7,3,8", Arten(Location.Kanzlei));
        Assert.Equal("0,5,7,3,8", Arten(Location.Unbekannt));
        GlobalValues(0);
        Assert.Equal("4,1,0,5,3,8", Arten(Location.Zentralakte));
    }

    /// <summary>
    /// Level 4 shows as "Fehler" and 3 as "Warnung"; level 2 is not listed. Entries come newest
    /// first and only for the current task, and LastErrorLog and GetErrorDescription take the
    /// newest listed entry. The cutoff falls after this task's first error, so that row and the
    /// other task's older row are deleted: 2 of 4, leaving 2.
    /// </summary>
    [Fact]
    public void LogEntriesOfTheTask()
    {
        int id = Save(Enums.AufgabenArt.BuchungenAusAOC);
        int anderer = Save(Enums.AufgabenArt.BuchungenAusAOC);
        int art = Convert.ToInt32(Sql.Scalar("SELECT idAutoAufgabenArt FROM tAutoAufgabenArt WHERE AutoAufgabenArt = 1"));
        Log(id, art, 4, new DateTime(2024, 5, 1, 10, 0, 0), "Verbindung fehlgeschlagen");
        Log(id, art, 3, new DateTime(2024, 5, 2, 10, 0, 0), "Mandant gesperrt");
        Log(id, art, 2, new DateTime(2024, 5, 3, 10, 0, 0), "gestartet");
        Log(anderer, art, 4, new DateTime(2024, 4, 1, 10, 0, 0), "Fehler der anderen Aufgabe");
        var bo = Bo(Enums.AufgabenArt.BuchungenAusAOC);
        bo.CurrentAufgabe = bo.Aufgaben.Single(a => a.Id == id);

        var eintraege = bo.GetLogEntries();

        Assert.Equal(new[] { "Warnung:Mandant gesperrt", "Fehler:Verbindung fehlgeschlagen" },
            eintraege.Rows.Cast<System.Data.DataRow>().Select(r => r["Status"] + ":" + r["Beschreibung"]));
        Assert.Equal("02.05.2024 10:00:00", bo.CurrentAufgabe.LastErrorLog);
        Assert.Equal("Mandant gesperrt", bo.GetErrorDescription());
        Assert.Equal(2, bo.DeleteLogEntries(new DateTime(2024, 5, 1, 12, 0, 0)));
        Assert.Equal(2, Convert.ToInt32(Sql.Scalar("SELECT COUNT(*) FROM tAutoAufgabeProtokoll")));
    }

    /// <summary>
    /// The files sit under Daten/PROTOKOLLE/Logs below the working directory. GetProtokolle returns
    /// the task's own numbered files (task1_ plus its id) and the host's log, but not the file of
    /// id + 1 or unrelated names; the assert sorts the names because their order is not checked.
    /// </summary>
    [Fact]
    public void LogFilesOfTheTaskAndTheHost()
    {
        int id = Save(Enums.AufgabenArt.BuchungenAusAOC);
        string logs = Directory.CreateDirectory(Path.Combine("Daten", "PROTOKOLLE", "Logs")).FullName;
        foreach (string name in new[] { $"task1_{id}.log.1", $"task1_{id}.log.2", $"task1_{id + 1}.log.1", "Akte.ServerProcesses.AutoAufgabenHost.log.1", "anderes.log.1" })
            File.WriteAllText(Path.Combine(logs, name), name);
        var bo = Bo(Enums.AufgabenArt.BuchungenAusAOC);
        bo.CurrentAufgabe = bo.Aufgaben.Single();

        Assert.Equal(new[] { "Akte.ServerProcesses.AutoAufgabenHost.log.1", $"task1_{id}.log.1", $"task1_{id}.log.2" },
            bo.GetProtokolle().Select(f => f.Name).OrderBy(n => n));
    }
}
