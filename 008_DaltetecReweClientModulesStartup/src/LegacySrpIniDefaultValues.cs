/*
 * Holds compile-time defaults for the INI lookups: relative folder names, which use backslash
 * separators and nest (MetaFile\Prot under MetaFile), and integer database timeouts.
 * LegacySrpConfiguration passes several of them as GetProperty defaults, the timeouts converted to
 * strings first. It combines HELP and PFLEGESCHREIBEN with base paths itself, and it turns the
 * folder defaults into directory paths by appending a separator.
 */
namespace Daltetec.Rewe.Client.Modules.Startup
{
    /// <summary>
    /// Diese Klasse enthält die DefaultValues der SrpNet.ini.
    /// </summary>
    public class LegacySrpIniDefaultValues
    {
        #region SRPNET.INI

        #region Section PFADE

        public const string MTA = "MetaFile";
        /// <summary>
        /// Nested under the MTA default folder; after GetProperty appends a separator the default
        /// becomes MetaFile\Prot\.
        /// </summary>
        public const string MTAPROT = @"MetaFile\Prot";
        public const string HELP = "Hilfe";
        public const string FORMULARE = "Formulare";
        public const string EXPSCRIPT = "ExpScript";
        public const string LOGFILE = "LogFile";
        #endregion

        #endregion

        #region BEWEGUNGSDATEN INI

        #region Section RELATIV

        public const string PRIMA_LOKAL = "Prima";
        public const string EXPCSV = "ExpCSV";
        /// <summary>
        /// Used as the default for the "BerST" key; the two differ in letter case.
        /// </summary>
        public const string BERST = "BerSt";
        public const string DMSTEMP = "DMSTemp";
        public const string DOKU = "Doku";
        public const string DOKU2 = "";
        public const string ELSTER = @"Elster";
        public const string LST = "LST";
        public const string MTASAP = "SAP";
        public const string PRIMA_NETZ = "Prima";
        /// <summary>
        /// Default for the "RA" key in the RELATIV section of Daten.ini.
        /// </summary>
        public const string RA = "RechAnl";
        public const string STEMPEL = "Stempeltext";
        public const string TRANSFER = "Transfer";
        public const string TRANSFERSAVE = "TransferSave";
        public const string UPDATELOG = "UpdateLog";
        public const string VORLAGEN = "Vorlagen";
        public const string VORLAGEN_ORIGINALE = @"Vorlagen Originale";
        public const string VORLAGEN_ORIGINALE_JAAB = @"Vorlagen Originale\Jahresabschluss";
        public const string WEBDOKUMENTE = "WebDokumente";
        /// <summary>
        /// Default for the "WiBu" key in the RELATIV section of Daten.ini.
        /// </summary>
        public const string WIBU = "WiederBuchungen";

        #endregion
        #region Section PFADE
        public const string PROTOKOLLE = "Protokolle";
        public const string PARAM = "Param";
        public const string SICHERUNG_AW = @"Sicherung\Auswertungsrahmen";
        public const string IMPORT_NACHBEARBEITUNG = @"Transfer\Import-Nachbearbeitung";
        /// <summary>
        /// Written as a regular string with an escaped backslash, so it holds Daten\Rating, the
        /// same form as the verbatim strings around it.
        /// </summary>
        public const string RATING = "Daten\\Rating";
        public const string SICHERUNG_KR = @"Sicherung\Kontenrahmen";
        public const string E_MAIL = @"Daten\E-Mail";
        public const string UNTERNEHMENSDIAGNOSE = @"Daten\Unternehmensdiagnose";
        public const string DOWNLOAD = @"Download";
        /// <summary>
        /// Same value as PRODUKTINFORMATIONEN; ProduktinformationenPfad combines this constant with
        /// the data folder.
        /// </summary>
        public const string PFLEGESCHREIBEN = @"_Info\Produktinformation";
        public const string SICHERUNG_ANL = @"Sicherung\Anlagevermögen";
        public const string ZM_ONLINE = @"Daten\ZM_Online";
        public const string TEXTBAUSTEINE = @"Textbausteine";
        public const string TEXTBAUSTEINE_ORIGINALE = @"Textbausteine\Originale";
        public const string BANKING_AUSZUG = @"Banking\Auszug";
        public const string BANKING_DTAUS = @"Banking\Dtaus";
        public const string BANKING_DTAUS_LOHN = @"Banking\Dtaus\Lohn";
        public const string GDPDU = @"GDPdU";  //nur für GDPdU-Prüfer
        public const string ELSTER_PLAUSI = @"Elster\Plausi";
        public const string ELSTER_ZERTIFIKATE = @"Elster\Zertifikate";
        public const string OFFENLEGUNG = @"Daten\Offenlegung";
        public const string ELSTERDATEN = @"Daten\DatenElster";
        public const string ELSTERDATEN_LOGERIC = @"Daten\DatenElster\LogEric";
        public const string ELSTERDATEN_PSE = @"Daten\DatenElster\PSE";
        public const string ELSTERDATEN_SEND = @"Daten\DatenElster\Send";
        public const string ELSTERDATEN_WORK = @"Daten\DatenElster\Work";
        #endregion
        #region Section Putzen
        #endregion
        #region Section Losheissen
        #endregion
        #region Section KriFamo
        #endregion
        #endregion
        #region SONSTIGES

        // Produktinfos 
        public const string PRODUKTINFORMATIONEN = @"_Info\Produktinformation";

        #region DEFAULT VALUES

        /// <summary>
        /// Default-Value für Datenbankverbindung Connection Timeout
        /// </summary>
        public const int DBCONNECTIONTIMEOUT = 10000;

        /// <summary>
        /// Default-Value für Datenbankabfrage Command Timeout
        /// </summary>
        public const int DBCOMMANDTIMEOUT = 10000;

        /// <summary>
        /// Default-Value für Datenbanksperre Timeout. Beschreibt nach wievielen Sekunden eine Datenbanksperre vom aktuellen Server gelöscht wird
        /// </summary>
        public const int DBLOCKTIMEOUT = 180;

        #endregion

        #endregion
    }
}
