/*
 * Locates the DocuWare global and user configuration files, loads each one on first access and
 * caches the result for later reads. The global file sits in the module configuration folder and
 * the user file in a profile folder for the DocuWare control. InitZuordnungen sets the DocuWare
 * field name on each known field mapping in _Sba, translating the program's field names into
 * DocuWare's.
 */
using System.IO;
using Dorrinex.Business.Global.DocuWare.Configuration;
using Dorrinex.Configuration;
using Dorrinex.Framework.Base;

namespace SBA.ArchiveConnector.Dw
{
    public class DwConfiguration
    {
        const string GlobalConfigFilename = "Docuware5GlobalConfig.xml";
        const string UserConfigFilename = "Docuware5UserConfig.xml";


        private GlobalConfiguration _Global;
        public GlobalConfiguration Global
        {
            // The null-coalescing assignment loads the configuration once; if loading returns
            // null, the next access tries again.
            get { return _Global ?? (_Global = InitGlobalConfig()); }
        }

        private static GlobalConfiguration InitGlobalConfig()
        {
            string pathGlobal = GlobalPath;
            // The same file path is passed as both arguments.
            return GlobalConfiguration.GetGlobalConfig(pathGlobal, pathGlobal);
        }

        private UserConfiguration _User;  
        public UserConfiguration User
        {
            // Loaded lazily in the same way as Global, and retried on the next access if loading
            // returns null.
            get { return _User ?? (_User = InitUserConfig()); }
        }

        private static UserConfiguration InitUserConfig()
        {
            return UserConfiguration.GetUserConfiguration(UserPath);
        }

        private SbaToDocuWareConfiguration _Sba;


        private static string GlobalPath
        {
            get { return Path.Combine(ConfigValues.GetConfigValue(KnownConfigElement.ModuleConfigPath), GlobalConfigFilename); }
        }

        private static string UserPath
        {
            // The profile location is looked up with the default profile type, the default module
            // number and a fixed context name.
            get { return Path.Combine(ProfileHelper.GetProfileLocation(new ProfileContext(default(ProfileType), default(ModuleNumber), "Dorrinex.App.Global.Docuware.DocuwareControl")), UserConfigFilename); }
        }


        /// <summary>
        /// Most names map to an identical DocuWare name. Five are renamed: "Heftung / SBA-ID" to
        /// "Heftung", "Zeitraum" to "Periode", "Zeitraum bis" to "Periode bis", "Ersteller" to
        /// "Sachbearbeiter" and "Erstelldatum" to "Dokumentdatum". A mapping whose name is not
        /// listed keeps its current DocuWare name. _Sba and its field list must be set before the
        /// call.
        /// </summary>
        private void InitZuordnungen()
        {
            foreach (Zuordnung myZuordnung in _Sba.Felder.FeldZuordnungen)
            {
                // Names are matched exactly, including case, spaces and umlauts, so "Kost1" falls
                // through to the default case and is left unchanged.
                switch (myZuordnung.DorrinexName)
                {
                    case "Heftung / SBA-ID":
                        myZuordnung.DocuwareName = "Heftung";
                        break;
                    case "Mandantennummer":
                        myZuordnung.DocuwareName = "Mandantennummer";
                        break;
                    case "Mandantenname":
                        myZuordnung.DocuwareName = "Mandantenname";
                        break;
                    case "Zeitraum":
                        myZuordnung.DocuwareName = "Periode";
                        break;
                    case "Zeitraum bis":
                        myZuordnung.DocuwareName = "Periode bis";
                        break;
                    case "Jahr":
                        myZuordnung.DocuwareName = "Jahr";
                        break;
                    case "Ersteller":
                        myZuordnung.DocuwareName = "Sachbearbeiter";
                        break;
                    case "Erstelldatum":
                        myZuordnung.DocuwareName = "Dokumentdatum";
                        break;
                    case "Belegdatum":
                        myZuordnung.DocuwareName = "Belegdatum";
                        break;
                    case "Gesamtbetrag":
                        myZuordnung.DocuwareName = "Gesamtbetrag";
                        break;
                    case "Konto":
                        myZuordnung.DocuwareName = "Konto";
                        break;
                    case "Kontoname":
                        myZuordnung.DocuwareName = "Kontoname";
                        break;
                    case "Gegenkonto":
                        myZuordnung.DocuwareName = "Gegenkonto";
                        break;
                    case "Gegenkontoname":
                        myZuordnung.DocuwareName = "Gegenkontoname";
                        break;
                    case "Belegnummer":
                        myZuordnung.DocuwareName = "Belegnummer";
                        break;
                    case "Belegnummer 2":
                        myZuordnung.DocuwareName = "Belegnummer 2";
                        break;
                    case "Buchungstext":
                        myZuordnung.DocuwareName = "Buchungstext";
                        break;
                    case "Kost 1":
                        myZuordnung.DocuwareName = "Kost 1";
                        break;
                    case "Kost 2":
                        myZuordnung.DocuwareName = "Kost 2";
                        break;
                    case "Kost-Menge":
                        myZuordnung.DocuwareName = "Kost-Menge";
                        break;
                    case "USt-IdentNr":
                        myZuordnung.DocuwareName = "USt-IdentNr";
                        break;
                    case "Währungskennzeichen":
                        myZuordnung.DocuwareName = "Währungskennzeichen";
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
