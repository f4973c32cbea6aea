// Stand-in for the srvUIConst COM type library's coclass interface UIInterfaceClass (the legacy
// UI message interface: gNotify, gInstall, declared by _UIInterfaceClass).
namespace srvUIConst
{
    public interface UIInterfaceClass : _UIInterfaceClass
    {
    }
}
