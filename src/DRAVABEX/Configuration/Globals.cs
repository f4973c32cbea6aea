using System.Configuration;

namespace DRAVABEX.Configuration
{
    /// <summary>
    /// Installation-wide paths; DataPath is the data folder of the installation (appSettings "DataPath").
    /// </summary>
    public static class Globals
    {
        public static string DataPath
        {
            get { return ConfigurationManager.AppSettings["DataPath"]; }
        }
    }
}
