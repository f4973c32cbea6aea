/*
 * Checks SbaExport, which reads an XML export with root DsXMLExport into client, period, editor
 * and a list of Heftungen, each with booking data, splits, page sections and referenced files, and
 * then moves or deletes those files. WriteExport builds one export and its files in a temporary
 * folder per test. With both constructor flags set, index entries replace a Heftung's id and
 * supply its barcode; with both cleared, the export's own ids stay.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Dorrinex.Business.Global.DocuWare.SbaImport;
using Xunit;

public class SbaExportTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test gets a fresh folder that Dispose removes
    /// with everything in it.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sba" + Guid.NewGuid().ToString("N"))).FullName;

    public void Dispose() => Directory.Delete(dir, true);

    string F(string name) => Path.Combine(dir, name);

    /// <summary>
    /// ART sets the kind of file; the export uses 0 for page images, 1 for full text, 3 for
    /// thumbnails and 4 for annotations, matching the lists the tests expect.
    /// </summary>
    static string File(string heft, string name, int art, int page) =>
        $"<FILES><HEFT_ID>{heft}</HEFT_ID><SYS_ID>{name}</SYS_ID><DATEINAME>{name}</DATEINAME><ERSTELLT>2024-01-05</ERSTELLT><SEITENNR>{page}</SEITENNR><ART>{art}</ART></FILES>";

    /// <summary>
    /// INDEX entries attach name/value pairs to a Heftung by HEFT_ID.
    /// </summary>
    static string Index(string heft, string name, string value) =>
        $"<INDEX><HEFT_ID>{heft}</HEFT_ID><NAME>{name}</NAME><WERT>{value}</WERT></INDEX>";

    // An export of client 1001 with two Heftungen: H1 (split booking, every kind of file, ArchivID and barcode) and H2 (one page).
    string WriteExport()
    {
        foreach (var name in new[] { "h1p1.tif", "h1p1.jpg", "h1p1.ann", "h2p1.tif" })
            System.IO.File.WriteAllText(F(name), name);
        // Full text is written in Windows-1252; the blank line and everything from the marker line
        // on must not reach GetVolltext's result.
        System.IO.File.WriteAllText(F("h1p1.txt"), "Rechnung 4711\r\n\r\nBetrag 119,00\r\n:::::~~~~~S2D~~~~~:::::\r\nnicht mehr\r\n", Encoding.GetEncoding(1252));
        // Every section refers to its Heftung by HEFT_ID; H1's Main has no GKONTO but two splits
        // and a KONTO listed under PERSONENKONTEN, while H2's accounts are listed under KONTEN.
        string xml = "<DsXMLExport>" +
            "<MANDANTEN><MANDANTENNR>1001</MANDANTENNR><BESCHR>Muster GmbH</BESCHR></MANDANTEN>" +
            "<BEARBEITER><NAME>Meier</NAME><EXPORTIERT_AM>2024-02-01T10:00:00</EXPORTIERT_AM><BUCHUNGSZEITRAUM>12024</BUCHUNGSZEITRAUM></BEARBEITER>" +
            "<DOCUMENTS><HEFT_ID>H1</HEFT_ID></DOCUMENTS><DOCUMENTS><HEFT_ID>H2</HEFT_ID></DOCUMENTS>" +
            "<Main><HEFT_ID>H1</HEFT_ID><DATUM>2024-01-15</DATUM><BRUTTO>119.00</BRUTTO><BELEGFELD_1>RE-4711</BELEGFELD_1><TEXT>Büromaterial</TEXT>" +
            "<KONTO>70001</KONTO><BELEGART>2</BELEGART><WKZ>EUR</WKZ></Main>" +
            "<Main><HEFT_ID>H2</HEFT_ID><DATUM>2024-01-20</DATUM><BRUTTO>50.5</BRUTTO><KONTO>4930</KONTO><GKONTO>1200</GKONTO></Main>" +
            "<Split><HEFT_ID>H1</HEFT_ID><ID>1</ID><SPLITNR>1</SPLITNR><GKONTO>4930</GKONTO><BRUTTO>100.00</BRUTTO></Split>" +
            "<Split><HEFT_ID>H1</HEFT_ID><ID>2</ID><SPLITNR>2</SPLITNR><GKONTO>4940</GKONTO><BRUTTO>19.00</BRUTTO></Split>" +
            "<PERSONENKONTEN><NR>70001</NR><BEZEICHNUNG>Papier AG</BEZEICHNUNG></PERSONENKONTEN>" +
            "<KONTEN><NR>4930</NR><BESCHREIBUNG>Bürobedarf</BESCHREIBUNG></KONTEN><KONTEN><NR>1200</NR><BESCHREIBUNG>Bank</BESCHREIBUNG></KONTEN>" +
            File("H1", F("h1p1.tif"), 0, 1) + File("H1", F("h1p1.txt"), 1, 1) + File("H1", F("h1p1.jpg"), 3, 1) + File("H1", F("h1p1.ann"), 4, 1) +
            File("H2", F("h2p1.tif"), 0, 1) +
            Index("H1", "ArchivID", "UA:42") + Index("H1", "SYS_BC", "BC-0001") +
            "</DsXMLExport>";
        System.IO.File.WriteAllText(F("export.xml"), xml, Encoding.UTF8);
        return F("export.xml");
    }

    [Fact]
    public void ReadsClientPeriodHeftungenAndFiles()
    {
        var export = new SbaExport(WriteExport(), true, true);

        Assert.Equal("1001", export.MandantenNr);
        Assert.Equal("Muster GmbH", export.MandantenName);
        Assert.Equal("Meier", export.Bearbeiter);
        // BUCHUNGSZEITRAUM 12024 is expected to come out as the period 1 January 2024.
        Assert.Equal(new DateTime(2024, 1, 1), export.Periode);
        Assert.Equal(2, export.Heftungen.Count);

        var h1 = export.Heftungen[0];
        // ArchivID replaces the export's id H1, and SYS_BC supplies the barcode.
        Assert.Equal("UA:42", h1.HeftID);
        Assert.Equal("BC-0001", h1.Barcode);
        Assert.Equal(new DateTime(2024, 1, 15), h1.Belegdatum);
        Assert.Equal(119.0, h1.BruttoBetrag);
        Assert.Equal("RE-4711", h1.Belegnummer);
        // KONTO 70001 is found among PERSONENKONTEN, giving the account name.
        Assert.Equal("Papier AG", h1.KontoName);
        // A Heftung with splits gets Aufteilung as its counter-account number, while the split
        // rows keep their own counter-accounts in export order.
        Assert.Equal("Aufteilung", h1.GegenkontoNummer);
        Assert.Equal(new[] { "4930", "4940" }, h1.Splits.Select(s => s.GegenkontoNummer));
        Assert.Equal(19.0, h1.Splits[1].AufteilungBetrag);
        // Files of the same page form one section holding the thumbnail and full-text paths.
        Assert.Single(h1.Sektionen);
        Assert.Equal(F("h1p1.jpg"), h1.Sektionen[0].ThumbnailPfad);
        Assert.Equal(F("h1p1.txt"), h1.Sektionen[0].VolltextPfad);

        var h2 = export.Heftungen[1];
        Assert.Equal("H2", h2.HeftID);
        // H2's GKONTO 1200 is named from KONTEN.
        Assert.Equal("Bank", h2.GegenkontoName);
        Assert.Empty(h2.Splits);

        // File lists are grouped by kind across all Heftungen, in export order.
        Assert.Equal(new[] { F("h1p1.tif"), F("h2p1.tif") }, export.BelegDokumente);
        Assert.Equal(new[] { F("h1p1.txt") }, export.VolltextDateien);
        Assert.Equal(new[] { F("h1p1.jpg") }, export.ThumbNails);
        Assert.Equal(new[] { F("h1p1.ann") }, export.Annotations);
        Assert.True(export.HasVolltextDateien && export.HasThumbnails && export.HasAnnotations);
        // the export's own id and barcode: the last Heftung's id, and the barcode a Heftung carried
        Assert.Equal("H2", export.HeftId);
        Assert.Equal("BC-0001", export.Barcode);

        // Full text stops at the marker line and skips blank lines; each kept line ends in the
        // platform newline.
        Assert.Equal("Rechnung 4711" + Environment.NewLine + "Betrag 119,00" + Environment.NewLine, SbaHeftung.GetVolltext(F("h1p1.txt")));
    }

    [Fact]
    public void WithoutDatenuebernahmeKeepsTheHeftIdAndReadsNoIndex()
    {
        var export = new SbaExport(WriteExport(), false, false);

        Assert.Equal("H1", export.Heftungen[0].HeftID);
        // Without the flags the export's HEFT_ID stays and no barcode is read.
        Assert.Null(export.Heftungen[0].Barcode);
    }

    [Fact]
    public void MovesAndDeletesTheReferencedFiles()
    {
        var export = new SbaExport(WriteExport(), false, false);
        string target = Directory.CreateDirectory(F("ziel")).FullName;

        // Before the move the target folder holds none of the page images.
        Assert.False(export.ExistierenDateien(target, "g1"));
        export.MoveBelegDokumente(target);
        Assert.True(System.IO.File.Exists(Path.Combine(target, "h2p1.tif")));
        // Page images are moved, not copied, out of the export folder.
        Assert.False(System.IO.File.Exists(F("h2p1.tif")));
        Assert.True(export.ExistierenDateien(target, "g1"));

        export.DeleteVolltextDateien();
        export.DeleteThumbnails();
        export.DeleteAnnotations();
        // The delete methods remove the full text, thumbnail and annotation files from the export
        // folder.
        Assert.False(System.IO.File.Exists(F("h1p1.txt")) || System.IO.File.Exists(F("h1p1.jpg")) || System.IO.File.Exists(F("h1p1.ann")));
    }

    [Fact]
    public void RejectsOtherFormatsAndHeftungenWithoutId()
    {
        System.IO.File.WriteAllText(F("a.xml"), "<Other/>");
        System.IO.File.WriteAllText(F("b.xml"), "<DsXMLExport><DOCUMENTS><HEFT_ID></HEFT_ID></DOCUMENTS></DsXMLExport>");

        // A wrong root element fails with an XmlException whose inner message names the expected
        // root.
        Assert.Contains("DsXMLExport", Assert.Throws<System.Xml.XmlException>(() => new SbaExport(F("a.xml"), false, false)).InnerException.Message);
        // An empty HEFT_ID fails the same way, with its own inner message.
        Assert.Equal("Heftung ohne Heft-ID.", Assert.Throws<System.Xml.XmlException>(() => new SbaExport(F("b.xml"), false, false)).InnerException.Message);
    }
}
