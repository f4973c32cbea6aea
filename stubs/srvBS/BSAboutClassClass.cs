// Stand-in for the srvBS COM server's about object (Interop.srvBS.BSAboutClassClass): the ready
// flags and their texts, as the update service leaves them in the DRAVABEX ini (appSettings
// "DravabexIni"), section [Update]: a flag is set when its text is there (StammdatBereit,
// UpdateBereit with UpdateBereit2, DVDBereit); DVDOnline is the text of a DVD that is not ready
// but can be had online.
using Basis.Tools;
using Daltetec.Rewe.Shared.Legacy.Common;

namespace Interop.srvBS
{
    public class BSAboutClassClass : BSAboutClass
    {
        public bool gbStammdatBereit(ref string text)
        {
            text = Read("StammdatBereit");
            return text.Length > 0;
        }

        public bool gbUpdateBereit(ref string text, ref string text2)
        {
            text = Read("UpdateBereit");
            text2 = Read("UpdateBereit2");
            return text.Length > 0;
        }

        public bool gbDVDBereit(ref string text)
        {
            text = Read("DVDBereit");
            if (text.Length > 0)
                return true;
            text = Read("DVDOnline");
            return false;
        }

        private static string Read(string key)
        {
            return new IniFileWrapper(new TampaSettings().DravabexIniPath()).GetIniValue("Update", key, string.Empty);
        }
    }
}
