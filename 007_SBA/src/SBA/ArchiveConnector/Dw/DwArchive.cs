/*
 * Opens DocuWare sessions for a shared archive and, when per-client settings exist, for a second
 * per-client archive. It then resolves document keys to DocuWare document ids and builds viewer
 * links in either archive. Login must succeed before SucheDocId, Url or FieldNameHeftung are used,
 * since they read the two archive fields that Login fills. Logout closes whichever sessions were
 * opened. Failures show up as message boxes, a false return, -1 or the string "Fehler" rather than
 * as exceptions.
 */
using System;
using System.Windows.Forms;
using Dorrinex.Business.Global.DocuWare;
using Dorrinex.Business.Global.DocuWare.Platform;
using DRAVABEX.Applications.Global.Docuware;
using SBA.Record.Interface;

namespace SBA.ArchiveConnector.Dw
{
    class DwArchive
    {
        DocuWareArchiv _ArchivGlobal;
        DocuWareArchiv _ArchivMandant;
        DwConfiguration _MyConfiguration;

        public bool Login(RecordInfo info)
        {
            return Login(info, false);
        }

        /// <summary>
        /// Returns true only when every login inside the try block completed. Any exception shows
        /// its message and yields false, but a shared archive that already logged in stays
        /// assigned. With forViewing the shared archive comes from the helper; otherwise it is
        /// built from the global and user configuration files.
        /// </summary>
        public bool Login(RecordInfo info, bool forViewing)
        {
            bool rc = false;

            if (!DocuwareInstalliert())
            {
                MessageBox.Show("DocuWare ist nicht installiert.");
                return rc;
            }

            try
            {
                if (forViewing)
                {
                    DocuwareHelper helper = new DocuwareHelper();
                    _ArchivGlobal = helper.GetArchivObject();
                    _ArchivGlobal.GapiLogin();
                }

                else
                {
                    DW2SBAEinstellungen myEinstellungenGlobal =
                        DW2SBAConfiguration.ReadEinstellungen(DW2SBAConfiguration.GlobalPath);

                    _ArchivGlobal = new DocuWareArchiv(
                        DW2SBAConfiguration.ReadAnmeldeinformation(DW2SBAConfiguration.UserPath),
                        new Dorrinex.Business.Global.DocuWare.Configuration.FeldEinstellungen(),
                        new Dorrinex.Business.Global.DocuWare.Configuration.VersionierungsFelder(),
                        new Dorrinex.Business.Global.DocuWare.Configuration.ArchivEinstellungen());

                    _ArchivGlobal.ArchivName = myEinstellungenGlobal.Archivname;
                    _ArchivGlobal.AktuelleSuchmaske = myEinstellungenGlobal.Suchmaske;
                    _ArchivGlobal.AktuelleErgebnismaske = myEinstellungenGlobal.Ergebnismaske;
                    _ArchivGlobal.GapiLogin();
                }

                // The path of the per-client settings depends on the client number and on whether
                // an office number is set, that is, OfficeNo other than 0.
                DW2SBAEinstellungen myEinstellungen =
                    DW2SBAConfiguration.ReadEinstellungen(DW2SBAConfiguration.GetClientPath(info.ClientNo, info.OfficeNo != 0));

                // Without settings, or with an empty archive name, no per-client archive is
                // opened, and later per-client calls take their fallback paths.
                if (myEinstellungen != null && myEinstellungen.Archivname.Length > 0)
                {
                    _ArchivMandant = new DocuWareArchiv(
                        DW2SBAConfiguration.ReadAnmeldeinformation(DW2SBAConfiguration.UserPath),
                        new Dorrinex.Business.Global.DocuWare.Configuration.FeldEinstellungen(),
                        new Dorrinex.Business.Global.DocuWare.Configuration.VersionierungsFelder(),
                        new Dorrinex.Business.Global.DocuWare.Configuration.ArchivEinstellungen());

                    _ArchivMandant.ArchivName = myEinstellungen.Archivname;
                    // GlobalOrMandantValue chooses the search and result masks from the shared
                    // archive's values and the per-client ones, so the shared archive must be set
                    // up first.
                    _ArchivMandant.AktuelleSuchmaske =
                        DW2SBAConfiguration.GlobalOrMandantValue(_ArchivGlobal.AktuelleSuchmaske, myEinstellungen.Suchmaske);
                    _ArchivMandant.AktuelleErgebnismaske =
                        DW2SBAConfiguration.GlobalOrMandantValue(_ArchivGlobal.AktuelleErgebnismaske, myEinstellungen.Ergebnismaske);

                    _ArchivMandant.GapiLogin();
                }

                rc = true;
            }

            catch (Exception ex)
            {
                MessageBox.Show("Die Anmeldung am DocuWare-Archiv war nicht erfolgreich. \n\nUrsache:\n" + ex.Message);
            }

            return rc;
        }


        /// <summary>
        /// Each session is logged out only if its archive object was created.
        /// </summary>
        public void Logout()
        {
            if (_ArchivGlobal != null)
            {
                _ArchivGlobal.GapiLogout();
            }
            if (_ArchivMandant != null)
            {
                _ArchivMandant.GapiLogout();
            }
        }


        public DocuWareArchiv DocuWareArchiv
        {
            get { return _ArchivGlobal; }
        }

        public DocuWareArchiv DocuWareArchivMandant
        {
            get { return _ArchivMandant; }
        }



        /// <summary>
        /// Returns the DWDOCID of the first hit, or -1 for a null or empty key, a missing
        /// per-client archive, a search that throws, or no hits.
        /// </summary>
        public int SucheDocId(string documentKey, bool inMandantenArchiv)
        {
            if (String.IsNullOrEmpty(documentKey) || (inMandantenArchiv && _ArchivMandant == null))
            {
                return -1;
            }

            // A 36-character key, the length of a hyphenated GUID with 8-4-4-4-12 hex digits, is
            // looked up in WK_DWDOCID. Any other key, for example "4711", is looked up in the
            // field mapped to "Heftung / SBA-ID".
            bool isWKDocGuid = (documentKey.Length == 36);

            Suche myAktuelleSuche = new Dorrinex.Business.Global.DocuWare.Platform.Suche((inMandantenArchiv ? _ArchivMandant : _ArchivGlobal), false);

            if (isWKDocGuid)
            {
                myAktuelleSuche.AddSuchWert("WK_DWDOCID", documentKey);
            }
            else
            {
                myAktuelleSuche.AddSuchWert(FieldNameHeftung(inMandantenArchiv), documentKey);
            }

            try
            {
                myAktuelleSuche.Ausfuehren();
            }
            catch (Exception)
            {
                return -1;
            }

            if (myAktuelleSuche.AnzahlSuchergebnisse == 0)
            {
                return -1;
            }

            // When there are several hits, only the first row of the result table counts.
            return Convert.ToInt32(myAktuelleSuche.GetResultTable().Select()[0]["DWDOCID"]);
        }

        /// <summary>
        /// When the per-client archive is wanted but was not opened, this shows an error and
        /// returns the string "Fehler". DwUserControl.Navigate recognises that string and stops
        /// without a further message.
        /// </summary>
        public string Url(int docId, bool inMandantenArchiv)
        {
            var dwAccess = DwAccess.Instance;

            if (inMandantenArchiv && _ArchivMandant == null)
            {
                MessageBox.Show("Die Anzeige eines Beleges aus dem mandantenspezifischen Archiv ist nicht möglich, da die Einstellungen DocuWare zu SBA nicht gefunden wurden.", "Beleganzeige", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return "Fehler";
            }

            // The DwAccess singleton builds the link from the document id as text and the name of
            // the chosen archive.
            Uri uri =
                dwAccess.GetPermanentLinkForViewer(docId.ToString(),
                    inMandantenArchiv ? _ArchivMandant.ArchivName : _ArchivGlobal.ArchivName);
            return uri.ToString();
        }

        /// <summary>
        /// Asks the chosen archive for the database field name behind the logical field "Heftung /
        /// SBA-ID"; that archive must have been opened.
        /// </summary>
        public string FieldNameHeftung(bool inMandantenArchiv)
        {
            return (inMandantenArchiv ? _ArchivMandant : _ArchivGlobal).GetDocuWareDatabaseNameForFeld(
                "Heftung / SBA-ID", true);
        }

        /// <summary>
        /// DocuWare counts as installed only when an Assemblies folder under the current working
        /// directory holds at least one file matching DocuWare*.dll, so the result depends on the
        /// process's working directory.
        /// </summary>
        public bool DocuwareInstalliert()
        {
            if (!System.IO.Directory.Exists(System.IO.Directory.GetCurrentDirectory() + @"\Assemblies")
                || System.IO.Directory.GetFiles(System.IO.Directory.GetCurrentDirectory() + @"\Assemblies", "DocuWare*.dll").Length == 0)
            {
                return false;
            }
            return true;
        }
    }
}
