// Stand-in for the srvBS COM server's coclass interface BSGlobalClass (Interop.srvBS); "new"
// creates the BSGlobalClassClass stand-in.
using System.Runtime.InteropServices;

namespace Interop.srvBS
{
    [ComImport, Guid("5D1C2B61-3F0E-4C57-9A36-0B8E63B1A4C2"), CoClass(typeof(BSGlobalClassClass))]
    public interface BSGlobalClass
    {
        int BS_plMitIdLogin { get; }
    }
}
