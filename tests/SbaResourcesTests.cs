/*
 * Runs the SBA resource and export helpers against a folder archive under the test output
 * directory, where each archive id is a subfolder holding one document. Each test creates its
 * documents with Doc, which files them under fresh GUID ids and records them, so Dispose can
 * delete exactly those folders plus the test's own output directory. The constructor rewrites
 * users.txt before every test, so the login rules always see the same user rows. LoggedIn logs a
 * user in on the UDInstance that UAInstanceServer hands out, and the export tests build
 * SBAExportComToolsResources on that logged-in instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SBA.Record.Interface;
using SBA.Tools.Export.Resources;
using SBA.Tools.ExportHelper;
using SBA.Tools.ExportHelper.Enumerations;
using Uniarchiv;
using Xunit;

// 006 on the SBA archive stand-in (appSettings SbaArchivPath): each test files its documents under new archive ids.
public class SbaResourcesTests : IDisposable
{
    /// <summary>
    /// Static, so every test shares one archive root; only the per-test GUID subfolders keep tests
    /// apart.
    /// </summary>
    static readonly string Archive = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SbaArchiv");
    /// <summary>
    /// A fresh output folder per test instance, so Directory.GetFiles assertions only see files
    /// this test exported.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sbar" + Guid.NewGuid().ToString("N"))).FullName;
    /// <summary>
    /// Every archive id Doc created, so that Dispose deletes only those folders.
    /// </summary>
    readonly List<string> ids = new List<string>();

    public SbaResourcesTests()
    {
        Directory.CreateDirectory(Archive);
        // The login test depends on these rows: meier and selbst log in under their own names,
        // while huber exists only as the client-suffixed names huber_M9 and huber_M5, and selbst
        // and huber_M5 are refused for client 5.
        File.WriteAllLines(Path.Combine(Archive, "users.txt"), new[] { "meier;0", "selbst;7", "huber_M9;9", "huber_M5;6" });
    }

    public void Dispose()
    {
        // Recursive delete, since exports leave documents, index files and zips in the output
        // folder.
        Directory.Delete(dir, true);
        foreach (var id in ids)
            Directory.Delete(Path.Combine(Archive, id), true);
    }

    /// <summary>
    /// The content is the text plus the id, so every document is distinct and a test can tell which
    /// id an exported file came from; the id is returned, not the path.
    /// </summary>
    string Doc(string fileName, string text = "%PDF-1.4 Beleg")
    {
        var id = Guid.NewGuid().ToString();
        ids.Add(id);
        File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(Archive, id)).FullName, fileName), text + id);
        return id;
    }

    /// <summary>
    /// OfficeNo is always 0, and the client defaults to 5.
    /// </summary>
    static RecordInfo Info(string user, int client = 5, bool userIsMandant = false) =>
        new RecordInfo { AkteUser = user, ClientNo = client, OfficeNo = 0, UserIsMandant = userIsMandant };

    // behind the licence check: the user logs in to the server's instance
    static UDInstance LoggedIn(RecordInfo info)
    {
        var ud = UAInstanceServer.GetInstance().GetUDInstance();
        // The two out texts become the failure message, so a failed login shows its reason.
        Assert.True(Utils.LoginUD(ud, info, out string customError, out string loginMessage), customError + loginMessage);
        ud.SetMandant(info.ClientNo, info.OfficeNo, 0, -1);
        return ud;
    }

    [Fact]
    public void LoginStopsAtTheLicenceAndLogoutThenDoesNothing()
    {
        var server = UAInstanceServer.GetInstance();
        var before = server.GetUDInstance();
        var resources = new ResourcesInstance(Info("meier"));

        // Without a usable licence, Login returns NoSBA and the message states the installation
        // check failed.
        Assert.Equal(ResourcesInstance.ResourcesLoginResult.NoSBA, resources.Login(out string message));
        Assert.Equal("'Scannen - Buchen - Archivieren' ist nicht mit der korrekten Version installiert.", message);
        resources.Logout();
        // Logout after a failed login leaves the server's UDInstance unchanged.
        Assert.Same(before, server.GetUDInstance());
    }

    [Fact]
    public void LoginChoosesTheSbaUserAndRefusesSelfBookersOfOtherClients()
    {
        var ud = UAInstanceServer.GetInstance().GetUDInstance();

        var mandant = Info("huber", 9, true);
        // With the mandant flag and client 9, LoginUD rewrites info.User to the name plus "_M9",
        // which matches a users.txt row.
        Assert.True(Utils.LoginUD(ud, mandant, out _, out _));
        Assert.Equal("huber_M9", mandant.User);

        var asp = Info("huber", 5, true);
        // The same rule for client 5 gives huber_M5, whose row carries 6 rather than 5, so the
        // login is refused.
        Assert.False(Utils.LoginUD(ud, asp, out string aspError, out _));
        Assert.Equal("Der Benutzer huber_M5 kann nicht als Selbstbucher für Mandant 5 angemeldet werden.", aspError);

        // A self-booker for client 7 logging in for client 5 without the mandant flag is refused,
        // naming both clients.
        Assert.False(Utils.LoginUD(ud, Info("selbst", 5), out string error, out _));
        Assert.Equal("Der Benutzer selbst ist Selbstbucher für Mandant 7 und kann deshalb nicht für Mandant 5 angemeldet werden.", error);

        var selfBooker = Info("selbst", 7, true);
        Assert.True(Utils.LoginUD(ud, selfBooker, out _, out _));
        // A self-booker logging in for its own client keeps its plain name.
        Assert.Equal("selbst", selfBooker.User);

        Assert.False(Utils.LoginUD(ud, Info("niemand"), out string none, out string loginMessage));
        Assert.Equal("", none);
        // An unknown user leaves customError empty and puts the reason into loginMessage.
        Assert.Equal("Der Benutzer niemand ist im SBA nicht angelegt.", loginMessage);
    }

    [Fact]
    public void CreateExchangeFilesWritesOneFilePerDocument()
    {
        LoggedIn(Info("meier"));
        var a = Doc("a.pdf");
        var b = Doc("b.tif");

        // Returns the number of exchange files written, one XML per id, named after the id.
        var count = new ResourcesInstance(Info("meier")).CreateExchangeFiles(new[] { a, b }, dir, out string message);

        Assert.Equal(2, count);
        Assert.Equal("", message);
        // The exchange file contains the document's full path inside the archive.
        Assert.Contains(Path.Combine(Archive, b, "b.tif"), File.ReadAllText(Path.Combine(dir, b + ".xml")));
    }

    [Fact]
    public void ArchivExportWritesDocumentsIndexAndZip()
    {
        var export = new SBAExportComToolsResources(LoggedIn(Info("meier")));
        var a = Doc("a.pdf");
        var b = Doc("b.tif");
        var settings = new SBARechnungExportSettings { DocOutput = true, IndexExport = true, OutputFileName = "Export" };

        // The "UA:" prefix is stripped, and the repeated b is exported only once.
        var result = export.SbaArchivExport(dir, new List<string> { "UA:" + a, b, b }, settings, out List<string> files);

        Assert.Equal(EnExportResult.Erfolgreich, result.Exportresult);
        // Exported documents are named id plus original extension, followed by the index file
        // named OutputFileName plus ".xml".
        Assert.Equal(new[] { a + ".pdf", b + ".tif", "Export.xml" }, files.Select(Path.GetFileName));
        Assert.Contains(a, File.ReadAllText(Path.Combine(dir, "Export.xml")));

        settings.ExportAsZipFile = true;
        // With ExportAsZipFile, one unknown id makes the result partial rather than failed.
        result = export.SbaArchivExport(dir, new List<string> { a, "fehlt" }, settings, out files);
        Assert.Equal(EnExportResult.TeilweiseErfolgreich, result.Exportresult);
        Assert.Contains("fehlt", result.Message);
        // Only the zip is reported, not the documents inside it.
        Assert.Equal(new[] { Path.Combine(dir, "Export.zip") }, files);
    }

    [Fact]
    public void ArchivExportGivesFehlerForNoIdsAMissingFolderOrNoLogin()
    {
        var export = new SBAExportComToolsResources(LoggedIn(Info("meier")));
        var settings = new SBARechnungExportSettings { DocOutput = true };

        var result = export.SbaArchivExport(dir, new List<string>(), settings, out _);
        Assert.Equal(EnExportResult.Fehler, result.Exportresult);
        Assert.Equal("Keine zu exportierenden Archiv-ID's angegeben.", result.Message);

        // A target folder that does not exist fails the whole export and reports no files.
        result = export.SbaArchivExport(Path.Combine(dir, "nicht da"), new List<string> { Doc("a.pdf") }, settings, out List<string> files);
        Assert.Equal(EnExportResult.Fehler, result.Exportresult);
        Assert.StartsWith("Fehler während des Exportvorgangs: ", result.Message);
        Assert.Empty(files);

        // A UDInstance that never logged in fails while the archive is being initialised.
        result = new SBAExportComToolsResources(new UDInstance()).SbaArchivExport(dir, new List<string> { "1" }, settings, out _);
        Assert.StartsWith("Fehler bei der Initialisierung des Archivs: ", result.Message);
    }

    [Fact]
    public void BelegDokumenteAlsPdfWritesOnePdfPerRecord()
    {
        var a = Doc("Rechnung.pdf");
        var b = Doc("Rechnung.pdf");
        var log = Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SbaProtokoll")).FullName;
        // The protocol folder's file count before the export, checked at the end.
        var logs = Directory.GetFiles(log).Length;
        using (var export = new SBAExportComToolsResources(LoggedIn(Info("meier"))))
        {
            var result = export.SbaBelegDokumenteAlsPdf(dir, new List<ArchivDokProperties>
            {
                new ArchivDokProperties { ArchivGUID = "UA:" + a, BusLfdNr = 1, BusZustand = 2, KalMonat = 3 },
                new ArchivDokProperties { ArchivGUID = b, BusLfdNr = 2, BusMonat = 4 }
            });

            Assert.Equal(EnExportResult.Erfolgreich, result.Exportresult);
            Assert.Equal("PDF-Dokumente erfolgreich erstellt.", result.Message);
        }
        // Each PDF is named after its archive id, so two documents both called Rechnung.pdf do not
        // collide.
        Assert.Equal(new[] { a + ".pdf", b + ".pdf" }.OrderBy(n => n), Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
        // The PDF holds the archive document's content unchanged.
        Assert.Equal("%PDF-1.4 Beleg" + a, File.ReadAllText(Path.Combine(dir, a + ".pdf")));
        // A fully successful run adds no protocol file.
        Assert.Equal(logs, Directory.GetFiles(log).Length);
    }

    [Fact]
    public void BelegDokumenteAlsPdfReportsMissingAndNonPdfDocuments()
    {
        var a = Doc("Rechnung.pdf");
        var tif = Doc("Scan.tif");
        using (var export = new SBAExportComToolsResources(LoggedIn(Info("meier"))))
        {
            var result = export.SbaBelegDokumenteAlsPdf(dir, new List<ArchivDokProperties>
            {
                new ArchivDokProperties { ArchivGUID = a },
                new ArchivDokProperties { ArchivGUID = "UA:fehlt" },
                new ArchivDokProperties { ArchivGUID = tif }
            });

            Assert.Equal(EnExportResult.TeilweiseErfolgreich, result.Exportresult);
            // Message lines are joined with '\n': a summary first, then one line per failed id, in
            // input order.
            Assert.Equal(new[]
            {
                "Es konnten nicht alle PDF-Dokumente erstellt werden.",
                "Archiv-ID UA:fehlt: Fehler bei der Erstellung des PDF-Dokumentes: Dokument fehlt nicht im Archiv gefunden.",
                "Archiv-ID " + tif + ": Fehler bei der Erstellung des PDF-Dokumentes: Dokument " + tif + " liegt nicht als PDF vor."
            }, result.Message.Split('\n'));

            // An empty target path is rejected before any document is read.
            Assert.Equal("Pfadangabe fehlt", export.SbaBelegDokumenteAlsPdf("", new List<ArchivDokProperties>()).Message);
        }
        // Only the readable PDF is written; the missing id and the TIFF produce no file.
        Assert.Equal(new[] { a + ".pdf" }, Directory.GetFiles(dir).Select(Path.GetFileName));
    }
}
