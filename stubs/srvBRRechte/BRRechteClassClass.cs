// Stand-in for the srvBRRechte COM server's rights object (BRRechteClassClass). The rights of the
// time recording are in the COM server's own store, which is not here: loading them does nothing.
namespace srvBRRechte
{
    public class BRRechteClassClass
    {
        public void InitUserRights()
        {
        }
    }
}
