/*
 * Reads path, version and database timeout settings lazily from two INI files and caches each
 * value on first access. The first file is the one whose path TampaSettings.DravabexIniPath gives.
 * The second, Daten.ini, lies in the folder that the first file's DATEN/INIDIR key names, so
 * reading any Daten.ini property first reads INIDIR. Every string property goes through
 * GetProperty, which fills its backing field once through a ref parameter, passes a default to the
 * lookup and, for folder values, appends a directory separator. The integer timeouts use -1
 * instead as their marker for a value not yet read.
 */
using System;
using System.IO;
using Basis.Tools;
using Daltetec.Rewe.Shared.Legacy.Common;
using Microsoft.Win32;

namespace Daltetec.Rewe.Client.Legacy.Common.Helpers
{
    public class SrpConfiguration
    {
        #region SRP-Section

        /// <summary>
        /// Section and key names looked up in the SRP INI file; the DATEN section here belongs to
        /// that file, not to Daten.ini.
        /// </summary>
        private const string _SRP_DATA_SECTION = "DATEN";
        private const string _SRP_PATH_SECTION = "PFADE";

        private const string _SRP_INIDIR_KEY = "INIDIR";
        private const string _SRP_MTA_KEY = "MTA";
        private const string _SRP_MTAPROT_KEY = "MTAPROT";
        private const string _SRP_HELP_KEY = "HELP";
        private const string _SRP_FORMULARE_KEY = "FORMULARE";
        private const string _SRP_EXPSCRIPT_KEY = "EXPSCRIPT";
        private const string _SRP_LOGFILE_KEY = "LOGFILE";
        private const string _SRP_EXPCSV_KEY = "ExpCSV";

        private const string _SRP_DMS_SECTION = "DMS";
        private const string _SRP_DMS_CLASSNAME_KEY = "ClassName";

        private const string _SRP_ENTWICKLUNG_SECTION = "ENTWICKLUNG";
        private const string _SRP_ENTWICKLUNG_STANDARD = "STANDARD";

        #endregion SRP-Section

        #region Daten-Section

        /// <summary>
        /// Section and key names looked up in Daten.ini; most keys of the RELATIV section hold
        /// folder names that are returned with a trailing separator.
        /// </summary>
        private const string _DATEN_VERSION_SECTION = "VERSION";
        private const string _DATEN_DATEN_SECTION = "DATEN";
        private const string _DATEN_RELATIV_SECTION = "RELATIV";
        private const string _DATEN_LIZENZ_SECTION = "LIZENZ";

        private const string _DATEN_BEWDATVERSION_KEY = "BEWDATVER";
        private const string _DATEN_LIZENZ_KEY = "LIZENZNEHMER";
        private const string _DATEN_DBVERSION_KEY = "DBVERSION";
        private const string _DATEN_PROVIDERTYP_KEY = "Providertyp";
        private const string _DATEN_CONNECTIONTIMEOUT_KEY = "ConnectionTimeout";
        private const string _DATEN_COMMANDTIMEOUT_KEY = "CommandTimeout";
        private const string _DATEN_LOCKTIMEOUT_KEY = "LockTimeout";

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

        #endregion Daten-Section

        /// <summary>
        /// File name joined to BewegungsdatenPfad to locate the second INI file.
        /// </summary>
        private const string _DATEN_INI_FILENAME = "Daten.ini";

        /// <summary>
        /// An instance field initializer, so the SRP INI path is computed when each object is built
        /// and fixed for its lifetime. _Settings below is one static instance shared by all
        /// objects, used for HelpPfad and the log file default.
        /// </summary>
        private readonly string _SRP_INI_FILENAME = new TampaSettings().DravabexIniPath();
        private static TampaSettings _Settings = new TampaSettings();
        /// <summary>
        /// Both wrappers are created on first use by SrpIni and DatenIni and reused afterwards.
        /// </summary>
        private IniFileWrapper _SrpIni;
        private IniFileWrapper _DatenIni;
        private string _DatenIniFilename;


        //Werte die aus der Srp.Ini und Daten.ini kommen
        private string _Bewegungsdaten;
        private string _MTA;
        private string _MTAProt;
        private string _Help;
        private string _Formular;
        private string _ExportScript; 
        private string _LogFile;
        private string _Export;
        
        /// <summary>
        /// -1 marks a timeout as not read yet, so a stored value of -1 is read again on each
        /// access.
        /// </summary>
        private int _DbConncectionTimeout = -1;
        private int _DbCommandTimeout = -1;
        private int _DbLockTimeout = -1;

        private string _DmsClassname;
        private string _EntwicklungStandard;

        private string _BewegungsDatenVersion;
        private string _DbVersion;               
        private string _LizenzString;

        private string _DbName;
        private string _BereichSteuern;
        private string _Doku;
        private string _Elster;
        private string _GDPDU;
        private string _Lst;
        private string _MtaSap;
        private string _PrimaNota;
        private string _RechnendeAnlagen;
        private string _Transfer;
        private string _TransferSave;
        private string _UpdateLog;
        private string _Vorlagen;
        private string _WebDokumente;
        private string _WiederderkehrendeBuchungen;
        private string _Xenon;
        private string _ProduktinformationenPfad;

       
        #region EigeneProperties

        internal IniFileWrapper SrpIni
        {
            get
            {
                if (_SrpIni is null)
                {
                    _SrpIni = new IniFileWrapper(_SRP_INI_FILENAME);
                }
                return _SrpIni;
            }
        }

        internal IniFileWrapper DatenIni
        {
            get
            {
                if (_DatenIni is null)
                {
                    _DatenIni = new IniFileWrapper(DatenIniFilename);
                }
                return _DatenIni;
            }
        }

        /// <summary>
        /// Needs BewegungsdatenPfad, which has no default: if INIDIR yields null, Path.Combine gets
        /// a null path and throws ArgumentNullException. Example: INIDIR D:\Daten is cached as
        /// D:\Daten\ and this yields D:\Daten\Daten.ini.
        /// </summary>
        internal string DatenIniFilename
        {
            get
            {
                if (_DatenIniFilename is null)
                {
                    _DatenIniFilename = Path.Combine(BewegungsdatenPfad, _DATEN_INI_FILENAME);
                }
                return _DatenIniFilename;
            }
        }

        #endregion EigeneProperties

        #region SRP-Properties

        /// <summary>
        /// Folder values from the SRP INI file, each ending in a directory separator. The defaults
        /// are bare relative names from SrpIniDefaultValues, so MTAPROT falling back to its default
        /// gives MetaFile\Prot\.
        /// </summary>
        public string BewegungsdatenPfad => GetProperty(ref _Bewegungsdaten, SrpIni, _SRP_DATA_SECTION, _SRP_INIDIR_KEY, null, true);
        public string MtaPfad => GetProperty(ref _MTA, SrpIni, _SRP_PATH_SECTION, _SRP_MTA_KEY, SrpIniDefaultValues.MTA, true);
        public string MTAProtPfad => GetProperty(ref _MTAProt, SrpIni, _SRP_PATH_SECTION, _SRP_MTAPROT_KEY, SrpIniDefaultValues.MTAPROT, true);
        /// <summary>
        /// Not read from the INI file, not cached and not given a trailing separator: always the
        /// common application data folder joined with Hilfe.
        /// </summary>
        public string HelpPfad => Path.Combine(_Settings.CommonApplicationDataPath, SrpIniDefaultValues.HELP);
        public string FormularPfad => GetProperty(ref _Formular, SrpIni, _SRP_PATH_SECTION, _SRP_FORMULARE_KEY, SrpIniDefaultValues.FORMULARE, true);
        public string ExportScriptPfad => GetProperty(ref _ExportScript, SrpIni, _SRP_PATH_SECTION, _SRP_EXPSCRIPT_KEY, SrpIniDefaultValues.EXPSCRIPT, true);
        /// <summary>
        /// This default is an absolute path, the personal data folder joined with LogFile.
        /// Arguments are evaluated before GetProperty checks its cache, so the default is computed
        /// again on every access even after the value is cached.
        /// </summary>
        public string LogFilePfad => GetProperty(ref _LogFile, SrpIni, _SRP_PATH_SECTION, _SRP_LOGFILE_KEY, Path.Combine(_Settings.PersonalDataPath, SrpIniDefaultValues.LOGFILE), true);
        /// <summary>
        /// The default is the text ExpCSV, the same as the key name.
        /// </summary>
        public string ExportPfad => GetProperty(ref _Export, SrpIni, _SRP_PATH_SECTION, _SRP_EXPCSV_KEY, _SRP_EXPCSV_KEY, true);
        /// <summary>
        /// Plain values without separator: DmsClassname defaults to an empty string,
        /// EntwicklungStandard to "0".
        /// </summary>
        public string DmsClassname => GetProperty(ref _DmsClassname, SrpIni, _SRP_DMS_SECTION, _SRP_DMS_CLASSNAME_KEY, string.Empty, false);
        public string EntwicklungStandard => GetProperty(ref _EntwicklungStandard, SrpIni, _SRP_ENTWICKLUNG_SECTION, _SRP_ENTWICKLUNG_STANDARD, "0", false);

        #endregion SRP-Properties

        #region DatenIni
        
        #region Version
        /// <summary>
        /// Version and licence texts have no default, so each may be null when Daten.ini yields no
        /// value for the key.
        /// </summary>
        public string BewegungsDatenVersion => GetProperty(ref _BewegungsDatenVersion, DatenIni, _DATEN_VERSION_SECTION, _DATEN_BEWDATVERSION_KEY, null, false);
        public string DbVersion => GetProperty(ref _DbVersion, DatenIni, _DATEN_VERSION_SECTION, _DATEN_DBVERSION_KEY, null, false);
        public string LizenzString => GetProperty(ref _LizenzString, DatenIni, _DATEN_VERSION_SECTION, _DATEN_LIZENZ_KEY, null, false);

        /// <summary>
        /// Reads the string into a local variable, so only the parsed number is cached.
        /// Convert.ToInt32 turns a null string into 0 and throws FormatException on non-numeric
        /// text. The default 10000 comes from SrpIniDefaultValues and no lower bound is applied
        /// here.
        /// </summary>
        public int DbConncectionTimeout
        {
            get
            {
                if (_DbConncectionTimeout == -1)
                {
                    string timeOut = null;
                    GetProperty(ref timeOut, DatenIni, _DATEN_DATEN_SECTION, _DATEN_CONNECTIONTIMEOUT_KEY, SrpIniDefaultValues.DBCONNECTIONTIMEOUT.ToString(), false);
                    _DbConncectionTimeout = Convert.ToInt32(timeOut);
                }
                return _DbConncectionTimeout;
            }
        }

        /// <summary>
        /// Same pattern as DbConncectionTimeout, with the default 10000.
        /// </summary>
        public int DbCommandTimeout
        {
            get
            {
                if (_DbCommandTimeout == -1)
                {
                    string timeOut = null;
                    GetProperty(ref timeOut, DatenIni, _DATEN_DATEN_SECTION, _DATEN_COMMANDTIMEOUT_KEY, SrpIniDefaultValues.DBCOMMANDTIMEOUT.ToString(), false);
                    _DbCommandTimeout = Convert.ToInt32(timeOut);
                }
                return _DbCommandTimeout;
            }
        }

        /// <summary>
        /// Same pattern as DbConncectionTimeout, with the default 180.
        /// </summary>
        public int DbLockTimeout
        {
            get
            {
                if (_DbLockTimeout == -1)
                {
                    string timeOut = null;
                    GetProperty(ref timeOut, DatenIni, _DATEN_DATEN_SECTION, _DATEN_LOCKTIMEOUT_KEY, SrpIniDefaultValues.DBLOCKTIMEOUT.ToString(), false);
                    _DbLockTimeout = Convert.ToInt32(timeOut);
                }
                return _DbLockTimeout;
            }
        }

        #endregion Version

        #region Relativ

        /// <summary>
        /// DbName has no default and no separator. The other values are relative folder names
        /// returned as read, not joined to BewegungsdatenPfad; BerST falling back to its default
        /// gives BerSt\.
        /// </summary>
        public string DbName => GetProperty(ref _DbName, DatenIni, _DATEN_RELATIV_SECTION, _DATEN_DATABASE_KEY, null, false);
        public string BereichSteuern => GetProperty(ref _BereichSteuern, DatenIni, _DATEN_RELATIV_SECTION, _DATEN_BERST_KEY, SrpIniDefaultValues.BERST, true);
        public string Doku => GetProperty(ref _Doku, DatenIni, _DATEN_RELATIV_SECTION, _DATEN_DOKU_KEY, SrpIniDefaultValues.DOKU, true);
        public string Elster => GetProperty(ref _Elster, DatenIni, _DATEN_RELATIV_SECTION, _DATEN_ELSTER_KEY, SrpIniDefaultValues.ELSTER, true);
        public string GDPDU => GetProperty(ref _GDPDU, DatenIni, _DATEN_RELATIV_SECTION, _DATEN_GDPDU_KEY, SrpIniDefaultValues.GDPDU, true);
        public string Lst => GetProperty(ref _Lst, DatenIni, _DATEN_RELATIV_SECTION, _DATEN_LST_KEY, SrpIniDefaultValues.LST, true);
        public string MtaSap => GetProperty(ref _MtaSap, DatenIni, _DATEN_RELATIV_SECTION, _DATEN_MTASAP_KEY, SrpIniDefaultValues.MTASAP, true);
        public string PrimaNota => GetProperty(ref _PrimaNota, DatenIni, _DATEN_RELATIV_SECTION, _DATEN_PRIMA_KEY, SrpIniDefaultValues.PRIMA_NETZ, true);
        public string RechnendeAnlagen => GetProperty(ref _RechnendeAnlagen, DatenIni, _DATEN_RELATIV_SECTION, _DATEN_RECHANL_KEY, SrpIniDefaultValues.RA, true);
        public string Transfer => GetProperty(ref _Transfer, DatenIni, _DATEN_RELATIV_SECTION, _DATEN_TRANSFER_KEY, SrpIniDefaultValues.TRANSFER, true);
        public string TransferSave => GetProperty(ref _TransferSave, DatenIni, _DATEN_RELATIV_SECTION, _DATEN_TRANSFERSAVE_KEY, SrpIniDefaultValues.TRANSFERSAVE, true);
        public string UpdateLog => GetProperty(ref _UpdateLog, DatenIni, _DATEN_RELATIV_SECTION, _DATEN_UPDATELOG_KEY, SrpIniDefaultValues.UPDATELOG, true);
        public string Vorlagen => GetProperty(ref _Vorlagen, DatenIni, _DATEN_RELATIV_SECTION, _DATEN_VORLAGEN_KEY, SrpIniDefaultValues.VORLAGEN, true);
        public string WebDokumente => GetProperty(ref _WebDokumente, DatenIni, _DATEN_RELATIV_SECTION, _DATEN_WEBDOKUMENTE_KEY, SrpIniDefaultValues.WEBDOKUMENTE, true);
        public string WiederderkehrendeBuchungen => GetProperty(ref _WiederderkehrendeBuchungen, DatenIni, _DATEN_RELATIV_SECTION, _DATEN_WIBU_KEY, SrpIniDefaultValues.WIBU, true);

        #endregion Relativ

        #region Lizenz

        /// <summary>
        /// Licence value without default or separator; may be null.
        /// </summary>
        public string Xenon => GetProperty(ref _Xenon, DatenIni, _DATEN_LIZENZ_SECTION, _DATEN_XENON_KEY, null, false);

        #endregion Lizenz
        #endregion DatenIni

        /// <summary>
        /// Cached on IsNullOrEmpty rather than on null. With BewegungsdatenPfad D:\Daten\ this
        /// gives D:\Daten\_Info\Produktinformation, without the trailing separator the folder
        /// properties get.
        /// </summary>
        public string ProduktinformationenPfad
        {
            get
            {
                if (string.IsNullOrEmpty(_ProduktinformationenPfad))
                {
                    _ProduktinformationenPfad = Path.Combine(BewegungsdatenPfad, @"_Info\Produktinformation");
                }
                return _ProduktinformationenPfad;
            }
        }

        #region GetProperty

        /// <summary>
        /// Methode, um Key-Properties zu bestimmen
        /// </summary>
        /// <param name="property">Das Property, z.B. _MtaPfad, etc.</param>
        /// <param name="iniFileWrapper">Der IniFileWrapper, der die Werte für die SRP.Ini oder die Daten.ini enthält.</param>
        /// <param name="section">Die Section in der der Key liegt.</param>
        /// <param name="key">Der Key (Schlüssel), der gesucht wird.</param>
        /// <param name="defaultValue">Ein Standardwert, wenn der Key nicht gefunden wird bzw. kein Wert drin steht.</param>
        /// <param name="isFolderName">Wenn angegeben, ob das Ergebis mit einem Dateiseparator aufzufüllen ist.</param>
        private static string GetProperty(ref string property, IniFileWrapper iniFileWrapper, string section, string key, string defaultValue, bool isFolderName)
        {
            // Only a null field triggers a read, so an empty string from the file is cached and
            // returned as is. An empty folder value becomes a lone separator.
            if (property is null)
            {
                try
                {
                    // Writes the result straight into the caller's backing field through ref; this
                    // fills the property cache.
                    property = iniFileWrapper.GetIniValue(section, key, defaultValue);
                    if (isFolderName && property != null)
                    {
                        // Example: Formulare becomes Formulare\ while C:\Daten\ is left unchanged.
                        if (!property.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        {
                            property += Path.DirectorySeparatorChar;
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Any failure in the lookup is rethrown as ApplicationException naming key,
                    // section and file, with the original exception as the inner one.
                    throw new ApplicationException($"Fehler beim Lesen des Keys {key} (Section {section}) in der IniDatei {iniFileWrapper.Filename}", exception);
                }
            }

            // Null when the key has no value and no default was given.
            return property;
        }

        #endregion GetProperty




    }
}
