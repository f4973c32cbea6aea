/*
 * Integration tests for how mails are filed. xUnit builds a new instance for each test, so the
 * constructor gives every test its own EMailWorld, with freshly seeded rows, its own working
 * directory and its own ini, and Dispose removes it again. Most tests first file a mail through
 * the world's FileMail. They then call the code under test: opening a document's mail in a window,
 * the encrypted save under the key's path, reading and deleting filed mails, writing an edited
 * copy back on Quit, and the defaults the store sets on fetched mails. Results are checked with
 * direct SQL and by decrypting filed files through Filed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRAVABEX.Applications.KOrg.EMail;
using DRAVABEX.Common.KOrg.TransferableObjectSystem;
using DRAVABEX.TsenitNET;
using Xunit;
using FileAccess = DRAVABEX.Applications.KOrg.EMail.FileAccess;

// 001: the filed mail of a document, the mail files (layout, encryption, write back, delete) and
// the import defaults that the Outlook store's handlers set.
public class EMailFilingTests : IClassFixture<SqlServerFixture>, IDisposable
{
    readonly EMailWorld w;

    public EMailFilingTests(SqlServerFixture sql)
    {
        w = new EMailWorld(sql.ConnectionString);
    }

    public void Dispose() => w.Dispose();

    [Fact]
    public void OpeningTheDocumentShowsItsFiledMailInOutlooksWindow()
    {
        w.FileMail(w.Mail("client@example.de", "Angebot", "Sehr geehrte Damen und Herren"), "E1", documentId: 500);

        var proxy = new EMailProxy { ConnectionString = w.ConnectionString };
        proxy.InitApp(new InitTsenitMessage { DocumentId = 500 });

        // The window is found by its title, which is the subject followed by " - Nachricht".
        // Single fails on zero or several matches, so any window left open from an earlier step
        // would break this line.
        Form window = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Angebot - Nachricht");
        Assert.Contains("Von: client@example.de", window.Controls[0].Text);
        Assert.Contains("Sehr geehrte Damen und Herren", window.Controls[0].Text);
        window.Close();

        // the business object's connection is free again for showing it once more
        ((EMailBO)proxy.BusinessObject).ShowMail(500);
        // Single only holds here because the first window was closed above. This proves that the
        // second ShowMail call on the same business object opens a window of its own.
        Application.OpenForms.Cast<Form>().Single(f => f.Text == "Angebot - Nachricht").Close();
    }

    [Fact]
    public void OpeningADocumentWithoutMailOrWithoutItsFileShowsThePartsMessage()
    {
        EMailKeyBean key = w.FileMail(w.Mail("client@example.de", "Angebot", "Text"), "E2", documentId: 501);
        string path = "";
        // MakeFilename fills path from the key's office, person and year. After the delete, the
        // row and the document link still exist but the file does not, which leads to the second
        // expected message.
        key.MakeFilename(ref path);
        File.Delete(path);

        var texts = EMailWorld.WithWindows(() =>
        {
            // Document 999 has no linked mail. Its message comes first because WithWindows returns
            // texts in the order their boxes appear.
            new EMailProxy { ConnectionString = w.ConnectionString }.InitApp(new InitTsenitMessage { DocumentId = 999 });
            new EMailProxy { ConnectionString = w.ConnectionString }.InitApp(new InitTsenitMessage { DocumentId = 501 });
        });

        Assert.Equal(new[] {
            "Die E-Mail kann nicht angezeigt werden. Möglicherweise wurde sie in der Zwischenzeit gelöscht.",
            "Die E-Mail kann nicht angezeigt werden:\n\nLesen aus dem Datenverzeichnis fehlgeschlagen." }, texts);
    }

    [Fact]
    public void MailFilesLieUnderPersonAndYearAndAreEncrypted()
    {
        string mail = w.Mail("client@example.de", "Angebot", "Inhalt");
        string text = File.ReadAllText(mail), path = "", error = "";

        // Key (id 0, entry "AB", office 3, person 17, year 2024) yields
        // DataDir/17/2024/3_17_2024_AB. The folders are person and then year, and the file name is
        // office_person_year_entry, as the next lines check.
        Assert.True(new EMailKeyBean(0, "AB", 3, 17, 2024).MakeFilename(ref path));
        // With true, the source file is moved rather than copied: it is gone afterwards and the
        // stored copy is encrypted. Filed decrypting it back to the same text proves the round
        // trip.
        Assert.True(FileAccess.SaveFile(mail, path, true, ref error));

        Assert.False(File.Exists(mail));
        string filed = Path.Combine(w.DataDir, "17", "2024", "3_17_2024_AB");
        Assert.True(File.Exists(filed));
        Assert.DoesNotContain("Inhalt", File.ReadAllText(filed));
        Assert.Equal(text, w.Filed("17/2024/3_17_2024_AB"));
    }

    [Fact]
    public void MissingFileOrDataDirectoryGiveThePartsErrors()
    {
        string error = "";
        Assert.False(FileAccess.ReadFile(Path.Combine(w.DataDir, "fehlt"), Path.Combine(w.DataDir, "kopie"), ref error));
        Assert.Equal("Lesen aus dem Datenverzeichnis fehlgeschlagen.", error);

        // The world's ini names DataDir under key 35. This ini has only key 34, so no data path is
        // found and GetOutlookItem fails before any file is read.
        w.WriteIni("[Pfade]\n34=/anderes/\n");
        Outlook.MailItem item = null;
        Assert.False(new EMailKeyBean(1, "AB", 3, 17, 2024).GetOutlookItem(ref item, ref error));
        Assert.Equal("Der Ablagepfad der E-Mail konnte nicht ermittelt werden.", error);
    }

    [Fact]
    public void DeletingMailsRemovesTheirRowsLinksAndFiles()
    {
        EMailKeyBean key = w.FileMail(w.Mail("client@example.de", "Angebot", "Text"), "E3", documentId: 502);
        EMailKeyBean other = w.FileMail(w.Mail("client@example.de", "Rechnung", "Text"), "E4", documentId: 503);
        string error = "";

        using (var connection = DatabaseStore.Instance.GetConnection())
            Assert.True(EMailKeyBean.DeleteMails(new List<EMailKeyBean> { key }, connection, ref error));

        Assert.Equal(1, Convert.ToInt32(w.Scalar("SELECT COUNT(*) FROM tEMail")));
        Assert.Equal(503, Convert.ToInt32(w.Scalar("SELECT flDocument FROM tEMailDocument")));
        Assert.False(File.Exists(Path.Combine(w.DataDir, "17", "2024", "3_17_2024_E3")));
        Assert.True(File.Exists(Path.Combine(w.DataDir, "17", "2024", "3_17_2024_E4")));

        var closed = new System.Data.SqlClient.SqlConnection(w.ConnectionString);
        // This connection is never opened. DeleteMails is expected to fail with the connection
        // message instead of opening it itself.
        Assert.False(EMailKeyBean.DeleteMails(new List<EMailKeyBean> { other }, closed, ref error));
        Assert.Equal("Die Verbindung zur Datenbank ist fehlgeschlagen", error);
    }

    [Fact]
    public void QuitWritesAnEditedMailBack_AShowOnlyCopyIsRemoved()
    {
        EMailKeyBean key = w.FileMail(w.Mail("client@example.de", "Angebot", "alt"), "E5", documentId: 504);
        Outlook.MailItem item = null;
        string error = "";
        // GetOutlookItem decrypts the filed mail into a temp file whose path FilePath exposes. The
        // edit on the next line goes into that copy only.
        Assert.True(key.GetOutlookItem(ref item, ref error));
        string temp = ((Outlook.MailItemClass)item).FilePath;
        File.WriteAllText(temp, "From: client@example.de\nSubject: Angebot\n\nneu");

        // Quit is expected to encrypt the edited copy back over the filed mail and delete the
        // copy.
        key.Quit();

        Assert.False(File.Exists(temp));
        Assert.Equal("From: client@example.de\nSubject: Angebot\n\nneu", w.Filed("17/2024/3_17_2024_E5"));

        // ShowMailFile hands a decrypted copy to the program associated with mail files; Mono starts no
        // program for a file that is not executable, so the part reports it and removes the copy.
        int copies = Directory.GetFiles(Path.GetTempPath(), "*.msg").Length;
        // Id 0 with the same entry, office, person and year points at the same filed file as key.
        // The .msg count taken before the call must be unchanged afterwards, so a failed open
        // leaves no decrypted copy behind.
        Assert.False(new EMailKeyBean(0, "E5", 3, 17, 2024).ShowMailFile(ref error));
        Assert.StartsWith("Die E-Mail konnte nicht geöffnet werden: ", error);
        Assert.Equal(copies, Directory.GetFiles(Path.GetTempPath(), "*.msg").Length);
    }

    [Fact]
    public void FetchedMailsGetKeywordsYearAndAttachmentFlag()
    {
        new ApplicationClass();
        var mails = new ArrayList {
            w.Mail("a@x.de", "Beide Daten", "", "2022-12-31 23:00:00", "2023-01-01 08:00:00", "a.pdf", "b.pdf"),
            w.Mail("b@x.de", "Nur gesendet", "", "2021-05-05 10:00:00", null),
            w.Mail("c@x.de", "Ohne Datum", "", null, null),
        };
        // The store accepts both mail file paths and item objects in one list. This item keeps
        // Mail's default dates, which lie in 2024.
        mails.Add(new Outlook.MailItemClass(w.Mail("d@x.de", "Element", "", attachments: "c.pdf")));

        var result = OutlookStore.GetInstance().QueryTransferableObjects("DRAVABEX_EMail", mails).Cast<TransferableObject>().ToList();

        Assert.Equal(new[] { "Beide Daten", "Nur gesendet", "Ohne Datum", "Element" }, result.Select(t => t["Keywords"]));
        // Year comes from the received date when there is one: the first mail was sent in 2022 but
        // received in 2023, giving 2023. Failing that it comes from the sent date (2021), and with
        // no date at all it is the current year. Attachments is 1 as soon as there is at least one
        // attachment, so the first mail's two attachments still give 1.
        Assert.Equal(new object[] { 2023, 2021, DateTime.Now.Year, 2024 }, result.Select(t => t["Year"]));
        Assert.Equal(new object[] { 1, 0, 0, 1 }, result.Select(t => t["Attachments"]));
    }
}
