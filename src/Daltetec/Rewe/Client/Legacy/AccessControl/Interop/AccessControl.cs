using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Rewe.Client.Legacy.Common.Helpers;
using srvBRRechte;

namespace Daltetec.Rewe.Client.Legacy.AccessControl.Interop
{
    public interface IAccessControl
    {
        void Initialize();
    }

    /// <summary>The legacy access control: the rights server (BRRechte) of this process.</summary>
    public class AccessControl : IAccessControl
    {
        private SingleComInstance<BRRechteClassClass> _Rechte;

        /// <summary>Holds the rights server for the lifetime of the access control.</summary>
        public void Initialize()
        {
            if (_Rechte == null)
                _Rechte = new SingleComInstance<BRRechteClassClass>();
        }
    }

    public static class UserRightsService
    {
        /// <summary>Loads the access rights of the time recording into the rights server.</summary>
        public static void InitUserRights(VersionPoco version)
        {
            using (var rechte = new SingleComInstance<BRRechteClassClass>())
                rechte.Instance.InitUserRights();
        }
    }
}
