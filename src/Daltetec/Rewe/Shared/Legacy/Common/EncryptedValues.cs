using System.Configuration;

namespace Daltetec.Rewe.Shared.Legacy.Common
{
    /// <summary>The SQL Server login of the legacy database (appSettings "SqlServerUser", "SqlServerPassword").</summary>
    public static class EncryptedValues
    {
        public static string SqlServerUser
        {
            get { return ConfigurationManager.AppSettings["SqlServerUser"]; }
        }

        public static string SqlServerPassword
        {
            get { return ConfigurationManager.AppSettings["SqlServerPassword"]; }
        }
    }
}
