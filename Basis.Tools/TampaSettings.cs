using System.Configuration;

namespace Basis.Tools
{
    /// <summary>
    /// The DRAVABEX ini file and the two data folders of this installation, from the starting
    /// program's settings (appSettings "DravabexIni", "CommonApplicationDataPath", "PersonalDataPath").
    /// </summary>
    public class TampaSettings
    {
        private string _CommonApplicationDataPath = ConfigurationManager.AppSettings["CommonApplicationDataPath"];
        private string _PersonalDataPath = ConfigurationManager.AppSettings["PersonalDataPath"];

        public string DravabexIniPath()
        {
            return ConfigurationManager.AppSettings["DravabexIni"];
        }

        public string CommonApplicationDataPath
        {
            get { return _CommonApplicationDataPath; }
            set { _CommonApplicationDataPath = value; }
        }

        public string PersonalDataPath
        {
            get { return _PersonalDataPath; }
            set { _PersonalDataPath = value; }
        }
    }
}
