using System.Configuration;
using System.IO;

namespace DRAVABEX.Configuration
{
    /// <summary>
    /// Installation-wide paths; DataPath is the data folder of the installation (appSettings "DataPath",
    /// relative to the current folder).
    /// </summary>
    public static class Globals
    {
        public static string DataPath
        {
            get { return Path.GetFullPath(ConfigurationManager.AppSettings["DataPath"]); }
        }
    }
}
