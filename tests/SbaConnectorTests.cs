/*
 * Drives the record viewers of two connectors inside a Form: Show wires a viewer into the form,
 * starts it for a user and client and shows one document key, and Find walks the control tree to
 * inspect the browser control and status strip it created. The constructor lays out archive data,
 * configuration and user profile under the test base directory, copies the archive assembly into a
 * fresh working directory and writes the ini there, so each test begins with a valid login and
 * per-client fields off. Messages closes the modal message boxes a viewer raises and returns their
 * texts, which the failure tests compare.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using SBA.ArchiveConnector.Dw;
using SBA.Record.Interface;
using Xunit;
using IntegrationObject = DRAVABEX.Applications.Global.Integration.IntegrationProxy;

// 007 on the DocuWare stand-in (DocuWarePath), its configuration (ModuleConfigPath, ProfilePath) and the DRAVABEX ini,
// run in a working directory that holds Assemblies/DocuWare.Gapi.dll, as the archive framework's program folder does.
public class SbaConnectorTests : IDisposable
{
    /// <summary>
    /// Archive data and configuration are written under the base directory rather than the temp
    /// folder, which is why Dispose removes the Folders list from there.
    /// </summary>
    static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;
    static readonly string[] Folders = { "DocuWare", "DwConfig", "Profile" };
    readonly string oldDirectory = Directory.GetCurrentDirectory();
    readonly string work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dw" + Guid.NewGuid().ToString("N"))).FullName;
    /// <summary>
    /// Key of the second main-archive entry, the one the guid lookups expect to find.
    /// </summary>
    readonly string guid = Guid.NewGuid().ToString();
    readonly Form form = new Form();

    public SbaConnectorTests()
    {
        // Deleting this copy later makes the viewer report that the archive is not installed.
        File.Copy(Path.Combine(Base, "DocuWare.Gapi.dll"), Path.Combine(Directory.CreateDirectory(Path.Combine(work, "Assemblies")).FullName, "DocuWare.Gapi.dll"));
        Directory.SetCurrentDirectory(work);
        Write("DocuWare/users.txt", "dw;geheim");
        Write("DocuWare/Belege/a.pdf", "%PDF a");
        Write("DocuWare/Belege/b.txt", "Beleg b");
        // The main archive holds two entries: barcode BC-0001 with a random key, and BC-0002 whose
        // key is guid.
        Write("DocuWare/Belege.xml", Archive(Doc(11, "a.pdf", "BC-0001", Guid.NewGuid().ToString()), Doc(12, "b.txt", "BC-0002", guid)));
        // The client-specific archive has its own BC-0001 entry pointing at the same file.
        Write("DocuWare/Mandant5.xml", Archive(Doc(21, "a.pdf", "BC-0001", Guid.NewGuid().ToString())));
        Write("DwConfig/Docuware5GlobalConfig.xml", "<GlobalConfiguration><Archivname>Belege</Archivname><Suchmaske>Suche</Suchmaske></GlobalConfiguration>");
        // Maps client 5 to the client-specific archive; no mapping file exists for client 6.
        Write("DwConfig/DW2SBA/M5.xml", "<DW2SBAEinstellungen><Archivname>Mandant5</Archivname></DW2SBAEinstellungen>");
        User("geheim");
        Ini("0");
    }

    public void Dispose()
    {
        form.Dispose();
        Directory.SetCurrentDirectory(oldDirectory);
        Directory.Delete(work, true);
        // xUnit does not run tests of one class in parallel, so deleting these shared base folders
        // cannot remove files another test of this class still uses.
        foreach (var folder in Folders)
            Directory.Delete(Path.Combine(Base, folder), true);
    }

    static void Write(string name, string text) =>
        File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Base, name))).FullName, Path.GetFileName(name)), text);

    static string Archive(params string[] docs) =>
        "<Archiv><Feld Name=\"Heftung\" SbaName=\"Heftung / SBA-ID\" DBName=\"HEFTUNG\" /><Feld Name=\"Dokument\" DBName=\"WK_DWDOCID\" />" + string.Concat(docs) + "</Archiv>";

    static string Doc(int docId, string file, string barcode, string docGuid) =>
        $"<Dokument DWDOCID=\"{docId}\" Datei=\"Belege/{file}\" HEFTUNG=\"{barcode}\" WK_DWDOCID=\"{docGuid}\" />";

    static void User(string password) =>
        Write("Profile/Dorrinex.App.Global.Docuware.DocuwareControl/Docuware5UserConfig.xml", $"<UserConfiguration><Benutzer>dw</Benutzer><Passwort>{password}</Passwort></UserConfiguration>");

    /// <summary>
    /// The ini goes into the working directory; MitId 42 is the lParam the connect helper sends.
    /// </summary>
    void Ini(string dw2SbaFelder) => File.WriteAllText(Path.Combine(work, "Dravabex.ini"), $"[DMS]\nDW2SBAFelder={dw2SbaFelder}\n[Login]\nMitId=42\n");

    static string DocUri(string file) => new Uri(Path.Combine(Base, "DocuWare", "Belege", file)).ToString();

    // runs the action and closes each message box it shows; returns their texts
    static List<string> Messages(Action action)
    {
        var texts = new List<string>();
        // The WinForms timer ticks on the UI thread, which the modal box keeps pumping, so each
        // tick finds the open boxes, reads their text from the private msgbox_text field by
        // reflection and closes them, letting action return.
        using (var timer = new Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                {
                    texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            action();
        }
        return texts;
    }

    static T Find<T>(Control parent) where T : Control =>
        parent.Controls.OfType<T>().FirstOrDefault() ?? parent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);

    IRecordViewer Show(Connector connector, string document, int client = 1)
    {
        var viewer = connector.GetRecordViewer();
        viewer.Parent = form;
        viewer.Dock = DockStyle.Fill;
        viewer.Documents = new List<string> { document };
        // Start receives user and client before ShowDocs asks for the document list set above.
        viewer.Start(new RecordInfo { User = "meier", ClientNo = client });
        viewer.ShowDocs();
        return viewer;
    }

    [Fact]
    public void DocuWareViewerShowsTheDocumentFoundByGuidOrBarcode()
    {
        using (var viewer = Show(new ConnectorDw(), guid))
        {
            Assert.True(viewer.IsStarted && viewer.IsShowing);
            // The guid matches the second entry's key, so the browser shows b.txt, and its Text is
            // expected to carry the file content.
            Assert.Equal(DocUri("b.txt"), Find<WebView2>(form).Source.ToString());
            Assert.Contains("Beleg b", Find<WebView2>(form).Text);
            Assert.Equal("Fertig.", Find<StatusStrip>(form).Items[0].Text);
            viewer.Print();
            // Printing appends a line naming the printed URI to the same Text.
            Assert.EndsWith("Drucken: " + DocUri("b.txt"), Find<WebView2>(form).Text);
        }
        // Disposing the viewer removes its browser control from the form.
        Assert.Null(Find<WebView2>(form));

        using (Show(new ConnectorDw(), "BC-0001"))
            Assert.Equal(DocUri("a.pdf"), Find<WebView2>(form).Source.ToString());
    }

    [Fact]
    public void DocuWareViewerReportsAnUnknownKeyAndAClientWithoutArchive()
    {
        IRecordViewer viewer = null;
        // An unknown barcode yields exactly one message and leaves the browser without a source
        // and the viewer not showing.
        Assert.Equal(new[] { "Archiveintrag nicht gefunden." }, Messages(() => viewer = Show(new ConnectorDw(), "BC-9999")));
        Assert.Null(Find<WebView2>(form).Source);
        Assert.False(viewer.IsShowing);
        viewer.Dispose();

        Ini("1");
        // With per-client fields on, client 5 goes through its mapping file to the client-specific
        // archive, whose entry also points at a.pdf.
        using (Show(new ConnectorDw(), "BC-0001", 5))
            Assert.Equal(DocUri("a.pdf"), Find<WebView2>(form).Source.ToString());
        // Clearing the controls keeps Find from returning the previous viewer's browser.
        form.Controls.Clear();

        Assert.Equal(new[] { "Die Anzeige eines Beleges aus dem mandantenspezifischen Archiv ist nicht möglich, da die Einstellungen DocuWare zu SBA nicht gefunden wurden." },
            Messages(() => viewer = Show(new ConnectorDw(), "BC-0001", 6)));
        Assert.Null(Find<WebView2>(form).Source);
        viewer.Dispose();
        var archive = new DwArchive();
        // Login itself succeeds for client 6, but the search returns -1 for the barcode.
        Assert.True(archive.Login(new RecordInfo { User = "meier", ClientNo = 6 }, true));
        Assert.Equal(-1, archive.SucheDocId("BC-0001", true));
    }

    [Fact]
    public void DocuWareViewerDoesNotStartWithoutDocuWareOrLogin()
    {
        IRecordViewer viewer = null;
        User("falsch");
        // A wrong password in the user profile fails the login, and the message gives the cause.
        Assert.Equal(new[] { "Die Anmeldung am DocuWare-Archiv war nicht erfolgreich. \n\nUrsache:\nBenutzer oder Passwort falsch." },
            Messages(() => viewer = Show(new ConnectorDw(), guid)));
        Assert.False(viewer.IsStarted);

        File.Delete(Path.Combine(work, "Assemblies", "DocuWare.Gapi.dll"));
        // Removing the copied assembly, and then its folder, gives the same not-installed message
        // each time and leaves the viewer unstarted.
        Assert.Equal(new[] { "DocuWare ist nicht installiert." }, Messages(() => viewer = Show(new ConnectorDw(), guid)));
        Assert.False(viewer.IsStarted);
        Directory.Delete(Path.Combine(work, "Assemblies"));
        Assert.Equal(new[] { "DocuWare ist nicht installiert." }, Messages(() => viewer = Show(new ConnectorDw(), guid)));
        // None of these failed starts left a browser control in the form.
        Assert.Null(Find<WebView2>(form));
    }

    [Fact]
    public void InvoiceViewerHandsTheFileToTheViewerPage()
    {
        // The apostrophe in the file name exercises the escaping of the script argument.
        var file = Path.Combine(work, "Re'chnung.xml");
        File.WriteAllText(file, "<Invoice/>");
        using (var viewer = Show(new ConnectorXr(), file))
        {
            var webView = Find<WebView2>(form);
            Assert.Equal("https://static.dorrinex-online.de/doctools/viewer/v5.4/standalone.html", webView.Source.ToString());
            var b64 = Convert.ToBase64String(Encoding.UTF8.GetBytes("<Invoice/>"));
            // The file reaches the viewer page as a base64 data URI of its UTF-8 bytes, with the
            // file name quoted and its apostrophe escaped by a backslash.
            Assert.EndsWith($"Skript: loadDocument('data:application/octet-stream;base64,{b64}', 'Re\\'chnung.xml')", webView.Text);

            var control = Find<DwUserControl>(form);
            control.Navigate("ftp://host/beleg.pdf");
            Assert.Equal("https://static.dorrinex-online.de/doctools/viewer/v5.4/standalone.html", webView.Source.ToString());
            // Only http and https URLs are followed; any other scheme leaves the source unchanged
            // and puts the refused URL in the control's status strip.
            Assert.Equal("Navigieren nicht möglich, da nicht 'https://' oder 'http://' verwendet wird: ftp://host/beleg.pdf ", Find<StatusStrip>(control).Items[0].Text);
        }
    }

    [Fact]
    public void DwConfigurationLoadsTheGlobalAndTheUserConfiguration()
    {
        var configuration = new DwConfiguration();
        Assert.Equal("Belege", configuration.Global.Archivname);
        Assert.Equal("Suche", configuration.Global.Suchmaske);
        Assert.Equal("dw", configuration.User.Benutzer);

        File.Delete(Path.Combine(Base, "DwConfig", "Docuware5GlobalConfig.xml"));
        // Without the global file, Global is null instead of an error.
        Assert.Null(new DwConfiguration().Global);
    }

    [Fact]
    public void StaticHelpers()
    {
        Assert.False(Static.UseDW2SBAFelder());
        Ini("1");
        // The flag comes from the ini in the working directory, rewritten by Ini.
        Assert.True(Static.UseDW2SBAFelder());

        var received = new List<string>();
        Action<object, int, int, object> handler = (sender, msg, lParam, vParam) => received.Add(msg + " " + lParam + " " + vParam);
        IntegrationObject.MessageReceived += handler;
        try
        {
            Static.ConnectToDORRINEX();
        }
        finally
        {
            // MessageReceived is static, so the handler is detached even when the call fails,
            // keeping it from collecting messages in other tests.
            IntegrationObject.MessageReceived -= handler;
        }
        // Exactly one message is raised, with lParam 42 from the ini's MitId and vParam False.
        Assert.Equal(new[] { "70 42 False" }, received);

        // Only the exact spellings Ja and Nein convert; lowercase ja gives null, and an empty
        // string with the default false gives false.
        Assert.Equal(new bool?[] { true, false, null, false }, new[] { Static.ConvertFromJaNein("Ja"), Static.ConvertFromJaNein("Nein"), Static.ConvertFromJaNein("ja"), Static.ConvertFromJaNein("", false) });
        // null converts to an empty string.
        Assert.Equal(new[] { "Ja", "Nein", "" }, new[] { Static.ConvertToJaNein(true), Static.ConvertToJaNein(false), Static.ConvertToJaNein(null) });
    }
}
