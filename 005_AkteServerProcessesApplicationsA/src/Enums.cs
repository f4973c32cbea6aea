/*
 * Groups two enums with fixed values: task kinds numbered 0 to 8, and repeat units, where
 * Dauerhaft (0) is shown by Aufgabe.RhythmusDisplay without a count.
 */
namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
    class Enums
    {
        public Enums()
        {
        }
        public enum AufgabenArt
        {
            DateiImportAktenmanager = 0,
            BuchungenAusAOC = 1,
            CpmMonitoring = 2,
            DorrinexOnlineRights = 3,
            AkteImporter = 4,
            Devisenkurse = 5,
            PortalnachrichtenLoeschen = 6,
            MandantenImport = 7,
            SmartConnectSync = 8,

        }

        public enum Rhythmus
        {
            Dauerhaft = 0,
            Sekunden = 1,
            Minuten = 2,
            Stunden = 3,
            Tage = 4,
            Wochen = 5
        }
    }
}
