/*
 * Reads application settings from two INI files and exposes them as lazily cached properties. The
 * first INI's path comes from a settings object loaded by reflection. Its INIDIR entry names a
 * data folder whose Daten.ini supplies version, licensee, timeout and relative folder entries.
 * Each string property passes its backing field by ref to GetProperty, which reads the file only
 * while that field is null, falls back to a default, and appends a directory separator to folder
 * entries. Any Daten.ini property first resolves BewegungsdatenPfad, so SrpNet.ini must yield
 * INIDIR before Daten.ini can be opened.
 */
namespace Daltetec.Rewe.Client.Modules.Startup
{
    using System;
    using System.Security.Cryptography;
    using Daltetec.Rewe.Sys.ExceptionHandling;

    using System.IO;
    using Daltetec.Rewe.Shared.Legacy.Common;
    using Daltetec.Framework.Shared.Core.SharedFunctions;

    /// <summary>
    /// Diese Klasse ist die Schnittstelle zwischen Tampa und den IniDateien.
    /// </summary>
    public class LegacySrpConfiguration
    {
        /// <summary>
        /// Instance initializer. Static field initializers run before any instance exists, so
        /// _Settings is already set up here. If Basis.Tools.dll is not found, constructing this
        /// class fails with a TypeInitializationException wrapping the DaltetecException.
        /// </summary>
        private readonly string _SRP_INI_FILENAME = _Settings.DravabexIniPath();
        #region Constructor und Konstanten

        // SrpNet.ini
        #region DATEN Section
        private const string _SRP_DATA_SECTION = "DATEN";
        #endregion
        #region PFADE Section
        private const string _SRP_PATH_SECTION = "PFADE";
        /// <summary>
        /// INIDIR is read from the DATEN section (_SRP_DATA_SECTION) by BewegungsdatenPfad, not
        /// from PFADE.
        /// </summary>
        private const string _SRP_INIDIR_KEY = "INIDIR";
        private const string _SRP_MTA_KEY = "MTA";
        private const string _SRP_MTAPROT_KEY = "MTAPROT";
        private const string _SRP_HELP_KEY = "HELP";
        private const string _SRP_FORMULARE_KEY = "FORMULARE";
        private const string _SRP_EXPSCRIPT_KEY = "EXPSCRIPT";
        private const string _SRP_LOGFILE_KEY = "LOGFILE";
        /// <summary>
        /// Serves as both key and default value for ExportPfad, so a missing entry yields the
        /// folder "ExpCSV" plus a separator.
        /// </summary>
        private const string _SRP_EXPCSV_KEY = "ExpCSV";
        #endregion
        #region DMS Section
        private const string _SRP_DMS_SECTION = "DMS";
        private const string _SRP_DMS_CLASSNAME_KEY = "ClassName";
        #endregion
        #region BETA Section
        private const string _SRP_BETA_SECTION = "BETA";
        /// <summary>
        /// Read by GetCompanyDeleteFlag as a raw string with no separator appended.
        /// </summary>
        private const string _SRP_DeleteClients_Key = "DeleteClients";
        #endregion
        #region INDATEN Datei  -----  Basispfad + INDATEN + Daten.ini
        // Daten.ini
        private const string _DATEN_VERSION_SECTION = "VERSION";
        /// <summary>
        /// In Daten.ini, DATEN holds the three timeouts, RELATIV the database name and folder
        /// names, VERSION the versions and licensee, and LIZENZ the Xenon entry.
        /// </summary>
        private const string _DATEN_DATEN_SECTION = "DATEN";
        private const string _DATEN_RELATIV_SECTION = "RELATIV";
        private const string _DATEN_LIZENZ_SECTION = "LIZENZ";
        private const string _DATEN_DMS_SECTION = "DMS";

        private const string _DATEN_DMSCLASSNAME_KEY = "classname";
        private const string _DATEN_BEWDATVERSION_KEY = "BEWDATVER";
        private const string _DATEN_LIZENZ_KEY = "LIZENZNEHMER";
        private const string _DATEN_DBVERSION_KEY = "DBVERSION";
        private const string _DATEN_PROVIDERTYP_KEY = "Providertyp";
        private const string _DATEN_CONNECTIONTIMEOUT_KEY = "ConnectionTimeout";
        private const string _DATEN_COMMANDTIMEOUT_KEY = "CommandTimeout";
        private const string _DATEN_LOCKTIMEOUT_KEY = "LockTimeout";

        /// <summary>
        /// Several of these keys also serve as their property's default, so a missing entry yields
        /// a folder named after the key, e.g. "Doku" plus a separator.
        /// </summary>
        private const string _DATEN_DATABASE_KEY = "DATABASE";
        private const string _DATEN_BERST_KEY = "BerST";
        private const string _DATEN_DMSTEMP_KEY = "DMSTemp";
        private const string _DATEN_DOKU_KEY = "Doku";
        private const string _DATEN_ELSTER_KEY = "Elster";
        private const string _DATEN_GDPDU_KEY = "GDPdU";
        private const string _DATEN_LST_KEY = "LST";
        private const string _DATEN_MTASAP_KEY = "MTASAP";
        private const string _DATEN_PRIMA_KEY = "Prima";
        private const string _DATEN_RECHANL_KEY = "RA";
        private const string _DATEN_STEMPEL_KEY = "Stempel";
        private const string _DATEN_TRANSFER_KEY = "Transfer";
        private const string _DATEN_TRANSFERSAVE_KEY = "TransferSave";
        private const string _DATEN_UPDATELOG_KEY = "UpdateLog";
        private const string _DATEN_VORLAGEN_KEY = "Vorlagen";
        private const string _DATEN_WEBDOKUMENTE_KEY = "WebDokumente";
        private const string _DATEN_WIBU_KEY = "WiBu";
        private const string _DATEN_XENON_KEY = "Xenon";



        /// <summary>
        /// Combined with BewegungsdatenPfad in DatenIniFilename to locate the second INI file.
        /// </summary>
        private const string _DATEN_INI_FILENAME = "Daten.ini";
        #endregion

        // SrpNet.ini
        private Daltetec.Rewe.Shared.Legacy.Common.IniFileWrapper _SrpIni;

        internal Daltetec.Rewe.Shared.Legacy.Common.IniFileWrapper SrpIni
        {
            get
            {
                if (this._SrpIni == null)
                {
                    // Created on first access only, from the path fixed by the instance
                    // initializer, and reused afterwards.
                    this._SrpIni = new Daltetec.Rewe.Shared.Legacy.Common.IniFileWrapper(this._SRP_INI_FILENAME);
                }
                return this._SrpIni;
            }
        }

        // Daten.ini
        private Daltetec.Rewe.Shared.Legacy.Common.IniFileWrapper _DatenIni;
        private string _DatenIniFilename;

        internal Daltetec.Rewe.Shared.Legacy.Common.IniFileWrapper DatenIni
        {
            get
            {
                if (this._DatenIni == null)
                {
                    // The first access also resolves DatenIniFilename, which reads INIDIR from
                    // SrpNet.ini.
                    this._DatenIni = new Daltetec.Rewe.Shared.Legacy.Common.IniFileWrapper(this.DatenIniFilename);
                }
                return this._DatenIni;
            }
        }

        internal string DatenIniFilename
        {
            get
            {
                // Pfad der Bewegungsdaten + Daten.ini
                if (this._DatenIniFilename == null)
                {
                    // Example: INIDIR = C:\Daten becomes C:\Daten\ in GetProperty, so this yields
                    // C:\Daten\Daten.ini. Without an INIDIR entry BewegungsdatenPfad is null and
                    // Path.Combine throws ArgumentNullException.
                    this._DatenIniFilename = System.IO.Path.Combine(this.BewegungsdatenPfad, _DATEN_INI_FILENAME);
                }
                return this._DatenIniFilename;
            }
        }

        #endregion

        #region Pfad Eigenschaften

        /// <summary>
        /// -1 marks a timeout as not yet read; the first get replaces it with the parsed value.
        /// </summary>
        private int _DbConncectionTimeout = -1;
        private int _DbCommandTimeout = -1;
        private int _DbLockTimeout = -1;

        private string _Bewegungsdaten;
        /// <summary>
        /// INIDIR
        /// </summary>
        /// <value>The bewegungsdaten pfad.</value>
        public string BewegungsdatenPfad
        {
            // With a null default, a missing INIDIR returns null, which GetProperty does not
            // cache, so each access reads the file again.
            get { return GetProperty(ref this._Bewegungsdaten, this.SrpIni, _SRP_DATA_SECTION, _SRP_INIDIR_KEY, null, true); }
        }

        private string _MTA;
        /// <summary>
        /// MTA
        /// </summary>
        /// <value>The MTA pfad.</value>
        public string MtaPfad
        {
            // The default is a relative name; with the separator appended a missing entry yields
            // "MetaFile\".
            get { return GetProperty(ref this._MTA, this.SrpIni, _SRP_PATH_SECTION, _SRP_MTA_KEY, LegacySrpIniDefaultValues.MTA, true); }
        }

        private string _MTAProt;
        /// <summary>
        /// MTAPROT
        /// </summary>
        /// <value>The MTA prot pfad.</value>
        public string MTAProtPfad
        {
            get { return GetProperty(ref this._MTAProt, this.SrpIni, _SRP_PATH_SECTION, _SRP_MTAPROT_KEY, LegacySrpIniDefaultValues.MTAPROT, true); }
        }

        private string _Help;
        /// <summary>
        /// HELP
        /// </summary>
        /// <value>The help pfad.</value>
        public string HelpPfad
        {
            // Not read from any INI: built on every get from the settings object's
            // CommonApplicationDataPath plus "Hilfe", with no separator appended.
            get { return System.IO.Path.Combine(_Settings.CommonApplicationDataPath, LegacySrpIniDefaultValues.HELP); }
        }

        private string _Formular;
        /// <summary>
        /// FORMULARE
        /// </summary>
        /// <value>The formular pfad.</value>
        public string FormularPfad
        {
            get { return GetProperty(ref this._Formular, this.SrpIni, _SRP_PATH_SECTION, _SRP_FORMULARE_KEY, LegacySrpIniDefaultValues.FORMULARE, true); }
        }

        private string _ExportScript;
        /// <summary>
        /// EXPSCRIPT
        /// </summary>
        /// <value>The export script pfad.</value>
        public string ExportScriptPfad
        {
            get { return GetProperty(ref this._ExportScript, this.SrpIni, _SRP_PATH_SECTION, _SRP_EXPSCRIPT_KEY, LegacySrpIniDefaultValues.EXPSCRIPT, true); }
        }

        private string _LogFile;
        /// <summary>
        /// LOGFILE
        /// </summary>
        /// <value>The log file pfad.</value>
        public string LogFilePfad
        {
            get
            {
                // The default is rebuilt on every call but only used while _LogFile is null.
                // Example: PersonalDataPath C:\Users\A gives C:\Users\A\LogFile, returned as
                // C:\Users\A\LogFile\ when SrpNet.ini has no LOGFILE entry.
                string defaultLogFilePfad = System.IO.Path.Combine(_Settings.PersonalDataPath, LegacySrpIniDefaultValues.LOGFILE);
                return GetProperty(ref this._LogFile, this.SrpIni, _SRP_PATH_SECTION, _SRP_LOGFILE_KEY, defaultLogFilePfad, true);
            }
        }

        private string _Export;
        /// <summary>
        /// EXP_CSV
        /// </summary>
        /// <value>The export pfad.</value>
        public string ExportPfad
        {
            get { return GetProperty(ref this._Export, this.SrpIni, _SRP_PATH_SECTION, _SRP_EXPCSV_KEY, _SRP_EXPCSV_KEY, true); }
        }

        private string _DmsClassname;
        /// <summary>
        /// DMS_CLASSNAME
        /// </summary>
        /// <value>The name of the DMS classe.</value>
        public string DmsClassname
        {
            // Not a folder, so the value is returned as read; the empty-string default is non-null
            // and therefore cached after one read.
            get { return GetProperty(ref this._DmsClassname, this.SrpIni, _SRP_DMS_SECTION, _SRP_DMS_CLASSNAME_KEY, string.Empty, false); }
        }

        private string _GetCompanyDeleteFlag;
        /// <summary>
        /// GetCompanyDeleteFlag
        /// </summary>
        /// <value>The GetCompanyDeleteFlag.</value>
        public string GetCompanyDeleteFlag
        {
            // Same lookup pattern as DmsClassname, on the BETA section.
            get { return GetProperty(ref this._GetCompanyDeleteFlag, this.SrpIni, _SRP_BETA_SECTION, _SRP_DeleteClients_Key, string.Empty, false); }
        }


        #region BEWEGUNGSDATEN

        private string _DMSClassname;
        /// <summary>
        /// CLASSNAME
        /// </summary>
        /// <value>The DMS classname for Daten.ini.</value>
        public string DMSClassnameDatenIni
        {
            // Reads "classname" from the DMS section of Daten.ini, which is separate from
            // DmsClassname's "ClassName" in the DMS section of SrpNet.ini.
            get { return GetProperty(ref this._DMSClassname, this.DatenIni, _DATEN_DMS_SECTION, _DATEN_DMSCLASSNAME_KEY, string.Empty, false); }
        }

        private string _BewegungsDatenVersion;
        /// <summary>
        /// BEWDATVER
        /// </summary>
        /// <value>The bewegungs datenversion.</value>
        public string BewegungsDatenVersion
        {
            // Null default: a missing entry stays uncached and is reread on each access.
            get { return GetProperty(ref this._BewegungsDatenVersion, this.DatenIni, _DATEN_VERSION_SECTION, _DATEN_BEWDATVERSION_KEY, null, false); }
        }

        private string _DbVersion;
        /// <summary>
        /// DBVERSION
        /// </summary>
        /// <value>The version of the database.</value>
        public string DbVersion
        {
            get { return GetProperty(ref this._DbVersion, this.DatenIni, _DATEN_VERSION_SECTION, _DATEN_DBVERSION_KEY, null, false); }
        }

        private string _LizenzString;
        /// <summary>
        /// LIZENZNEHMER
        /// </summary>
        /// <value>The lizenz string.</value>
        public string LizenzString
        {
            // The licensee is read from the VERSION section; only Xenon reads the LIZENZ section.
            get { return GetProperty(ref this._LizenzString, this.DatenIni, _DATEN_VERSION_SECTION, _DATEN_LIZENZ_KEY, null, false); }
        }

        /// <summary>
        /// Datenbangverbindung Timeout
        /// </summary>
        /// <value>The db connncection timeout.</value>
        public int DbConncectionTimeout
        {
            get
            {
                if (this._DbConncectionTimeout == -1)
                {
                    string timeoutStr = null;
                    // GetProperty fills a local string instead of a field, with the integer
                    // default passed as text, e.g. "10000". isFolderName is false, so no separator
                    // is added.
                    GetProperty(ref timeoutStr, this.DatenIni, _DATEN_DATEN_SECTION, _DATEN_CONNECTIONTIMEOUT_KEY, LegacySrpIniDefaultValues.DBCONNECTIONTIMEOUT.ToString(), false);
                    // Convert.ToInt32 on a null string gives 0. A non-numeric entry throws
                    // FormatException here, outside GetProperty's wrapping. A stored value of -1
                    // leaves the marker in place, so the file is reread on every access.
                    this._DbConncectionTimeout = Convert.ToInt32(timeoutStr);
                }

                return this._DbConncectionTimeout;
            }
        }

        /// <summary>
        /// Datenbankabfrage Timeout
        /// </summary>
        /// <value>The db command timeout.</value>
        public int DbCommandTimeout
        {
            get
            {
                if (this._DbCommandTimeout == -1)
                {
                    string timeoutStr = null;
                    GetProperty(ref timeoutStr, this.DatenIni, _DATEN_DATEN_SECTION, _DATEN_COMMANDTIMEOUT_KEY, LegacySrpIniDefaultValues.DBCOMMANDTIMEOUT.ToString(), false);
                    // Same steps as DbConncectionTimeout, with the default DBCOMMANDTIMEOUT
                    // (10000).
                    this._DbCommandTimeout = Convert.ToInt32(timeoutStr);
                }

                return this._DbCommandTimeout;
            }
        }

        /// <summary>
        /// Datenbanksperre Timeout. Beschreibt nach wievielen Sekunden eine Datenbanksperre vom aktuellen Server gelöscht wird
        /// </summary>
        public int DbLockTimeout
        {
            get
            {
                if (this._DbLockTimeout == -1)
                {
                    string timeoutStr = null;
                    GetProperty(ref timeoutStr, this.DatenIni, _DATEN_DATEN_SECTION, _DATEN_LOCKTIMEOUT_KEY, LegacySrpIniDefaultValues.DBLOCKTIMEOUT.ToString(), false);
                    // Same steps, with the default DBLOCKTIMEOUT (180).
                    this._DbLockTimeout = Convert.ToInt32(timeoutStr);
                }

                return this._DbLockTimeout;
            }
        }

        private string _DbName;
        /// <summary>
        /// DATABASE
        /// </summary>
        /// <value>The name of the database.</value>
        public string DbName
        {
            get
            {
                // A name rather than a folder, so no separator; a null default leaves it uncached
                // when the entry is missing.
                return GetProperty(ref this._DbName, this.DatenIni, _DATEN_RELATIV_SECTION, _DATEN_DATABASE_KEY, null, false);
            }
        }

        private string _BereichSteuern;
        /// <summary>
        /// BerST
        /// </summary>
        /// <value>The bereich dateien fuer steuern.</value>
        public string BereichSteuern
        {
            // The default "BerSt" differs in case from the key "BerST"; a missing entry yields
            // "BerSt" plus a separator.
            get { return GetProperty(ref this._BereichSteuern, this.DatenIni, _DATEN_RELATIV_SECTION, _DATEN_BERST_KEY, LegacySrpIniDefaultValues.BERST, true); }
        }

        private string _Doku;
        /// <summary>
        /// Doku
        /// </summary>
        /// <value>The doku.</value>
        public string Doku
        {
            get { return GetProperty(ref this._Doku, this.DatenIni, _DATEN_RELATIV_SECTION, _DATEN_DOKU_KEY, _DATEN_DOKU_KEY, true); }
        }

        private string _Elster;
        /// <summary>
        /// Elster
        /// </summary>
        /// <value>The elster.</value>
        public string Elster
        {
            get { return GetProperty(ref this._Elster, this.DatenIni, _DATEN_RELATIV_SECTION, _DATEN_ELSTER_KEY, _DATEN_ELSTER_KEY, true); }
        }

        private string _GDPDU;
        /// <summary>
        /// GDPdU
        /// </summary>
        /// <value>The gdpd u.</value>
        public string GDPDU
        {
            get { return GetProperty(ref this._GDPDU, this.DatenIni, _DATEN_RELATIV_SECTION, _DATEN_GDPDU_KEY, _DATEN_GDPDU_KEY, true); }
        }

        private string _Lst;
        /// <summary>
        /// LST
        /// </summary>
        /// <value>The LST.</value>
        public string Lst
        {
            get { return GetProperty(ref this._Lst, this.DatenIni, _DATEN_RELATIV_SECTION, _DATEN_LST_KEY, _DATEN_LST_KEY, true); }
        }

        private string _MtaSap;
        /// <summary>
        /// MTASAP
        /// </summary>
        /// <value>The name of the mta sap.</value>
        public string MtaSap
        {
            get { return GetProperty(ref this._MtaSap, this.DatenIni, _DATEN_RELATIV_SECTION, _DATEN_MTASAP_KEY, LegacySrpIniDefaultValues.MTASAP, true); }
        }

        private string _PrimaNota;
        /// <summary>
        /// Prima
        /// </summary>
        /// <value>The prima nota.</value>
        public string PrimaNota
        {
            get { return GetProperty(ref this._PrimaNota, this.DatenIni, _DATEN_RELATIV_SECTION, _DATEN_PRIMA_KEY, _DATEN_PRIMA_KEY, true); }
        }

        private string _RechnendeAnlagen;
        /// <summary>
        /// RA
        /// </summary>
        /// <value>The rechnende anlagen.</value>
        public string RechnendeAnlagen
        {
            // The default "RechAnl" differs from the key "RA".
            get { return GetProperty(ref this._RechnendeAnlagen, this.DatenIni, _DATEN_RELATIV_SECTION, _DATEN_RECHANL_KEY, LegacySrpIniDefaultValues.RA, true); }
        }

        private string _Transfer;
        /// <summary>
        /// Transfer
        /// </summary>
        /// <value>The transfer.</value>
        public string Transfer
        {
            get { return GetProperty(ref this._Transfer, this.DatenIni, _DATEN_RELATIV_SECTION, _DATEN_TRANSFER_KEY, _DATEN_TRANSFER_KEY, true); }
        }

        private string _TransferSave;
        /// <summary>
        /// TransferSave
        /// </summary>
        /// <value>The transfer save.</value>
        public string TransferSave
        {
            get { return GetProperty(ref this._TransferSave, this.DatenIni, _DATEN_RELATIV_SECTION, _DATEN_TRANSFERSAVE_KEY, _DATEN_TRANSFERSAVE_KEY, true); }
        }

        private string _UpdateLog;
        /// <summary>
        /// UpdateLog
        /// </summary>
        /// <value>The update log.</value>
        public string UpdateLog
        {
            get { return GetProperty(ref this._UpdateLog, this.DatenIni, _DATEN_RELATIV_SECTION, _DATEN_UPDATELOG_KEY, _DATEN_UPDATELOG_KEY, true); }
        }

        private string _Vorlagen;
        /// <summary>
        /// Vorlagen
        /// </summary>
        /// <value>The vorlagen.</value>
        public string Vorlagen
        {
            get { return GetProperty(ref this._Vorlagen, this.DatenIni, _DATEN_RELATIV_SECTION, _DATEN_VORLAGEN_KEY, _DATEN_VORLAGEN_KEY, true); }
        }

        private string _WebDokumente;
        /// <summary>
        /// WebDokumente
        /// </summary>
        /// <value>The web dokumente.</value>
        public string WebDokumente
        {
            get { return GetProperty(ref this._WebDokumente, this.DatenIni, _DATEN_RELATIV_SECTION, _DATEN_WEBDOKUMENTE_KEY, _DATEN_WEBDOKUMENTE_KEY, true); }
        }

        private string _WiederderkehrendeBuchungen;
        /// <summary>
        /// WiBu
        /// </summary>
        /// <value>The wiederderkehrende buchungen.</value>
        public string WiederderkehrendeBuchungen
        {
            // The default is "WiederBuchungen", not the key "WiBu".
            get { return GetProperty(ref this._WiederderkehrendeBuchungen, this.DatenIni, _DATEN_RELATIV_SECTION, _DATEN_WIBU_KEY, LegacySrpIniDefaultValues.WIBU, true); }
        }

        private string _Xenon;
        /// <summary>
        /// Xenon
        /// </summary>
        /// <value>The xenon.</value>
        public string Xenon
        {
            // The only property that reads the LIZENZ section; it is not a folder and has a null
            // default.
            get { return GetProperty(ref this._Xenon, this.DatenIni, _DATEN_LIZENZ_SECTION, _DATEN_XENON_KEY, null, false); }
        }

        #endregion

        private string _ProduktinformationenPfad;
        /// <summary>
        /// Gets the "Produktinformationen" path.
        /// </summary>
        /// <value>The "Produktinformationen" path.</value>
        public string ProduktinformationenPfad
        {
            get
            {
                // Uses IsNullOrEmpty rather than null, so an empty cached value is also
                // recomputed.
                if (string.IsNullOrEmpty(this._ProduktinformationenPfad))
                {
                    // Example: BewegungsdatenPfad C:\Daten\ plus _Info\Produktinformation gives
                    // C:\Daten\_Info\Produktinformation. Unlike GetProperty's folder values, no
                    // trailing separator is added.
                    this._ProduktinformationenPfad = System.IO.Path.Combine(this.BewegungsdatenPfad, LegacySrpIniDefaultValues.PFLEGESCHREIBEN);
                }

                return this._ProduktinformationenPfad;
            }
        }

        /// <summary>
        /// Pfad der Ini-Datei.
        /// </summary>
        /// <value>The _ SRP ini filename.</value>
        public string SrpIniPfad
        {
            // Fixed when the instance is constructed; it does not depend on any INI content.
            get { return this._SRP_INI_FILENAME; }
        }

        #region Helper-Functions

        /// <summary>
        /// Shared reader for all INI-backed properties. It fills the caller's cache field by ref
        /// and returns it, so the first successful non-null read is kept for the life of the
        /// instance.
        /// </summary>
        private static string GetProperty(ref string property, Daltetec.Rewe.Shared.Legacy.Common.IniFileWrapper iniFileWrapper, string section, string key, string defaultValue, bool isFolderName)
        {
            // A non-null cached value skips the file entirely. A null result (missing key with a
            // null default) is not cached, so the next access reads again.
            if (property == null)
            {
                try
                {
                    property = iniFileWrapper.GetIniValue(section, key, defaultValue);

                    // Example: "C:\Daten" becomes "C:\Daten\"; "C:\Daten\" is left unchanged. Null
                    // values and non-folder values are never altered.
                    if (isFolderName && property != null && !(property.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())))
                    {
                        property += System.IO.Path.DirectorySeparatorChar;
                    }
                }
                catch (Exception reason)
                {
                    // Any failure while reading is rethrown with the key, section and file name,
                    // keeping the original exception as the inner exception.
                    throw new ApplicationException(string.Format("Fehler beim Lesen des Keys {0} (Section {1}) in der IniDatei {2}", key, section, iniFileWrapper.Filename), reason);
                }
            }

            return property;
        }

        #region TampaSettingsWrapper

        /// <summary>
        /// Static and shared by all instances; initialized once, before the instance field
        /// initializer that calls DravabexIniPath.
        /// </summary>
        private static TampaSettingsWrapper _Settings = new TampaSettingsWrapper();

        /// <summary>
        /// Wrapper um die Klasse Basis.Tools.TampaSettings durch Reflection zu laden.
        /// (Dies ist erforderlich, da die ShellClient dependencies innerhalb der Tampa-Assemblies hat.)
        /// </summary>
        private class TampaSettingsWrapper
        {
            /// <summary>
            /// Typed as dynamic, so its members are bound at runtime; a member absent on the loaded
            /// type surfaces as a RuntimeBinderException at first use.
            /// </summary>
            private dynamic _TampaSetting;

            public string CommonApplicationDataPath
            {
                get { return _TampaSetting.CommonApplicationDataPath; }
                set { _TampaSetting.CommonApplicationDataPath = value; }
            }

            public string PersonalDataPath
            {
                get { return _TampaSetting.PersonalDataPath; }
                set { _TampaSetting.PersonalDataPath = value; }
            }

            public TampaSettingsWrapper()
            {
                // Probes the folder of this assembly first, then its Assemblies subfolder.
                var dir = Path.GetDirectoryName(GetType().Assembly.Location);
                var assemblyFile = Path.Combine(dir, "Basis.Tools.dll");
                if (!File.Exists(assemblyFile))
                    assemblyFile = Path.Combine(dir, "Assemblies", "Basis.Tools.dll");
                if (File.Exists(assemblyFile))
                {
                    var assembly = System.Reflection.Assembly.LoadFile(assemblyFile);
                    // Assembly.GetType returns null for an unknown type name, and
                    // Activator.CreateInstance then throws ArgumentNullException.
                    var type = assembly.GetType("Basis.Tools.TampaSettings");
                    _TampaSetting = Activator.CreateInstance(type);
                }
                else
                {
                    // assemblyFile was reassigned, so the message names the Assemblies subfolder
                    // path, the second location probed.
                    throw new DaltetecException("Die Datei {0} wurde nicht gefunden. Bitte führen Sie Setup erneut aus.".FormatWith(assemblyFile));
                }
            }

            public string DravabexIniPath()
            {
                // The dynamic result is converted to string at the return.
                return _TampaSetting.DravabexIniPath();
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
