// Stand-in for the licence server behind the ILicensingService channel. No licence can be had
// here: it refuses every activity.
using Daltetec.Rewe.Shared.Core.Allgemein;

namespace LicenseServer
{
    public class LicensingService : ILicensingService
    {
        public bool CheckActivity(string activity)
        {
            return false;
        }
    }
}
