// Stand-in for the SBA archive server (Uniarchiv): hands out this process's UD instance. The
// archive is a folder (appSettings "SbaArchivPath", relative to the program's folder) with one subfolder per archive id holding
// that document, and users.txt with the SDK users ("name;MBF" per line).
using System;
using System.Configuration;
using System.IO;
using System.Linq;

namespace Uniarchiv
{
    public class UAInstanceServer
    {
        private static readonly UAInstanceServer Instance = new UAInstanceServer();
        private UDInstance _udInstance;

        public static UAInstanceServer GetInstance()
        {
            return Instance;
        }

        public UDInstance GetUDInstance()
        {
            return _udInstance ?? (_udInstance = new UDInstance());
        }

        public void DeleteUDInstance(string instanceUID)
        {
            if (_udInstance != null && _udInstance.InstanceUID == instanceUID)
                _udInstance = null;
        }

        internal static string ArchivePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["SbaArchivPath"] ?? string.Empty); }
        }

        /// <summary>The document's file, or null when the archive holds no document with this id.</summary>
        internal static string FindDocument(string archivId)
        {
            var folder = Path.Combine(ArchivePath, archivId);
            return Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(f => f).FirstOrDefault() : null;
        }
    }
}
