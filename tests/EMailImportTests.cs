/*
 * Tests that drive the loader's import command end to end. Import and WithWindows run the command,
 * and a callback plays the import dialog by reaching its private controls through Get and clicking
 * its buttons. Message box texts come back as a list. Each test then checks the tEMail rows, the
 * encrypted files under the person/year layout, and any Postbuch row. Between them the tests cover
 * automatic assignment of a known sender, a keyword choice that lasts, error lists for unassigned
 * and duplicate mails, an unknown Exchange user, accept-and-keep with a Postbuch entry,
 * reassigning already filed mails and the rule command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRAVABEX.Applications.KOrg.EMail;
using DRAVABEX.Common.KOrg.TransferableObjectSystem;
using DRAVABEX.Windows.Forms.Controls;
using Xunit;
using static EMailWorld;

// 001: importing mails through the loader's command and the import dialog (a partner that is no valid
// choice is stored as none), its error paths, keeping
// a mail with a Postbuch entry, reassigning a filed mail, the loader's rule command.
public class EMailImportTests : IClassFixture<SqlServerFixture>, IDisposable
{
    readonly EMailWorld w;

    public EMailImportTests(SqlServerFixture sql)
    {
        w = new EMailWorld(sql.ConnectionString);
    }

    public void Dispose() => w.Dispose();

    /// <summary>
    /// The entry id is read from the mail file itself. The filed file name ends with it, as the
    /// checks further down use.
    /// </summary>
    static string EntryId(string mailFile) => new Outlook.MailItemClass(mailFile).EntryID;

    /// <summary>
    /// The button is taken from the dialog's private field of that name and clicked in code, so a
    /// renamed field breaks every caller.
    /// </summary>
    static void Click(Form dialog, string button) => Get<Button>(dialog, button).PerformClick();

    /// <summary>The loader's import command on the mails; onDialog drives the import dialog.</summary>
    static List<string> Import(EMailApplicationClass app, Action<Form> onDialog, params string[] mails) =>
        WithWindows(() => app.ExecuteCommand(Constants.CommandImport, new ArrayList(mails)), f => { if (f is ImportMailDialog) onDialog(f); });

    [Fact]
    public void ImportStoresTheMailsWithTheirAssignmentsAndFilesThem()
    {
        string known = w.Mail("client@example.de", "Angebot", "Text A"), other = w.Mail("fremd@x.de", "Anfrage", "Text B");
        string knownText = File.ReadAllText(known), otherText = File.ReadAllText(other), knownId = EntryId(known), otherId = EntryId(other);
        string[] suggested = null;

        Import(new EMailApplicationClass(), d =>
        {
            // The seeded clerk 8 is the logged-in Exchange user, and his office is 3, which is why
            // both appear before anything is chosen.
            Assert.Equal("Mitarbeiter: MM", Get<Label>(d, "mitarbeiterLabel").Text);
            Assert.Equal("3", Get<ObjectSelection>(d, "kanzleiAuswahl").ChosenID);
            // The first accept stores the known sender's mail. The dialog then moves on to the
            // next mail in the list, whose subject the following line checks.
            Click(d, "buttonAccept");
            Assert.Equal("Anfrage", Get<TextBox>(d, "subjectLabel").Text);
            // Setting the person by name text selects client 17, whose seeded responsibles are
            // office 3, clerk 8 and partner 5. These are the suggestions checked later.
            Get<ObjectSelection>(d, "personAuswahl").Text = "Müller";
            suggested = new[] { "kanzleiAuswahl", "mitarbeiterAuswahl", "partnerAuswahl" }.Select(s => Get<ObjectSelection>(d, s).ChosenID).ToArray();
            // 999 is no valid partner, so the row stores NULL. Row shows NULL as "-".
            Get<ObjectSelection>(d, "partnerAuswahl").Text = "999";
            Click(d, "buttonAccept");
        }, known, other);

        Assert.Equal(new[] { "3", "8", "5" }, suggested);
        var rows = new[] { knownId, otherId }.Select(id => w.Row(@"SELECT dcSubject, flResponsibleClerk, flResponsibleOffice, flAssociatedPerson,
            dcAssociatedPersonType, dlYear, dcKeywords, flRecordingClerk, flResponsiblePartner FROM tEMail WHERE dcEntryID = @id", ("@id", id)));
        // The column order is subject, clerk, office, person, person type, year, keywords,
        // recording clerk and partner. Both rows are expected to end in "-", even the known
        // sender's.
        Assert.Equal(new[] { "Angebot|8|3|17|Mandant|2024|Angebot|8|-", "Anfrage|8|3|17|Mandant|2024|Anfrage|8|-" }, rows);
        Assert.Equal(knownText, w.Filed("17/2024/3_17_2024_" + knownId));
        Assert.Equal(otherText, w.Filed("17/2024/3_17_2024_" + otherId));
        Assert.False(File.Exists(known) || File.Exists(other));
        // Both source files are gone and the dialog has closed itself after the last mail.
        Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is ImportMailDialog);
    }

    [Fact]
    public void NoKeywordStaysForTheNextMailThatTheListSelects()
    {
        string first = w.Mail("client@example.de", "Angebot", "A"), second = w.Mail("client@example.de", "Anfrage", "B");

        Import(new EMailApplicationClass(), d =>
        {
            // The none choice is set only once, before the first accept. It is expected to still
            // apply to the second mail.
            Get<RadioButton>(d, "radioUseNone").Checked = true;
            Click(d, "buttonAccept");
            Click(d, "buttonAccept");
        }, first, second);

        // NULLIF turns empty keywords into NULL, so the second count covers only non-empty ones.
        // The result 2|0 means two rows and no keywords.
        Assert.Equal("2|0", w.Row("SELECT COUNT(*), COUNT(NULLIF(dcKeywords, '')) FROM tEMail"));
    }

    [Fact]
    public void UnassignedOrDuplicateMailsAreListedAsErrorsAndAnUnknownExchangeUserGetsNoDialog()
    {
        var errors = new List<string>();
        // Takes the second column of the first ListView found anywhere in an error window.
        List<string> Listed(Form dialog) => Find<ListView>(dialog).Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToList();

        WithWindows(() => new EMailApplicationClass().ExecuteCommand(Constants.CommandImport, new ArrayList { w.Mail("fremd@x.de", "Anfrage", "") }), f =>
        {
            // Accept on the unknown sender's mail fails and opens the error list. The dialog stays
            // open, so the test has to cancel it.
            if (f is ImportMailDialog) { Click(f, "buttonAccept"); Click(f, "buttonCancel"); }
            else { errors.AddRange(Listed(f)); f.Close(); }
        });
        Assert.Equal(new[] { "Keine zuständige Kanzlei angegeben.", "Keine Zuordnung angegeben.", "Kein zuständiger Mitarbeiter angegeben." }, errors);
        Assert.Equal(0, Convert.ToInt32(w.Scalar("SELECT COUNT(*) FROM tEMail")));

        errors.Clear();
        // The same content is imported twice. The first run stores one row. The second is expected
        // to hit the rule for the same year and assignment, so exactly one error is listed and the
        // row count stays at one.
        for (int run = 0; run < 2; run++)
            WithWindows(() => new EMailApplicationClass().ExecuteCommand(Constants.CommandImport, new ArrayList { w.Mail("client@example.de", "Angebot", "gleich") }), f =>
            {
                // A successful accept closes the dialog, so cancel is only clicked while it is
                // still open.
                if (f is ImportMailDialog) { Click(f, "buttonAccept"); if (!f.IsDisposed) Click(f, "buttonCancel"); }
                else { errors.AddRange(Listed(f)); f.Close(); }
            });
        Assert.Equal(new[] { "E-Mail existiert bereits in diesem Jahr mit dieser Zuordnung" }, errors);
        Assert.Equal(1, Convert.ToInt32(w.Scalar("SELECT COUNT(*) FROM tEMail")));

        bool dialog = false;
        // No clerk matches the overridden Exchange user. The command is expected to show only a
        // message box, and because message boxes never reach onForm, dialog stays false.
        var texts = WithWindows(() => new EMailApplicationClass { ExchangeUserOverride = "niemand@x.de" }
            .ExecuteCommand(Constants.CommandImport, new ArrayList { w.Mail("client@example.de", "Neu", "") }), f => dialog = true);
        Assert.Equal(new[] { "Es konnte kein gültiger Benutzer für den angemeldeten Exchange-Benutzer (niemand@x.de) gefunden werden." }, texts);
        Assert.False(dialog);
    }

    [Fact]
    public void AcceptAndKeepStoresTheMailKeepsItUnassignedAndStoresThePostbuchEntry()
    {
        string entry = null;
        int kept = 0;
        object office = "?";
        WithWindows(() => new EMailApplicationClass().ExecuteCommand(Constants.CommandImport, new ArrayList { w.Mail("client@example.de", "Angebot", "Text") }), d =>
        {
            // Two kinds of window reach this callback: the Postbuch confirmation, recognised by
            // its title, and the import dialog.
            if (d.Text == "Postbucheintrag")
            {
                entry = Find<Label>(d).Text;
                d.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                return;
            }
            Get<CheckBox>(d, "checkBoxCreatePostbuchentry").Checked = true;
            // Accept-and-keep stores the mail yet keeps it in the list with its office cleared.
            // That is why the office read below is null and the office selection is empty.
            Click(d, "buttonAcceptAndKeep");
            ListBox list = Get<ListBox>(d, "mailListBox");
            kept = list.Items.Count;
            office = ((TransferableObject)list.Items[0])["ResponsibleOffice"];
            Assert.Equal("", Get<ObjectSelection>(d, "kanzleiAuswahl").ChosenID);
            // the kept mail is filed once more, for 2023
            Get<CheckBox>(d, "checkBoxCreatePostbuchentry").Checked = false;
            Get<ObjectSelection>(d, "personAuswahl").Text = "Müller";
            // A fixed year of 2023 stores a second row, and a second file under 17/2023, from the
            // same kept mail.
            Get<RadioButton>(d, "radioUseSpecifiedYear").Checked = true;
            Get<NumericUpDown>(d, "yearUpdown").Value = 2023;
            Click(d, "buttonAccept");
            if (!d.IsDisposed) d.Close();
        });

        Assert.Contains("Mandant: 17", entry);
        Assert.Equal(1, kept);
        Assert.Null(office);
        Assert.Equal(2, Convert.ToInt32(w.Scalar("SELECT COUNT(*) FROM tEMail")));
        Assert.EndsWith("Text", w.Filed("17/2023/3_17_2023_" + w.Scalar("SELECT dcEntryID FROM tEMail WHERE dlYear = 2023")));
        Assert.Equal(w.Scalar("SELECT idDocumentTemplate FROM tDocumentTemplate"), w.Scalar("SELECT flDocumentTemplate FROM tPostbuch"));
        // The Postbuch row's expected values: inbound true, client type 1, client 17, clerk 8,
        // office 3, year 2024, the subject as memo and clerk 8 as recording clerk.
        Assert.Equal("True|1|17|8|3|2024|Angebot|8", w.Row(@"SELECT dlInbound, dlClientType, flClient, flResponsibleClerk, flResponsibleOffice,
            dlAssessmentYear, dcMemo, flRecordingClerk FROM tPostbuch"));
    }

    [Fact]
    public void ReassigningAFiledMailUpdatesItsRowAndMovesItsFile()
    {
        EMailKeyBean key = w.FileMail(w.Mail("client@example.de", "Angebot", "Text"), "E9", documentId: 600);
        // The same entry id E9 is filed twice, for 2024 and for 2023. The two keys differ only in
        // year and link.
        EMailKeyBean again = w.FileMail(w.Mail("client@example.de", "Angebot", "Text 2023"), "E9", documentId: 601, year: 2023);
        string[] shown = null;

        // When updating, the dialog runs once per key, in list order, with clerk 8 passed in.
        WithWindows(() => new ApplicationClass().UpdateMails(new List<EMailKeyBean> { key, again }, 8), d =>
        {
            // In update mode the accept button reads OK, accept-and-keep is hidden, and office and
            // keywords come from the stored row.
            shown = new[] { Get<Button>(d, "buttonAccept").Text, Get<Button>(d, "buttonAcceptAndKeep").Visible.ToString(),
                Get<ObjectSelection>(d, "kanzleiAuswahl").ChosenID, Get<TextBox>(d, "schlagwortBox").Text };
            // Office number 400 selects office id 4. The file is therefore renamed from
            // 3_17_2024_E9 to 4_17_2024_E9.
            Get<ObjectSelection>(d, "kanzleiAuswahl").Text = "400";
            Click(d, "buttonAccept");
            // the same mail, filed for 2023, goes to the clerk MM
            Get<ComboBox>(d, "personTypAuswahl").SelectedItem = "Mitarbeiter";
            // Clerk 8 becomes the person, so the 2023 file moves into person folder 8 as
            // 3_8_2023_E9.
            Get<ObjectSelection>(d, "personAuswahl").Text = "MM";
            Click(d, "buttonAccept");
            if (!d.IsDisposed) d.Close();
        });

        Assert.Equal(new[] { "OK", "False", "3", "Angebot" }, shown);
        Assert.Equal(4, Convert.ToInt32(w.Scalar("SELECT flResponsibleOffice FROM tEMail WHERE idEMail = @id", ("@id", key.EMailID))));
        Assert.False(File.Exists(Path.Combine(w.DataDir, "17", "2024", "3_17_2024_E9")));
        Assert.EndsWith("Text", w.Filed("17/2024/4_17_2024_E9"));
        Assert.Equal("8|Mitarbeiter", w.Row("SELECT flAssociatedPerson, dcAssociatedPersonType FROM tEMail WHERE idEMail = @id", ("@id", again.EMailID)));
        Assert.EndsWith("Text 2023", w.Filed("8/2023/3_8_2023_E9"));
    }

    [Fact]
    public void TheLoadersRuleCommandShowsThePartsMessage()
    {
        // The rule command opens no dialog, only one message box.
        Assert.Equal(new[] { "Create Rule" }, WithWindows(() =>
            new EMailApplicationClass().ExecuteCommand(Constants.CommandCreateRule, new ArrayList())));
    }

    /// <summary>
    /// Searches depth first: a direct child of the type wins, and otherwise each child's subtree is
    /// searched in order. It returns null when nothing matches.
    /// </summary>
    static T Find<T>(Control parent) where T : Control =>
        parent.Controls.OfType<T>().FirstOrDefault() ?? parent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
}
