// Stand-in for the srvBS COM server's coclass interface BSAboutClass (Interop.srvBS): whether
// master data, an update or a DVD are ready, each with its text.
namespace Interop.srvBS
{
    public interface BSAboutClass
    {
        bool gbStammdatBereit(ref string text);
        bool gbUpdateBereit(ref string text, ref string text2);
        bool gbDVDBereit(ref string text);
    }
}
