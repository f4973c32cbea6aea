/*
 * Builds SQL Server connection-string keywords from Daten.ini and exposes them, together with
 * provider details and timeouts, through IDatabaseConfiguration. The constructor reads the
 * Relativ/Database value once, splits it into server and catalog and fills the dictionary. The
 * timeout getters read the Daten section later, on first use. Each one parses its value, raises it
 * to a minimum and caches it, with -1 as the marker for a value not yet read.
 */
using System;
using System.Collections.Generic;
using Basis.Tools;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Rewe.Shared.Legacy.Common;
using Daltetec.Rewe.Client.Modules.Startup;

namespace Daltetec.Rewe.Client.Legacy.Common.Helpers
{
    public class SrpIniDatabaseSettings : Dictionary<string, object>, IDatabaseConfiguration
    {

        private LegacySrpConfiguration _Configuartion;
        private IniFileWrapper _InifileWrapper;
        private int _ConnectionTimeout = -1;
        private int _CommandTimeout = -1;
        private int _DbLockTimeout = -1;


        public SrpIniDatabaseSettings()
        {
            _Configuartion = new LegacySrpConfiguration();
            _InifileWrapper = _Configuartion.DatenIni;
            // Server and database must be separated by the last backslash: SQL01\INST\Rewe gives
            // Data Source SQL01\INST and Initial Catalog Rewe. A value without a backslash makes
            // Substring(0, -1) throw ArgumentOutOfRangeException.
            var instance = _InifileWrapper.GetIniValue("Relativ", "Database");
            // A missing or empty value leaves the dictionary, DataSource and ProviderVersion unset.
            if (!string.IsNullOrEmpty(instance))
            {
                DataSource = instance.Substring(0, instance.LastIndexOf("\\"));
                var initialCatalog = instance.Substring(instance.LastIndexOf("\\") + 1);
                this["Persist Security Info"] = "False";
                this["Application Name"] = "DORRINEX DALTETEC Rewe";
                this["Data Source"] = DataSource;
                this["Initial Catalog"] = initialCatalog;
                this["Min Pool Size"] = "10";
                this["MultipleActiveResultSets"] = "True";
                ProviderVersion = 12; // SqlServer Server 2012
                // Any non-empty TrustedConnection value selects Windows authentication. An empty
                // or missing value puts the credentials from EncryptedValues into Uid and Pwd
                // instead.
                var trusedConnectionValue = _InifileWrapper.GetIniValue("DATEN", "TrustedConnection");
                if (string.IsNullOrEmpty(trusedConnectionValue))
                {
                    this["Uid"] = EncryptedValues.SqlServerUser;
                    this["Pwd"] = EncryptedValues.SqlServerPassword;
                }
                else
                {
                    this["Trusted_Connection"] = "Yes";
                }
            }
        }

        /// <summary>
        /// The parsed value is raised to at least 10, so 3 or -5 becomes 10, and a missing key also
        /// gives 10. An empty string is not null, so it reaches TryParse and causes the exception.
        /// </summary>
        public int ConnectionTimeout
        {
            get
            {
                if (_ConnectionTimeout == -1)
                {
                    var connTimeout = ReadValueFromIniFileWrapper(_InifileWrapper, "Daten", "ConnectionTimeout", "10");
                    if ( !Int32.TryParse(connTimeout, out _ConnectionTimeout))
                    {
                        // Read again next time, so a wrong value never passes as 0.
                        _ConnectionTimeout = -1;
                        throw new ApplicationException($"Fehler beim Lesen dese Datenbank connectionTimeouts ({connTimeout}). Bitte korrigieren Sie die Einstellungen.");
                    }
                    _ConnectionTimeout = Math.Max(10, _ConnectionTimeout);
                }
                return _ConnectionTimeout;
            }
        }

        /// <summary>
        /// Default and minimum are both 30: 20 becomes 30 while 120 stays 120.
        /// </summary>
        public int CommandTimeout
        {
            get
            {
                if (_CommandTimeout == -1)
                {
                    var commandTimeout = ReadValueFromIniFileWrapper(_InifileWrapper, "Daten", "CommandTimeout", "30");
                    if (!int.TryParse(commandTimeout, out _CommandTimeout))
                    {
                        // Read again next time, so a wrong value never passes as 0.
                        _CommandTimeout = -1;
                        throw new ApplicationException($"Fehler beim Lesen des Datenbank CommandTimeouts ({commandTimeout}). Bitte korrigieren Sie die Einstellungen.");
                    }
                    _CommandTimeout = Math.Max(30, _CommandTimeout);
                }
                return _CommandTimeout;
            }
        }

        /// <summary>
        /// The default is 180 but the minimum is only 5, so 2 becomes 5.
        /// </summary>
        public int DbLockTimeout
        {
            get
            {
                if (_DbLockTimeout == -1)
                {
                    var lockTimeout = ReadValueFromIniFileWrapper(_InifileWrapper, "Daten", "LockTimeout", "180");
                    if (!int.TryParse(lockTimeout, out _DbLockTimeout))
                    {
                        // Read again next time, so a wrong value never passes as 0.
                        _DbLockTimeout = -1;
                        throw new ApplicationException($"Fehler beim Lesen des Datenbank LockTimeouts ({lockTimeout}). Bitte korrigieren Sie die Einstellungen.");
                    }
                    _DbLockTimeout = Math.Max(5, _DbLockTimeout);
                }
                return _DbLockTimeout;
            }
        }

        public string ProviderName => "System.Data.SqlClient";

        public string ProviderFamily => "System.Data.SqlClient";

        /// <summary>
        /// Set to 12 only when Database has a value; otherwise it keeps 0 and DataSource stays
        /// null.
        /// </summary>
        public int ProviderVersion { get; private set; }

        public string DataSource { get; private set; }

        /// <summary>
        /// Only null triggers the default; an empty string is returned unchanged.
        /// </summary>
        private string ReadValueFromIniFileWrapper(IniFileWrapper iniFileWrapper, string section, string key, string defaultValue)
        {
            var returnValue = iniFileWrapper.GetIniValue(section, key);
            if (returnValue == null)
            {
                returnValue = defaultValue;
            }
            return returnValue;
        }

    }
}
