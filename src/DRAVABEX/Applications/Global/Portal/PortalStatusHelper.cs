using Basis.Tools;
using Daltetec.Rewe.Shared.Legacy.Common;

namespace DRAVABEX.Applications.Global.Portal
{
    public static class PortalStatusHelper
    {
        /// <summary>Whether the online portal is switched on: DRAVABEX ini, [Portal] Aktiviert not 0.</summary>
        public static bool PortalAktiviert()
        {
            int aktiviert;
            int.TryParse(new IniFileWrapper(new TampaSettings().DravabexIniPath()).GetIniValue("Portal", "Aktiviert"), out aktiviert);
            return aktiviert != 0;
        }
    }
}
