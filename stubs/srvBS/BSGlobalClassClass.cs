// Stand-in for the srvBS COM server's global object BSGlobalClassClass (Interop.srvBS): the id of
// the logged-in employee, as the login leaves it in the DRAVABEX ini (appSettings "DravabexIni"),
// section [Login], key MitId; 0 when nobody is logged in.
using Basis.Tools;
using Daltetec.Rewe.Shared.Legacy.Common;

namespace Interop.srvBS
{
    public class BSGlobalClassClass : BSGlobalClass
    {
        public int BS_plMitIdLogin
        {
            get
            {
                int mitId;
                int.TryParse(Ini.GetIniValue("Login", "MitId"), out mitId);
                return mitId;
            }
        }

        private static IniFileWrapper Ini
        {
            get { return new IniFileWrapper(new TampaSettings().DravabexIniPath()); }
        }
    }
}
