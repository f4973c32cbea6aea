/*
 * Reads an XML export file into an object model of Heftungen and their files. SbaExport loads the
 * document and checks that its root is one of two accepted element names. It reads the client and
 * processor nodes, then builds one SbaHeftung per DOCUMENTS element. Each SbaHeftung searches the
 * whole document for the Main, account, Split, FILES and INDEX elements that carry its HEFT_ID. It
 * sorts its FILES entries by Art into path lists and pairs them by page number into
 * DokumentSektion objects. SbaExport concatenates those path lists across all Heftungen on first
 * access and moves, deletes or checks for the files at those paths.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Dorrinex.Business.Global.DocuWare.SbaImport
{
    static class ReadNode
    {
        /// <summary>
        /// The XmlNode indexer returns the first direct child element with this name. A missing
        /// element therefore yields an empty string rather than null, so callers can compare the
        /// result without null checks.
        /// </summary>
        internal static string ByName(XmlNode node, string Name)
        {
            XmlElement element = node[Name];
            return element == null ? string.Empty : element.InnerText;
        }

        /// <summary>
        /// DateTime.TryParse uses the current culture. Both a missing element and unparsable text
        /// leave the result at DateTime.MinValue, because TryParse also sets MinValue when it
        /// fails.
        /// </summary>
        internal static DateTime DateByName(XmlNode node, string Name)
        {
            XmlElement element = node[Name];
            DateTime result = DateTime.MinValue;
            if(element != null)
                DateTime.TryParse(element.InnerText, out result);
            return result;
        }
    }

    /// <summary>
    /// Describes one FILES entry; a Heftung turns each of its FILES elements into one of these.
    /// </summary>
    class SbaExportDatei
    {
        internal SbaExportDatei(XmlNode fileNode)
        {
            // Dateiname holds the SYS_ID text, while the file location comes from DATEINAME.
            // Path.GetFullPath resolves a relative DATEINAME against the process's current
            // directory. An empty DATEINAME makes GetFullPath throw, and SbaExport wraps that
            // exception in an XmlException.
            Dateiname = ReadNode.ByName(fileNode, "SYS_ID");
            DateiPfad = Path.GetFullPath(ReadNode.ByName(fileNode, "DATEINAME"));
            ErstellZeitpunkt = ReadNode.DateByName(fileNode, "ERSTELLT");
            uint uintResult;
            // SeitenNr and Art stay 0 when their elements are missing or not numeric. An entry
            // without ART is therefore sorted as a document file (Art 0).
            if(uint.TryParse(ReadNode.ByName(fileNode, "SEITENNR"), out uintResult))
                SeitenNr = uintResult;
            int intResult;
            if(int.TryParse(ReadNode.ByName(fileNode, "ART"), out intResult))
                Art = intResult;
        }


        internal string Dateiname { get; private set; }

        internal string DateiPfad { get; private set; }

        internal DateTime ErstellZeitpunkt { get; private set; }

        /// <summary>
        /// Page number used as the key that pairs document, full-text, thumbnail and annotation
        /// files into one DokumentSektion.
        /// </summary>
        internal uint SeitenNr { get; private set; }

        /// <summary>
        /// Selects the list a file joins in SbaHeftung: 0 document, 1 full text, 3 thumbnail, 4
        /// annotation. Any other value puts the file only into Dateien.
        /// </summary>
        internal int Art { get; private set; }
    }

    /// <summary>
    /// Groups the paths of the files that share one page number.
    /// </summary>
    class DokumentSektion
    {
        /// <summary>
        /// DokumentDatei is dereferenced and must not be null. The other three files may be null,
        /// in which case their path properties stay null.
        /// </summary>
        internal DokumentSektion(SbaExportDatei DokumentDatei, SbaExportDatei ThumbnailDatei, SbaExportDatei VolltextDatei, SbaExportDatei annotationDatei)
        {
            DokumentPfad = DokumentDatei.DateiPfad;
            SeitenNr = DokumentDatei.SeitenNr;
            if(ThumbnailDatei != null)
                ThumbnailPfad = ThumbnailDatei.DateiPfad;
            if(annotationDatei != null)
                AnnotationPfad = annotationDatei.DateiPfad;
            if(VolltextDatei != null)
                VolltextPfad = VolltextDatei.DateiPfad;
        }


        internal string DokumentPfad { get; private set; }

        internal string ThumbnailPfad { get; private set; }

        internal string VolltextPfad { get; private set; }

        internal string AnnotationPfad { get; private set; }

        internal uint SeitenNr { get; private set; }
    }

    /// <summary>
    /// One cost allocation read from a Split element.
    /// </summary>
    class SbaSplit
    {
        internal SbaSplit(XmlNode splitNode)
        {
            int intValue;
            // intValue is reused for both fields. A failed parse leaves the corresponding property
            // at 0.
            if(int.TryParse(ReadNode.ByName(splitNode, "ID"), out intValue))
                SplitID = intValue;
            if(int.TryParse(ReadNode.ByName(splitNode, "SPLITNR"), out intValue))
                SplitNr = intValue;
            GegenkontoNummer = ReadNode.ByName(splitNode, "GKONTO");
            double doubleValue;
            // Parsing uses the invariant culture with NumberStyles.Any, so the comma counts as a
            // thousands separator. For example, "1234.50" reads as 1234.5, while "1234,50" reads
            // as 123450. A missing or unparsable value leaves 0.
            if(double.TryParse(ReadNode.ByName(splitNode, "BRUTTO"), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out doubleValue))
                AufteilungBetrag = doubleValue;
            Kost1 = ReadNode.ByName(splitNode, "KOST_1");
            Kost2 = ReadNode.ByName(splitNode, "KOST_2");
            KostMenge = ReadNode.ByName(splitNode, "KOSTMENGE");
            Belegnummer2 = ReadNode.ByName(splitNode, "BELEGFELD_2");
        }


        internal int SplitID { get; private set; }

        internal int SplitNr { get; private set; }

        internal string GegenkontoNummer { get; private set; }

        internal double AufteilungBetrag { get; private set; }

        internal string Kost1 { get; private set; }

        internal string Kost2 { get; private set; }

        internal string KostMenge { get; private set; }

        internal string Belegnummer2 { get; private set; }
    }

    /// <summary>
    /// Holds the booking data, cost allocations, files and index values of one Heftung, all
    /// gathered by matching HEFT_ID across the whole export document.
    /// </summary>
    class SbaHeftung
    {
        #region Konstanten

        /// <summary>
        /// GetVolltext stops reading at the first line that equals this marker exactly; any text
        /// after it is ignored.
        /// </summary>
        private const string VolltextEndeKennzeichen = ":::::~~~~~S2D~~~~~:::::";

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Creates every list empty and every flag false. The XML constructor chains here and only
        /// adds to these lists, so the collections are never null.
        /// </summary>
        internal SbaHeftung()
        {
            Dateien = new List<SbaExportDatei>();
            Splits = new List<SbaSplit>();
            BelegDokumente = new List<string>();
            Thumbnails = new List<string>();
            VolltextDateien = new List<string>();
            Sektionen = new List<DokumentSektion>();
            HasBelegDateien = false;
            HasVolltextDateien = false;
            HasThumbnails = false;
            Annotations = new List<string>();
            HasAnnotations = false;
        }

        /// <summary>
        /// node is one DOCUMENTS element and supplies only the HEFT_ID. All other data comes from
        /// whole-document tag searches, so every Heftung scans the entire document again.
        /// </summary>
        internal SbaHeftung(XmlNode node, XmlDocument xmlDocument, bool sbaDatenübernahme, bool readBarcode) : this()
        {
            HeftID = ReadNode.ByName(node, "HEFT_ID");
            // Without an ID, none of the searches below could match. The resulting XmlException is
            // wrapped again by SbaExport.
            if(string.IsNullOrEmpty(HeftID))
                throw new XmlException("Heftung ohne Heft-ID.");


            #region Heftungsdaten laden

            // GetElementsByTagName finds Main elements at any depth, not only below node. Only the
            // first Main element whose HEFT_ID matches is used, because of the break at the end of
            // the loop. If none matches, the booking fields keep their defaults (null, 0 or
            // MinValue) and Splits stays empty, because splits are collected only inside this
            // loop.
            XmlNodeList mainNodes = xmlDocument.GetElementsByTagName("Main");
            foreach(XmlNode heftNode in mainNodes)
            {
                if(ReadNode.ByName(heftNode, "HEFT_ID") != HeftID)
                    continue;

                Belegdatum = ReadNode.DateByName(heftNode, "DATUM");
                double bruttoValue;
                // BRUTTO uses the same invariant parsing as SbaSplit, so a comma is read as a
                // thousands separator.
                if(double.TryParse(ReadNode.ByName(heftNode, "BRUTTO"), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out bruttoValue))
                    BruttoBetrag = bruttoValue;
                Belegnummer = ReadNode.ByName(heftNode, "BELEGFELD_1");
                Buchungstext = ReadNode.ByName(heftNode, "TEXT");
                Kost1 = ReadNode.ByName(heftNode, "KOST_1");
                Kost2 = ReadNode.ByName(heftNode, "KOST_2");
                KostMenge = ReadNode.ByName(heftNode, "KOSTMENGE");
                Belegnummer2 = ReadNode.ByName(heftNode, "BELEGFELD_2");
                UStID = ReadNode.ByName(heftNode, "UST_ID");
                int belegartValue;
                if(int.TryParse(ReadNode.ByName(heftNode, "BELEGART"), out belegartValue))
                    Belegart = belegartValue;
                KontoNummer = ReadNode.ByName(heftNode, "KONTO");
                // The found flags make the first matching account win. PERSONENKONTEN is scanned
                // before KONTEN, so a number present in both takes its BEZEICHNUNG from
                // PERSONENKONTEN. An empty KONTO or GKONTO also matches an account element whose
                // NR is missing or empty, since both read as an empty string.
                bool kontoNummerFound = false;
                GegenkontoNummer = ReadNode.ByName(heftNode, "GKONTO");
                bool gegenkontoNummerFound = false;

                // Kontobezeichnungen suchen falls vorhanden
                XmlNodeList personKontenNodeList = xmlDocument.GetElementsByTagName("PERSONENKONTEN");
                foreach(XmlNode kontenNode in personKontenNodeList)
                {
                    string nr = ReadNode.ByName(kontenNode, "NR");
                    if(!kontoNummerFound && nr == KontoNummer)
                    {
                        kontoNummerFound = true;
                        KontoName = ReadNode.ByName(kontenNode, "BEZEICHNUNG");
                    }
                    if(!gegenkontoNummerFound && nr == GegenkontoNummer)
                    {
                        gegenkontoNummerFound = true;
                        GegenkontoName = ReadNode.ByName(kontenNode, "BEZEICHNUNG");
                    }
                }
                XmlNodeList kontenNodeList = xmlDocument.GetElementsByTagName("KONTEN");
                foreach(XmlNode kontenNode in kontenNodeList)
                {
                    string nr = ReadNode.ByName(kontenNode, "NR");
                    if(!kontoNummerFound && nr == KontoNummer)
                    {
                        kontoNummerFound = true;
                        // KONTEN elements carry the name in BESCHREIBUNG, whereas PERSONENKONTEN
                        // elements use BEZEICHNUNG.
                        KontoName = ReadNode.ByName(kontenNode, "BESCHREIBUNG");
                    }
                    if(!gegenkontoNummerFound && nr == GegenkontoNummer)
                    {
                        gegenkontoNummerFound = true;
                        GegenkontoName = ReadNode.ByName(kontenNode, "BESCHREIBUNG");
                    }
                }
                Währungskennzeichen = ReadNode.ByName(heftNode, "WKZ");

                // Aufteilungen ermitteln
                foreach(XmlNode splitNode in xmlDocument.GetElementsByTagName("Split"))
                {
                    // Split elements are matched by HEFT_ID anywhere in the document, in document
                    // order.
                    if(ReadNode.ByName(splitNode, "HEFT_ID") != HeftID)
                        continue;
                    SbaSplit split = new SbaSplit(splitNode);
                    Splits.Add(split);
                }
                // The placeholder "Aufteilung" is set only when there are two or more splits, and
                // only for fields that are empty. For example, two splits with an empty GKONTO
                // give GegenkontoNummer "Aufteilung". GegenkontoName was already looked up from
                // the empty value and is not updated. With exactly one split, the fields stay
                // unchanged.
                if(Splits.Count > 1)
                {
                    if(string.IsNullOrEmpty(GegenkontoNummer))
                        GegenkontoNummer = "Aufteilung";
                    if(string.IsNullOrEmpty(Kost1))
                        Kost1 = "Aufteilung";
                    if(string.IsNullOrEmpty(Kost2))
                        Kost2 = "Aufteilung";
                    if(string.IsNullOrEmpty(KostMenge))
                        KostMenge = "Aufteilung";
                }
                break;
            }

            #endregion

            #region Dateien laden

            XmlNodeList fileNodes = xmlDocument.GetElementsByTagName("FILES");
            bool dateinGefunden = false;
            // These four maps are keyed by SeitenNr and exist only to pair files by page.
            // Dictionary.Add throws when two files of the same Art share a page number, including
            // two files whose SEITENNR is missing and therefore 0. That ArgumentException reaches
            // SbaExport and is wrapped in an XmlException.
            Dictionary<uint, SbaExportDatei> belegDateien = new Dictionary<uint, SbaExportDatei>();
            Dictionary<uint, SbaExportDatei> thumbnails = new Dictionary<uint, SbaExportDatei>();
            Dictionary<uint, SbaExportDatei> volltextDateien = new Dictionary<uint, SbaExportDatei>();
            Dictionary<uint, SbaExportDatei> annotations = new Dictionary<uint, SbaExportDatei>();
            foreach(XmlNode fileNode in fileNodes)
            {
                if(ReadNode.ByName(fileNode, "HEFT_ID") != HeftID)
                    continue;

                dateinGefunden = true;
                SbaExportDatei exportDatei = new SbaExportDatei(fileNode);
                // Every matching file is kept in Dateien, including those whose Art is not handled
                // by the switch.
                Dateien.Add(exportDatei);
                switch(exportDatei.Art)
                {
                    case 0:
                        belegDateien.Add(exportDatei.SeitenNr, exportDatei);
                        BelegDokumente.Add(exportDatei.DateiPfad);
                        HasBelegDateien = true;
                        break;

                    case 1:
                        volltextDateien.Add(exportDatei.SeitenNr, exportDatei);
                        VolltextDateien.Add(exportDatei.DateiPfad);
                        HasVolltextDateien = true;
                        break;

                    case 3:
                        thumbnails.Add(exportDatei.SeitenNr, exportDatei);
                        Thumbnails.Add(exportDatei.DateiPfad);
                        HasThumbnails = true;
                        break;
                    case 4:
                        annotations.Add(exportDatei.SeitenNr, exportDatei);
                        Annotations.Add(exportDatei.DateiPfad);
                        HasAnnotations = true;
                        break;

                }
            }

            // Sektionen
            if(dateinGefunden)
                foreach(KeyValuePair<uint, SbaExportDatei> entry in belegDateien)
                {
                    // Sections exist only for pages that have a document file. A full-text,
                    // thumbnail or annotation file without a document on the same page gets no
                    // section, but its path is still in the corresponding list.
                    SbaExportDatei thumbnail = thumbnails.ContainsKey(entry.Key) ? thumbnails[entry.Key] : null;
                    SbaExportDatei volltextDatei = volltextDateien.ContainsKey(entry.Key) ? volltextDateien[entry.Key] : null;
                    SbaExportDatei annotationDatei = annotations.ContainsKey(entry.Key) ? annotations[entry.Key] : null;
                    Sektionen.Add(new DokumentSektion(entry.Value, thumbnail, volltextDatei, annotationDatei));
                }

            #endregion

            #region IndexDaten aus XML-Datei holen

            // The non-short-circuit | behaves like || here because both operands are plain
            // variables. The index scan runs when either option is set.
            if(sbaDatenübernahme | readBarcode)
            {
                XmlNodeList indexNodes = xmlDocument.GetElementsByTagName("INDEX");
                bool gefunden = false;
                bool barcodeGelesen = false;
                // The original ID is copied because the ArchivID branch overwrites HeftID. Later
                // INDEX elements must still be matched against the original export ID.
                string heftId = HeftID;
                foreach(XmlNode indexNode in indexNodes)
                {
                    if(ReadNode.ByName(indexNode, "HEFT_ID") != heftId)
                        continue;

                    string indexName = ReadNode.ByName(indexNode, "NAME");
                    // When sbaDatenübernahme is set, HeftID becomes the WERT of the ArchivID
                    // index, or an empty string if WERT is missing. With only one option set, the
                    // loop ends at the first hit. With both options set, it ends once both values
                    // have been read, or it runs to the end when one of them is absent.
                    if(sbaDatenübernahme && indexName == "ArchivID")
                    {
                        HeftID = ReadNode.ByName(indexNode, "WERT");
                        gefunden = true;
                        if(!readBarcode)
                            break;
                    }
                    if(readBarcode && indexName == "SYS_BC")
                    {
                        Barcode = ReadNode.ByName(indexNode, "WERT");
                        barcodeGelesen = true;
                        if(!sbaDatenübernahme)
                            break;
                    }

                    if(gefunden && barcodeGelesen)
                        break;
                }
            }

            #endregion
        }

        #endregion

        #region Volltext

        /// <summary>
        /// Returns an empty string when the file does not exist. The file is decoded as
        /// Windows-1252. Empty lines are dropped and each kept line is followed by
        /// Environment.NewLine, so a file containing "a", "", "b" yields "a" and "b" on two lines.
        /// </summary>
        protected internal static string GetVolltext(string VolltextDatei)
        {
            StringBuilder retValue = new StringBuilder();
            if(File.Exists(VolltextDatei))
            {
                using(StreamReader SReader = new StreamReader(VolltextDatei, Encoding.GetEncoding("Windows-1252")))
                {
                    string txtZeile;
                    while((txtZeile = SReader.ReadLine()) != null)
                    {
                        if(txtZeile == VolltextEndeKennzeichen)
                            break;
                        if(!string.IsNullOrEmpty(txtZeile))
                            retValue.AppendLine(txtZeile);
                    }
                }
            }
            return retValue.ToString();
        }

        #endregion

        #region DMS ID

        /// <summary>
        /// Holds the export's HEFT_ID, or the ArchivID index value when sbaDatenübernahme is set
        /// and such an index exists.
        /// </summary>
        internal string HeftID { get; private set; }

        #endregion

        #region Barcode ID

        /// <summary>
        /// Stays null unless readBarcode was set and a SYS_BC index with this HEFT_ID was found.
        /// </summary>
        internal string Barcode { get; private set; }

        #endregion

        #region Dateien

        internal List<SbaExportDatei> Dateien { get; private set; }

        #endregion

        #region Belegdaten

        internal DateTime Belegdatum { get; private set; }

        internal double BruttoBetrag { get; private set; }

        internal string Belegnummer { get; private set; }

        internal string Buchungstext { get; private set; }

        internal string Kost1 { get; private set; }

        internal string Kost2 { get; private set; }

        internal string KostMenge { get; private set; }

        internal string Belegnummer2 { get; private set; }

        internal string UStID { get; private set; }

        internal int Belegart { get; private set; }

        internal string KontoNummer { get; private set; }

        internal string KontoName { get; private set; }

        internal string GegenkontoNummer { get; private set; }

        internal string GegenkontoName { get; private set; }

        internal string Währungskennzeichen { get; private set; }

        /// <summary>
        /// Stays empty when no Main element matches, because splits are read only for a matching
        /// Main element.
        /// </summary>
        internal List<SbaSplit> Splits { get; private set; }

        #endregion

        #region Daten für Heftung

        /// <summary>
        /// Each flag becomes true as soon as one file of the corresponding Art has been added.
        /// </summary>
        internal bool HasBelegDateien { get; private set; }

        internal bool HasVolltextDateien { get; private set; }

        internal bool HasThumbnails { get; private set; }

        internal bool HasAnnotations { get; private set; }

        /// <summary>
        /// The path lists hold full paths in FILES document order, including files that have no
        /// section.
        /// </summary>
        internal List<string> BelegDokumente { get; private set; }

        internal List<string> Thumbnails { get; private set; }

        internal List<string> Annotations { get; private set; }

        internal List<string> VolltextDateien { get; private set; }

        internal List<DokumentSektion> Sektionen { get; private set; }

        #endregion
    }

    /// <summary>
    /// Entry point for reading one export XML file. The constructor does all the parsing, and the
    /// instance then exposes aggregated file lists and file operations.
    /// </summary>
    class SbaExport
    {
        #region Felder

        /// <summary>
        /// Kept so that ExistierenDateien can derive the index file name from the XML file name.
        /// </summary>
        private readonly string _XmlDateiname;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Load runs outside the try block, so a missing file or malformed XML throws unwrapped.
        /// Every exception inside the try block, including the format XmlException below, is
        /// rethrown as an XmlException that names the file and carries the original as its inner
        /// exception.
        /// </summary>
        internal SbaExport(string XmlDateiname, bool sbaDatenübernahme, bool readBarcode)
        {
            _XmlDateiname = XmlDateiname;
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(XmlDateiname);

            try
            {
                // The XmlDocument indexer looks at the document's own child elements, so this
                // tests the root element's name.
                if(xmlDocument["DsXMLExport"] != null || xmlDocument["DsXMLExportKNE"] != null)
                {
                    // Mandant
                    XmlNodeList mandantenNodes = xmlDocument.GetElementsByTagName("MANDANTEN");
                    ReadMandantenNodes(mandantenNodes);
                    // Bearbeiter
                    XmlNodeList bearbeiterNodes = xmlDocument.GetElementsByTagName("BEARBEITER");
                    ReadBearbeiterNodes(bearbeiterNodes);
                    // Heftungen
                    XmlNodeList heftungNodes = xmlDocument.GetElementsByTagName("DOCUMENTS");
                    // Heftungen is assigned only on the success path. A constructed SbaExport
                    // therefore always has a non-null list, which the lazy path properties rely
                    // on.
                    Heftungen = new List<SbaHeftung>(heftungNodes.Count);
                    foreach(XmlNode heftungNode in heftungNodes)
                    {
                        SbaHeftung heftung = new SbaHeftung(heftungNode, xmlDocument, sbaDatenübernahme, readBarcode);
                        // SbaHeftung.HeftID is never null once construction succeeds, so HeftId
                        // ends up as the last Heftung's ID. Barcode is null unless it was read, so
                        // it ends up as the last barcode found, or null.
                        HeftId = heftung.HeftID ?? HeftId;
                        Barcode = heftung.Barcode ?? Barcode;
                        Heftungen.Add(heftung);
                        // The flags are ORed across all Heftungen. No aggregate flag exists for
                        // document files.
                        if(heftung.HasVolltextDateien)
                            HasVolltextDateien = true;
                        if(heftung.HasThumbnails)
                            HasThumbnails = true;
                        if(heftung.HasAnnotations)
                            HasAnnotations = true;
                    }
                }
                else
                    throw new XmlException("Ungültiges Format, Knoten 'DsXMLExport' nicht gefunden.");
            }
            catch(Exception ex)
            {
                throw new XmlException($"Fehler beim Lesen der XML-Datei {XmlDateiname}.", ex);
            }
        }

        #endregion

        #region DMS ID

        internal string HeftId { get; set; }
        internal string Barcode { get; set; }

        #endregion

        #region Belegdokumente

        /// <summary>
        /// Built on first access by concatenating every Heftung's list and never rebuilt
        /// afterwards. The other three path properties work the same way.
        /// </summary>
        private List<string> _BelegDokumente;

        internal List<string> BelegDokumente
        {
            get
            {
                if(_BelegDokumente == null)
                {
                    _BelegDokumente = new List<string>();
                    foreach(var Heftung in Heftungen)
                        _BelegDokumente.AddRange(Heftung.BelegDokumente);
                }
                return _BelegDokumente;
            }
        }
        #endregion

        #region Thumbnails

        private List<string> _Thumbnails;

        internal List<string> ThumbNails
        {
            get
            {
                if(_Thumbnails == null)
                {
                    _Thumbnails = new List<string>();
                    foreach(var Heftung in Heftungen)
                        _Thumbnails.AddRange(Heftung.Thumbnails);
                }
                return _Thumbnails;
            }
        }

        #endregion

        #region Annotations

        private List<string> _Annotations;

        internal List<string> Annotations {
            get
            {
                if(_Annotations == null)
                {
                    _Annotations = new List<string>();
                    foreach(var Heftung in Heftungen)
                        _Annotations.AddRange(Heftung.Annotations);
                }
                return _Annotations;
            }
        }

        #endregion

        #region Volltext

        private List<string> _VolltextDateien;

        internal List<string> VolltextDateien
        {
            get
            {
                if(_VolltextDateien == null)
                {
                    _VolltextDateien = new List<string>();
                    foreach(var Heftung in Heftungen)
                        _VolltextDateien.AddRange(Heftung.VolltextDateien);
                }
                return _VolltextDateien;
            }
        }
        #endregion

        #region Datei verschieben

        /// <summary>
        /// Moves every listed file that exists into the target directory, keeping its file name;
        /// missing files are skipped. File.Move throws if the target file already exists, leaving
        /// earlier files moved. The cached list still holds the old paths, so a later
        /// DeleteBelegDokumente finds nothing to delete.
        /// </summary>
        internal void MoveBelegDokumente(string ZielVerzeichnis)
        {
            foreach(string BelegDokument in BelegDokumente)
                if(File.Exists(BelegDokument))
                {
                    string Dateiname = Path.GetFileName(BelegDokument);
                    string Zieldatei = Path.Combine(ZielVerzeichnis, Dateiname);
                    File.Move(BelegDokument, Zieldatei);
                }
        }

        /// <summary>
        /// Deletes only files that still exist at their original paths.
        /// </summary>
        public void DeleteBelegDokumente()
        {
            foreach (string BelegDokument in BelegDokumente)
                if (File.Exists(BelegDokument))
                    File.Delete(BelegDokument);
        }

        internal void MoveVolltextDateien(string ZielVerzeichnis)
        {
            foreach(string VolltextDatei in VolltextDateien)
                if(File.Exists(VolltextDatei))
                {
                    string Dateiname = Path.GetFileName(VolltextDatei);
                    string Zieldatei = Path.Combine(ZielVerzeichnis, Dateiname);
                    File.Move(VolltextDatei, Zieldatei);
                }
        }

        public void DeleteVolltextDateien()
        {
            foreach(string VolltextDatei in VolltextDateien)
                if(File.Exists(VolltextDatei))
                    File.Delete(VolltextDatei);
        }

        internal void MoveThumbnails(string ZielVerzeichnis)
        {
            foreach(string Thumbnail in ThumbNails)
                if(File.Exists(Thumbnail))
                {
                    string Dateiname = Path.GetFileName(Thumbnail);
                    string Zieldatei = Path.Combine(ZielVerzeichnis, Dateiname);
                    File.Move(Thumbnail, Zieldatei);
                }
        }

        public void DeleteThumbnails()
        {
            foreach(string Thumbnail in ThumbNails)
                if(File.Exists(Thumbnail))
                    File.Delete(Thumbnail);
        }

        internal void MoveAnnotations(string zielVerzeichnis)
        {
            foreach(string annotationDatei in Annotations)
                if(File.Exists(annotationDatei))
                {
                    string dateiname = Path.GetFileName(annotationDatei);
                    string zieldatei = Path.Combine(zielVerzeichnis, dateiname);
                    File.Move(annotationDatei, zieldatei);
                }
        }

        public void DeleteAnnotations()
        {
            foreach (string annotationDatei in Annotations)
                if (File.Exists(annotationDatei))
                    File.Delete(annotationDatei);
        }

        /// <summary>
        /// Returns true if the target directory already contains the index file name or a file
        /// named like any document, full-text, thumbnail or annotation file. It returns false when
        /// the directory does not exist. For example, with the XML file export.xml and guid g1, the
        /// index file name checked is export_g1.xml.
        /// </summary>
        public bool ExistierenDateien(string zielVerzeichnis, string guid)
        {
            bool result = false;
            if(Directory.Exists(zielVerzeichnis))
            {
                string extension = Path.GetExtension(_XmlDateiname);
                string indexDateiname = $"{Path.GetFileNameWithoutExtension(_XmlDateiname)}_{guid}{extension}";
                result = File.Exists(Path.Combine(zielVerzeichnis, Path.GetFileName(indexDateiname)));
                // Each later check runs only while nothing has been found, and each loop stops at
                // the first existing file.
                if(!result)
                    foreach(string BelegDokument in BelegDokumente)
                    {
                        result = File.Exists(Path.Combine(zielVerzeichnis, Path.GetFileName(BelegDokument)));
                        if(result)
                            break;
                    }
                if(!result)
                    foreach(string VolltextDatei in VolltextDateien)
                    {
                        result = File.Exists(Path.Combine(zielVerzeichnis, Path.GetFileName(VolltextDatei)));
                        if(result)
                            break;
                    }
                if(!result)
                    foreach(string Thumbnail in ThumbNails)
                    {
                        result = File.Exists(Path.Combine(zielVerzeichnis, Path.GetFileName(Thumbnail)));
                        if(result)
                            break;
                    }

                if (!result)
                    foreach (string annotation in Annotations)
                    {
                        result = File.Exists(Path.Combine(zielVerzeichnis, Path.GetFileName(annotation)));
                        if (result)
                            break;
                    }
            }
            return result;
        }

        #endregion

        #region Daten für die Heftung

        /// <summary>
        /// MandantenNr and MandantenName stay null unless the document has exactly one MANDANTEN
        /// element.
        /// </summary>
        internal string MandantenNr { get; private set; }

        internal string MandantenName { get; private set; }

        internal string Bearbeiter { get; private set; }

        internal DateTime ExportZeitpunkt { get; private set; }

        /// <summary>
        /// First day of the booking period's month, or DateTime.MinValue when BUCHUNGSZEITRAUM is
        /// missing or cannot be parsed.
        /// </summary>
        internal DateTime Periode { get; private set; }

        internal List<SbaHeftung> Heftungen { get; private set; }

        internal bool HasVolltextDateien { get; private set; }

        internal bool HasThumbnails { get; private set; }

        internal bool HasAnnotations { get; private set; }

        #endregion

        #region Private Methoden

        /// <summary>
        /// When there are zero or several MANDANTEN elements, nothing is read and the properties
        /// stay null.
        /// </summary>
        private void ReadMandantenNodes(XmlNodeList mandantenNodes)
        {
            if(mandantenNodes.Count != 1)
                return;
            MandantenNr = ReadNode.ByName(mandantenNodes[0], "MANDANTENNR");
            MandantenName = ReadNode.ByName(mandantenNodes[0], "BESCHR");
        }

        /// <summary>
        /// BUCHUNGSZEITRAUM is read as month and year, two digits followed by four. A
        /// five-character value gets a leading zero so that a single-digit month fills two places.
        /// A month outside 1–12 makes the DateTime constructor throw, and the SbaExport constructor
        /// wraps that exception in an XmlException.
        /// </summary>
        private void ReadBearbeiterNodes(XmlNodeList bearbeiterNodes)
        {
            if(bearbeiterNodes.Count != 1)
                return;
            Bearbeiter = ReadNode.ByName(bearbeiterNodes[0], "NAME");
            ExportZeitpunkt = ReadNode.DateByName(bearbeiterNodes[0], "EXPORTIERT_AM");
            string periodeString = ReadNode.ByName(bearbeiterNodes[0], "BUCHUNGSZEITRAUM");
            if(periodeString.Length == 5)
                periodeString = string.Format("0{0}", periodeString);
            if(periodeString.Length == 6)
            {
                string sMonth = periodeString.Substring(0, 2);
                string sYear = periodeString.Substring(2, 4);
                if(int.TryParse(sMonth, out int iMonth) && int.TryParse(sYear, out int iYear))
                    Periode = new DateTime(iYear, iMonth, 1);
            }
        }

        #endregion
    }
}
