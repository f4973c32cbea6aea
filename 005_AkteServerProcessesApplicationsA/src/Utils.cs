using System.Collections.Generic;
using System.Linq;

namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
    static class Utils
    {
        /// <summary>
        /// Client numbers as they are, office numbers with a leading "K", comma separated.
        /// Example: clients 10, 12 and office 1 give "10, 12, K1".
        /// </summary>
        internal static string ConvertMandantNrnToString(List<int> mandantNrn, List<int> kanzleiNrn)
        {
            return string.Join(", ", mandantNrn.Select(n => n.ToString()).Concat(kanzleiNrn.Select(n => "K" + n)));
        }
    }
}
