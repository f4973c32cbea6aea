using System;
using Dorrinex.Business.Global.DocuWare.Configuration;
using Dorrinex.Business.Global.DocuWare.Platform;
using SBA.ArchiveConnector.Dw;

namespace DRAVABEX.Applications.Global.Docuware
{
    public class DocuwareHelper
    {
        /// <summary>
        /// The office's DocuWare archive, not yet logged in: archive and masks from the global
        /// configuration, the login from the user's.
        /// </summary>
        public DocuWareArchiv GetArchivObject()
        {
            var configuration = new DwConfiguration();
            var global = configuration.Global ?? throw new InvalidOperationException("Die DocuWare-Konfiguration wurde nicht gefunden.");
            return new DocuWareArchiv(configuration.User, new FeldEinstellungen(), new VersionierungsFelder(), new ArchivEinstellungen())
            {
                ArchivName = global.Archivname,
                AktuelleSuchmaske = global.Suchmaske,
                AktuelleErgebnismaske = global.Ergebnismaske
            };
        }
    }
}
