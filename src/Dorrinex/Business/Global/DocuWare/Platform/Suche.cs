using System.Collections.Generic;
using System.Data;
using DocuWare.Gapi;

namespace Dorrinex.Business.Global.DocuWare.Platform
{
    /// <summary>
    /// A search in an archive by field values (database field names); all values must match.
    /// </summary>
    public class Suche
    {
        private readonly DocuWareArchiv _archiv;
        private readonly bool _teilwortSuche;
        private readonly Dictionary<string, string> _suchWerte = new Dictionary<string, string>();
        private DataTable _ergebnis;

        /// <summary>teilwortSuche: a field matches when it contains the value, else only when it equals it.</summary>
        public Suche(DocuWareArchiv archiv, bool teilwortSuche)
        {
            _archiv = archiv;
            _teilwortSuche = teilwortSuche;
        }

        public void AddSuchWert(string feld, string wert)
        {
            _suchWerte[feld] = wert;
        }

        /// <summary>Throws when there is no login or the archive is unknown; an unknown field matches nothing.</summary>
        public void Ausfuehren()
        {
            _ergebnis = _archiv.Session.Search(_suchWerte, _teilwortSuche);
        }

        public int AnzahlSuchergebnisse
        {
            get { return _ergebnis?.Rows.Count ?? 0; }
        }

        /// <summary>One row per hit: DWDOCID and the archive's fields.</summary>
        public DataTable GetResultTable()
        {
            return _ergebnis;
        }
    }

    /// <summary>
    /// Links into the DocuWare web client.
    /// </summary>
    public class DwAccess
    {
        public static DwAccess Instance { get; } = new DwAccess();

        private DwAccess()
        {
        }

        public System.Uri GetPermanentLinkForViewer(string docId, string archiveName)
        {
            return GapiServer.GetViewerLink(archiveName, docId);
        }
    }
}
