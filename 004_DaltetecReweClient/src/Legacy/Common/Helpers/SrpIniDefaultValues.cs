/*
 * Collects default relative folder names and timeout numbers for the legacy INI settings.
 * SrpConfiguration passes many of them to its lookups as fallbacks and appends a directory
 * separator to the folder names. Nested paths are built by joining constants with a hard-coded
 * backslash, so they keep Windows-style separators whatever Path.DirectorySeparatorChar is.
 */
namespace Daltetec.Rewe.Client.Legacy.Common.Helpers
{
    public class SrpIniDefaultValues
    {
        public const string MTA = "MetaFile";
        /// <summary>
        /// Composed at compile time as MetaFile\Prot.
        /// </summary>
        public const string MTAPROT = MTA + @"\Prot";
        public const string HELP = "Hilfe";
        public const string FORMULARE = "Formulare";
        public const string EXPSCRIPT = "ExpScript";
        public const string LOGFILE = "LogFile";
        /// <summary>
        /// PRIMA_LOKAL and PRIMA_NETZ share the value Prima; SrpConfiguration.PrimaNota uses
        /// PRIMA_NETZ.
        /// </summary>
        public const string PRIMA_LOKAL = "Prima";
        public const string EXPCSV = "ExpCSV";

        public const string BERST = "BerSt";
        public const string DMSTEMP = "DMSTemp";
        public const string DOKU = "Doku";
        public const string DOKU2 = "";
        public const string ELSTER = "Elster";
        public const string LST = "LST";
        public const string MTASAP = "SAP";
        public const string PRIMA_NETZ = "Prima";
        public const string RA = "RechAnl";
        public const string STEMPEL = "Stempeltext";
        public const string TRANSFER = "Transfer";
        public const string TRANSFERSAVE = "TransferSave";
        public const string UPDATELOG = "UpdateLog";
        public const string VORLAGEN = "Vorlagen";

        //Die Begriffe für vorlagen anders öffnen (Akte, Abschluß)
        public const string VORLAGEN_ORIGINALE = "Vorlagen Originale";

        /// <summary>
        /// Composed as Vorlagen Originale\Jahresabschluss.
        /// </summary>
        public const string VORLAGEN_ORIGINALE_JAAB = VORLAGEN_ORIGINALE + @"\Jahresabschluss";
        public const string WEBDOKUMENTE = "WebDokumente";
        public const string WIBU = "WiederBuchungen";
        public const string PROTOKOLLE = @"Protokolle";
        public const string PARAM = @"Param";
        public const string SICHERUNG_AW = @"Sicherung\Auswertungsrahmen";
        public const string IMPORT_NACHBEARBEITUNG = @"Transfer\Import-Nachbearbeitung";
        public const string RATING = @"Daten\Rating";
        public const string SICHERUNG_KR = @"Sicherung\Kontenrahmen";
        public const string E_MAIL = @"Daten\E-Mail";
        public const string UNTERNEHMENSDIAGNOSE = @"Daten\Unternehmensdiagnose";
        public const string DOWNLOAD = @"Download";
        /// <summary>
        /// PFLEGESCHREIBEN and PRODUKTINFORMATIONEN hold the same relative path that
        /// SrpConfiguration.ProduktinformationenPfad writes as a literal and joins to the data
        /// folder.
        /// </summary>
        public const string PFLEGESCHREIBEN = @"_Info\Produktinformation";
        public const string SICHERUNG_ANL = @"Sicherung\Anlagevermögen";
        public const string ZM_ONLINE = @"Daten\ZM_Online";

        public const string TEXTBAUSTEINE = @"Textbausteine";
        /// <summary>
        /// Composed as Textbausteine\Originale.
        /// </summary>
        public const string TEXTBAUSTEINE_ORIGINALE = TEXTBAUSTEINE + @"\Originale";
        public const string BANKING_AUSZUG = @"Banking\Auszug";
        public const string BANKING_DTAUS = @"Banking\Dtaus";
        public const string BANKING_DTAUS_LOHN = @"Banking\Dtaus\Lohn";
        public const string GDPDU = @"GDPdU";
        public const string ELSTER_PLAUSI = @"Elster\Plausi";
        public const string ELSTER_ZERTIFIKATE = @"Elster\Zertifikate";
        public const string OFFENLEGUNG = @"Daten\Offenlegung";
        public const string ELSTERDATEN = @"Daten\DatenElster";
        public const string ELSTERDATEN_LOGERIC = @"Daten\DatenElster\LogEric";
        public const string ELSTERDATEN_PSE = @"Daten\DatenElster\PSE";
        public const string ELSTERDATEN_SEND = @"Daten\DatenElster\Send";
        public const string ELSTERDATEN_WORK = @"Daten\DatenElster\Work";
        public const string PRODUKTINFORMATIONEN = @"_Info\Produktinformation";

        /// <summary>
        /// SrpConfiguration turns these into strings and uses them as defaults for the Daten.ini
        /// timeout keys. SrpIniDatabaseSettings uses its own defaults of 10, 30 and 180 instead.
        /// </summary>
        public const int DBCONNECTIONTIMEOUT = 10000;
        public const int DBCOMMANDTIMEOUT = 10000;
        public const int DBLOCKTIMEOUT = 180;
    }
}
