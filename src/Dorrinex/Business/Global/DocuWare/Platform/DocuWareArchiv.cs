using System;
using Dorrinex.Business.Global.DocuWare.Configuration;
using DocuWare.Gapi;

namespace Dorrinex.Business.Global.DocuWare.Platform
{
    /// <summary>
    /// A connection to one DocuWare archive under a user's login.
    /// </summary>
    public class DocuWareArchiv
    {
        private readonly UserConfiguration _anmeldung;
        private GapiSession _session;

        public DocuWareArchiv(UserConfiguration anmeldung, FeldEinstellungen feldEinstellungen, VersionierungsFelder versionierungsFelder, ArchivEinstellungen archivEinstellungen)
        {
            _anmeldung = anmeldung;
        }

        public string ArchivName { get; set; }
        public string AktuelleSuchmaske { get; set; }
        public string AktuelleErgebnismaske { get; set; }

        internal GapiSession Session
        {
            get { return _session ?? throw new InvalidOperationException("Keine Anmeldung am DocuWare-Archiv \"" + ArchivName + "\"."); }
        }

        /// <summary>Throws when the login is missing or refused or the archive is unknown.</summary>
        public void GapiLogin()
        {
            if (_anmeldung == null)
                throw new InvalidOperationException("Keine DocuWare-Anmeldeinformationen gefunden.");
            _session = GapiServer.Login(_anmeldung.Benutzer, _anmeldung.Passwort, ArchivName);
        }

        public void GapiLogout()
        {
            _session?.Logout();
            _session = null;
        }

        /// <summary>
        /// The database name of the archive field with this display name, or with this SBA field
        /// name when sbaFeld is set; null when the archive has no such field.
        /// </summary>
        public string GetDocuWareDatabaseNameForFeld(string feldName, bool sbaFeld)
        {
            return Session.GetFieldDbName(feldName, sbaFeld);
        }
    }
}
