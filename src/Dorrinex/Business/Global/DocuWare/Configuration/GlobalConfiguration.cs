using System.IO;
using System.Xml.Serialization;

namespace Dorrinex.Business.Global.DocuWare.Configuration
{
    /// <summary>
    /// The office-wide DocuWare settings (XML): the archive that documents are shown from and its
    /// search and result masks.
    /// </summary>
    public class GlobalConfiguration
    {
        public string Archivname { get; set; } = string.Empty;
        public string Suchmaske { get; set; } = string.Empty;
        public string Ergebnismaske { get; set; } = string.Empty;

        /// <summary>Reads path, or defaultPath when path is missing; null when neither exists.</summary>
        public static GlobalConfiguration GetGlobalConfig(string path, string defaultPath)
        {
            return Read<GlobalConfiguration>(File.Exists(path) ? path : defaultPath);
        }

        internal static T Read<T>(string path) where T : class
        {
            if (!File.Exists(path))
                return null;
            using (var stream = File.OpenRead(path))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }
    }

    /// <summary>
    /// The user's DocuWare settings (XML): the login.
    /// </summary>
    public class UserConfiguration
    {
        public string Benutzer { get; set; }
        public string Passwort { get; set; }

        /// <summary>Null when the file is missing.</summary>
        public static UserConfiguration GetUserConfiguration(string path)
        {
            return GlobalConfiguration.Read<UserConfiguration>(path);
        }
    }
}
