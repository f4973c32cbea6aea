// Stand-in for the srvBS COM server's BSTools class (Interop.srvBS): the DRAVABEX ini file
// (appSettings "DravabexIni"), reading its entries, and the numbered paths of its section [Pfade]
// ("35=<mail data directory, ending with a separator>").
using System;
using System.Configuration;
using System.IO;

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
            if (!File.Exists(datei))
                return string.Empty;
            var inSection = false;
            foreach (var raw in File.ReadAllLines(datei))
            {
                var line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), sektion, StringComparison.OrdinalIgnoreCase);
                else if (inSection && line.IndexOf('=') > 0 &&
                         string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), eintrag, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(line.IndexOf('=') + 1).Trim();
            }
            return string.Empty;
        }
    }
}
