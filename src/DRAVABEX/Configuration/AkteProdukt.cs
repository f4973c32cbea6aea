using System.Configuration;

namespace DRAVABEX.Configuration
{
    /// <summary>
    /// The product this installation runs as (appSettings "AkteProdukt").
    /// </summary>
    public static class AkteProdukt
    {
        public const string DALTETEC = "DALTETEC";

        public static string InstalledProdukt
        {
            get { return ConfigurationManager.AppSettings["AkteProdukt"]; }
        }
    }
}
