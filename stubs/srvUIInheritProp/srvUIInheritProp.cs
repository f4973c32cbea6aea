// Stand-in for the srvUIInheritProp COM type library (Interop.srvUIInheritProp): the files import
// it, but use none of its types.
namespace Interop.srvUIInheritProp
{
}
