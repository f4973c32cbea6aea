/*
 * Tests the mail list view through its proxy, driven as a host container drives it. Each test
 * files mails with their encrypted files in a temporary data folder and opens the view in a shown
 * window with chosen filter properties. It then selects grid rows by subject and runs menu
 * commands or proxy calls, checking listed subjects, message texts and database rows. The class
 * fixture's database is shared by the class's tests, so the constructor empties the mail, document
 * and person tables and seeds persons anew. Dispose quits each opened proxy and closes its window
 * before deleting the folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRAVABEX.Applications.KOrg.EMail;
using DRAVABEX.Applications.KOrg.EMailAblage;
using DRAVABEX.Common.KOrg.TransferableObjectSystem;
using DRAVABEX.TsenitNET;
using DRAVABEX.TsenitNET.KOrg;
using Interop.srvBS;
using TsenitControl;
using Xunit;
using static EMailWorld;
using FileAccess = DRAVABEX.Applications.KOrg.EMail.FileAccess;

// 002, the "Liste der E-Mails": the container's filters, open, delete, properties, drag to an Akte and print,
// through EMailAblageProxy as the container runs it (InitApp, the view in a window, its menu).
// Persons: offices 3 (Nr 300) and 4 (Nr 400), clerk 8, clients 17 (Nr 1017) and 18 (Nr 1018).
public class EMailAblageTests : IClassFixture<SqlServerFixture>, IDisposable
{
    readonly SqlServerFixture sql;
    readonly string dataDir;
    readonly List<EMailAblageProxy> proxies = new List<EMailAblageProxy>();

    public EMailAblageTests(SqlServerFixture sql)
    {
        this.sql = sql;
        // The trailing "/" makes the path written into the ini end in a separator.
        dataDir = Path.Combine(Path.GetTempPath(), "emailablage-" + Guid.NewGuid().ToString("N")) + "/";
        Directory.CreateDirectory(dataDir);
        // The ini's data path points at dataDir, where the mail files are stored and where
        // MailFile searches.
        File.WriteAllText(new BSToolsClass().psDravabexIni, "[Pfade]\n35=" + dataDir + "\n");
        sql.Execute(@"DELETE FROM tEMailDocument; DELETE FROM tDocument; DELETE FROM tEMail; DELETE FROM vzPerson; DELETE FROM Person_v4;
            INSERT INTO Person_v4 (Ps_Id, Ps_Nr, Ps_Kurzname) VALUES (3, 300, 'Nord'), (4, 400, 'Süd'), (8, 80, 'MM'), (17, 1017, 'Müller'), (18, 1018, 'Meier');
            INSERT INTO vzPerson (Ps_Id, ManNr, Mandant, Kanzlei, ManTyp_Id) VALUES (3, 300, 'Nord', 1, 1), (4, 400, 'Süd', 1, 1), (17, 1017, 'Müller', 0, 1), (18, 1018, 'Meier', 0, 1);");
    }

    public void Dispose()
    {
        foreach (EMailAblageProxy proxy in proxies)
        {
            Form form = proxy.PrimaryControl.FindForm();
            var message = new TsenitMessage();
            // Each proxy is quit through the container's message before its window is closed.
            proxy.Quit(ref message);
            form.Close();
        }
        Directory.Delete(dataDir, true);
    }

    /// <summary>Files a mail as the import does: its tEMail row and its encrypted file; returns its id.</summary>
    int Mail(string subject, int year = 2024, int office = 3, int person = 17, string type = "Mandant")
    {
        // The entry id is "E" plus 8 hex digits from a new GUID; MailFile later finds the stored
        // file by it.
        string entry = "E" + Guid.NewGuid().ToString("N").Substring(0, 8), text = Path.GetTempFileName(), path = "", error = "";
        File.WriteAllText(text, "From: client@example.de\nSubject: " + subject + "\n\nText");
        // The file path is built from the entry id, office, person and year; SaveFile stores the
        // text there, and a failure fails the test with its error text.
        new EMailKeyBean(0, entry, office, person, year).MakeFilename(ref path);
        Assert.True(FileAccess.SaveFile(text, path, true, ref error), error);
        // Keywords are set to the subject, which the properties dialog later shows. SCOPE_IDENTITY
        // returns a decimal, hence Convert.ToInt32.
        return Convert.ToInt32(sql.Scalar(@"INSERT INTO tEMail (dcEntryID, dcSender, dcSubject, dlYear, dcKeywords, flResponsibleOffice, flResponsibleClerk,
            flAssociatedPerson, dcAssociatedPersonType) VALUES (@entry, 'client@example.de', @subject, @year, @subject, @office, 8, @person, @type); SELECT SCOPE_IDENTITY()",
            "@entry", entry, "@subject", subject, "@year", year, "@office", office, "@person", person, "@type", type));
    }

    /// <summary>
    /// Searches all subfolders for a name ending in "_" plus the entry id; the result is null once
    /// the file has been deleted.
    /// </summary>
    string MailFile(int id) => Directory.GetFiles(dataDir, "*_" + sql.Scalar("SELECT dcEntryID FROM tEMail WHERE idEMail = @id", "@id", id), SearchOption.AllDirectories).SingleOrDefault();

    /// <summary>The container's part: properties, general properties, InitApp, the view in a window.</summary>
    EMailAblageProxy Open(int year = 0, KOrgPropertyNames? name = null, object value = null)
    {
        // Year 0 lists all years. The optional property sets one filter before InitApp, after
        // which the list reflects it.
        var proxy = new EMailAblageProxy { ConnectionString = sql.ConnectionString };
        proxy.GeneralProperties.Year = year;
        proxy.GeneralProperties.ClerkId = 8;
        proxy.GeneralProperties.FiscalYearId = 7;
        if (name != null)
            proxy.SetProperty(name.Value, value);
        proxy.InitApp(new InitTsenitMessage { lParam = 1, ReturnValue = 2 });
        var form = new Form();
        // The view is docked into a shown window, as the container hosts it, before the grid and
        // menu are used.
        proxy.PrimaryControl.Dock = DockStyle.Fill;
        form.Controls.Add(proxy.PrimaryControl);
        form.Show();
        proxies.Add(proxy);
        return proxy;
    }

    static EMailAblageView View(EMailAblageProxy proxy) => (EMailAblageView)proxy.PrimaryControl;

    static KOrgGrid Grid(EMailAblageProxy proxy) => proxy.PrimaryControl.Controls.OfType<KOrgGrid>().Single();

    static string[] Subjects(EMailAblageProxy proxy) =>
        View(proxy).CurrentDataView.Cast<DataRowView>().Select(r => (string)r["Subject"]).OrderBy(s => s).ToArray();

    static void Select(EMailAblageProxy proxy, params string[] subjects)
    {
        // With no subjects given, every row ends up unselected.
        Grid(proxy).ClearSelection();
        foreach (DataGridViewRow row in Grid(proxy).Rows)
            row.Selected = subjects.Contains((string)((DataRowView)row.DataBoundItem)["Subject"]);
    }

    /// <summary>Runs a command of the view's menu ("&amp;Öffnen", "&amp;Eigenschaften", "&amp;Löschen").</summary>
    static void Command(EMailAblageProxy proxy, string text) =>
        proxy.PrimaryControl.GetMenu().MenuItems[0].MenuItems.Cast<MenuItem>().Single(m => m.Text == text).PerformClick();

    /// <summary>
    /// The year and each filter narrow the list: an office by id 3 or by number "400", a person by
    /// number, and a person type. A value carrying a quote and an OR clause lists nothing, so it is
    /// matched as one whole value. "&lt;alle&gt;" as the type leaves only the year filter. A change
    /// raised on the Notifier singleton reloads an open view, which then shows a mail filed after
    /// it opened.
    /// </summary>
    [Fact]
    public void TheListShowsTheMailsOfTheContainersFiltersAndReloadsOnChange()
    {
        Mail("A 2023 Nord", year: 2023);
        Mail("B 2024 Nord");
        Mail("C 2024 Süd Kanzlei", office: 4, person: 4, type: "Kanzlei");
        Mail("D 2024 Süd Meier", office: 4, person: 18);

        Assert.Equal(new[] { "A 2023 Nord", "B 2024 Nord", "C 2024 Süd Kanzlei", "D 2024 Süd Meier" }, Subjects(Open()));
        Assert.Equal(new[] { "B 2024 Nord", "C 2024 Süd Kanzlei", "D 2024 Süd Meier" }, Subjects(Open(2024)));
        Assert.Equal(new[] { "A 2023 Nord", "B 2024 Nord" }, Subjects(Open(0, KOrgPropertyNames.ResponsibleOffice, 3)));
        Assert.Equal(new[] { "C 2024 Süd Kanzlei", "D 2024 Süd Meier" }, Subjects(Open(0, KOrgPropertyNames.ResponsibleOffice, "400")));
        Assert.Equal(new[] { "D 2024 Süd Meier" }, Subjects(Open(0, KOrgPropertyNames.AssociatedPerson, "1018")));
        Assert.Equal(new[] { "C 2024 Süd Kanzlei" }, Subjects(Open(0, KOrgPropertyNames.AssociatedPersonType, "Kanzlei")));
        Assert.Empty(Subjects(Open(0, KOrgPropertyNames.ResponsibleOffice, "300' OR '1'='1")));
        Assert.Empty(Subjects(Open(0, KOrgPropertyNames.AssociatedPersonType, "Kanzlei' OR '1'='1")));
        EMailAblageProxy all = Open(2023, KOrgPropertyNames.AssociatedPersonType, "<alle>");
        Assert.Equal(new[] { "A 2023 Nord" }, Subjects(all));

        Mail("E 2023 Süd", year: 2023, office: 4);
        Notifier.GetInstance().RaiseChange(this, null);
        Assert.Equal(new[] { "A 2023 Nord", "E 2023 Süd" }, Subjects(all));
    }

    /// <summary>
    /// Without a selection the view only reports that. Answering No keeps everything and raises no
    /// RefreshTree. Answering Yes removes mail A's row, its document link and its file and raises
    /// RefreshTree once, leaving B's link to document 501 and B's file alone.
    /// </summary>
    [Fact]
    public void DeleteRemovesTheConfirmedMailsWithTheirLinksAndFilesAndReloads()
    {
        int a = Mail("A"), b = Mail("B");
        sql.Execute("INSERT INTO tEMailDocument (flEMail, flDocument) VALUES (@a, 500), (@b, 501)", "@a", a, "@b", b);
        string fileA = MailFile(a);
        EMailAblageProxy proxy = Open();
        int treeRefreshed = 0;
        proxy.RefreshTree += (s, e) => treeRefreshed++;

        Select(proxy);
        Assert.Equal(new[] { "Keine E-Mails zum löschen ausgewählt" }, WithWindows(() => Command(proxy, "&Löschen")));
        Select(proxy, "A");
        Assert.Equal(new[] { "Möchten Sie die ausgewählten E-Mails wirklich löschen? Auch in der Akte angelegte Verknüpfungen zu dieser E-Mail werden gelöscht." },
            WithWindows(() => Command(proxy, "&Löschen"), answer: DialogResult.No));
        Assert.Equal(new[] { "A", "B" }, Subjects(proxy));
        Assert.Equal(0, treeRefreshed);

        Select(proxy, "A");
        WithWindows(() => Command(proxy, "&Löschen"), answer: DialogResult.Yes);

        Assert.Equal(new[] { "B" }, Subjects(proxy));
        Assert.Equal(1, treeRefreshed);
        Assert.Equal(501, Convert.ToInt32(sql.Scalar("SELECT flDocument FROM tEMailDocument")));
        Assert.Equal(1, Convert.ToInt32(sql.Scalar("SELECT COUNT(*) FROM tEMail")));
        Assert.False(File.Exists(fileA));
        Assert.NotNull(MailFile(b));
    }

    /// <summary>
    /// Without a selection a message says there is nothing to show. With A and B selected, the
    /// error reports the missing file, so only A, the first, was opened.
    /// </summary>
    [Fact]
    public void OpenTakesTheFirstSelectedMailAndNeedsASelection()
    {
        int a = Mail("A");
        Mail("B");
        File.Delete(MailFile(a));
        EMailAblageProxy proxy = Open();

        Select(proxy);
        Assert.Equal(new[] { "Keine E-Mails zum anzeigen." }, WithWindows(() => Command(proxy, "&Öffnen")));
        Select(proxy, "A", "B");
        Assert.Equal(new[] { "Die E-Mail kann nicht angezeigt werden:\n\nLesen aus dem Datenverzeichnis fehlgeschlagen." },
            WithWindows(() => Command(proxy, "&Öffnen")));
    }

    /// <summary>
    /// Without a selection no window other than a message box may open, or the callback throws.
    /// With A selected, the reassign dialog shows A's keywords, and a subject changed in the
    /// database while it is open appears in the list once it closes.
    /// </summary>
    [Fact]
    public void PropertiesOpenTheReassignDialogForTheSelectionAndReloadAfterIt()
    {
        int a = Mail("A");
        Mail("B");
        EMailAblageProxy proxy = Open();
        string keywords = null;

        Select(proxy);
        WithWindows(() => Command(proxy, "&Eigenschaften"), d => throw new InvalidOperationException("no dialog without a selection"));
        Select(proxy, "A");
        WithWindows(() => Command(proxy, "&Eigenschaften"), d =>
        {
            keywords = d.Controls.Find("schlagwortBox", true).Single().Text;
            sql.Execute("UPDATE tEMail SET dcSubject = 'A geändert' WHERE idEMail = @a", "@a", a);
            d.Close();
        });

        Assert.Equal("A", keywords);
        Assert.Equal(new[] { "A geändert", "B" }, Subjects(proxy));
    }

    /// <summary>
    /// Without a selection DropToAkte returns false and no documents. With two mails it makes one
    /// linked document each, in selection order, titled by the subject cut to 50 characters (68
    /// becomes 50). Each document takes its mail's own person (17 and 18) plus the call's time span
    /// 7 and clerk 8. DropToAkteFailed shows the given reasons and deletes only the failed document
    /// and its link.
    /// </summary>
    [Fact]
    public void DragToAnAkteMakesLinkedDocumentsAndRemovesThoseThatFailedToLink()
    {
        string longSubject = "Angebot " + new string('x', 60);
        int a = Mail(longSubject), b = Mail("B", person: 18);
        EMailAblageProxy proxy = Open();
        IDictionary<int, string> documents;

        Select(proxy);
        Assert.False(proxy.DropToAkte(17, 8, 1, 7, out documents));
        Assert.Null(documents);

        Select(proxy, longSubject, "B");
        Assert.Equal("DRAVABEXDragEMail|1|7|2", Grid(proxy).QueryOleDragData().GetData(typeof(string)));
        Assert.True(proxy.DropToAkte(17, 8, 1, 7, out documents));

        Assert.Equal(new[] { longSubject.Substring(0, 50), "B" }, documents.Values);
        int docA = documents.Keys.First(), docB = documents.Keys.Last();
        Assert.Equal(new[] { a + ":" + docA, b + ":" + docB }, Rows("SELECT flEMail, flDocument FROM tEMailDocument ORDER BY flEMail"));
        Assert.Equal(new[] { docA + ":17:7:8", docB + ":18:7:8" }, Rows("SELECT idDocument, flPerson, flTimeSpan, flClerk FROM tDocument ORDER BY idDocument"));

        var texts = WithWindows(() => proxy.DropToAkteFailed(new Dictionary<int, string> { { docB, "B: gehört zu einer anderen Person" } }));

        Assert.Equal(new[] { "Das Verknüpfen des Dokuments ist fehlgeschlagen:\n\nB: gehört zu einer anderen Person\n" }, texts);
        Assert.Equal(new[] { a + ":" + docA }, Rows("SELECT flEMail, flDocument FROM tEMailDocument"));
        Assert.Equal(new[] { docA + ":17:7:8" }, Rows("SELECT idDocument, flPerson, flTimeSpan, flClerk FROM tDocument"));
    }

    /// <summary>
    /// The print data is the view's current DataView itself, not a copy, with the asserted
    /// description and heading.
    /// </summary>
    [Fact]
    public void PrintDataIsTheListsCurrentViewWithItsHeading()
    {
        Mail("A");
        EMailAblageProxy proxy = Open();

        proxy.OnPrintStart(out string description, out DataView data, out StringDictionary fixedText);

        Assert.Equal("EMailAblage", description);
        Assert.Same(View(proxy).CurrentDataView, data);
        Assert.Equal("A", data[0]["Subject"]);
        Assert.Equal("Liste der E-Mails", fixedText["Ueberschrift"]);
    }

    /// <summary>
    /// Each row becomes its column values joined by ":", in column order.
    /// </summary>
    string[] Rows(string select)
    {
        using (var connection = new System.Data.SqlClient.SqlConnection(sql.ConnectionString))
        using (var command = new System.Data.SqlClient.SqlCommand(select, connection))
        {
            connection.Open();
            var rows = new List<string>();
            using (var reader = command.ExecuteReader())
                while (reader.Read())
                    rows.Add(string.Join(":", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue)));
            return rows.ToArray();
        }
    }
}
