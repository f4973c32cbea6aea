using System;
using SBA.Record.Interface;
using Uniarchiv;

namespace SBA.ArchiveConnector.BDV
{
    /// <summary>
    /// Module checks of the SBA archive: installed, licensed and recent enough, each asked of the
    /// SBA server's module registry.
    /// </summary>
    public class ConnectorBDV
    {
        private static readonly Version MinVersion = new Version(5, 0);

        public bool IsInstalled(Connector.SBAModul modul)
        {
            return UAModules.IsInstalled(modul.ToString());
        }

        public bool IsLicenced(Connector.SBAModul modul)
        {
            return UAModules.IsLicenced(modul.ToString());
        }

        public bool IsVersionOk(Connector.SBAModul modul)
        {
            return UAModules.GetVersion(modul.ToString()) >= MinVersion;
        }
    }
}
