using System.IO;
using Dorrinex.Business.Global.DocuWare.Configuration;
using Dorrinex.Configuration;
using Dorrinex.Framework.Base;

namespace Dorrinex.Business.Global.DocuWare
{
    /// <summary>
    /// Settings "DocuWare zu SBA" (XML): the archive and masks that hold SBA documents, office-wide
    /// in the module configuration folder (DW2SBA.xml) and per client in its subfolder DW2SBA
    /// (M&lt;client&gt;.xml, or K&lt;client&gt;.xml for an office); the login is the user's DocuWare login.
    /// </summary>
    public static class DW2SBAConfiguration
    {
        public static string GlobalPath
        {
            get { return Path.Combine(ConfigValues.GetConfigValue(KnownConfigElement.ModuleConfigPath), "DW2SBA.xml"); }
        }

        public static string UserPath
        {
            get { return Path.Combine(ProfileHelper.GetProfileLocation(new ProfileContext(default(ProfileType), default(ModuleNumber), "Dorrinex.App.Global.Docuware.DocuwareControl")), "Docuware5UserConfig.xml"); }
        }

        public static string GetClientPath(int clientNo, bool isOffice)
        {
            return Path.Combine(ConfigValues.GetConfigValue(KnownConfigElement.ModuleConfigPath), "DW2SBA", (isOffice ? "K" : "M") + clientNo + ".xml");
        }

        /// <summary>Null when the file is missing.</summary>
        public static DW2SBAEinstellungen ReadEinstellungen(string path)
        {
            return GlobalConfiguration.Read<DW2SBAEinstellungen>(path);
        }

        public static UserConfiguration ReadAnmeldeinformation(string path)
        {
            return UserConfiguration.GetUserConfiguration(path);
        }

        /// <summary>The client's value, or the office-wide one when the client leaves it empty.</summary>
        public static string GlobalOrMandantValue(string globalValue, string mandantValue)
        {
            return string.IsNullOrEmpty(mandantValue) ? globalValue : mandantValue;
        }
    }

    public class DW2SBAEinstellungen
    {
        public string Archivname { get; set; } = string.Empty;
        public string Suchmaske { get; set; } = string.Empty;
        public string Ergebnismaske { get; set; } = string.Empty;
    }
}
