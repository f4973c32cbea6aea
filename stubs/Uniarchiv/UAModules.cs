// Stand-in for the SBA archive server's module registry and licence: a module counts as installed
// when the archive folder (appSettings "SbaArchivPath") exists; no module is licensed here;
// the server here is version 5.4.
using System;
using System.IO;

namespace Uniarchiv
{
    public static class UAModules
    {
        public static bool IsInstalled(string modul)
        {
            return Directory.Exists(UAInstanceServer.ArchivePath);
        }

        /// <summary>The licence source of this machine: it refuses every module.</summary>
        public static bool IsLicenced(string modul)
        {
            return false;
        }

        public static Version GetVersion(string modul)
        {
            return new Version(5, 4);
        }
    }
}
