// Stand-in for the srvBRGlobal COM server's global object (Interop.srvBRGlobal.BRGlobalClassClass);
// 004 only creates and releases it.
namespace Interop.srvBRGlobal
{
    public class BRGlobalClassClass
    {
    }
}
