// Stand-in for the srvBS COM server's BSTools class (Interop.srvBS): the DRAVABEX ini file
// (appSettings "DravabexIni"), reading its entries, and the numbered paths of its section [Pfade]
// ("35=<mail data directory, ending with a separator>").
using System.Configuration;
using Daltetec.Rewe.Shared.Legacy.Common;

namespace Interop.srvBS
{
    public class BSToolsClass
    {
        public string psDravabexIni
        {
            get { return ConfigurationManager.AppSettings["DravabexIni"] ?? string.Empty; }
        }

        /// <summary>The path numbered nr in the ini's section [Pfade]; empty when there is none.</summary>
        public string get_psPfad(ref int nr, ref bool research)
        {
            string datei = psDravabexIni, sektion = "Pfade", eintrag = nr.ToString();
            return BS_gsLeseIniDatei(ref datei, ref sektion, ref eintrag);
        }

        /// <summary>The entry's value in the section of the ini file, empty when it is missing.</summary>
        public string BS_gsLeseIniDatei(ref string datei, ref string sektion, ref string eintrag)
        {
            return new IniFileWrapper(datei).GetIniValue(sektion, eintrag) ?? string.Empty;
        }
    }
}
