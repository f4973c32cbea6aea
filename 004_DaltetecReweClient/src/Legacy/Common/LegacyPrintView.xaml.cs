/*
 * Code-behind for the print view; its constructor adds nothing to ViewBase2.
 */
using Daltetec.Rewe.Client.Core.Infrastructure;
using Daltetec.Framework.Client.Core.Infrastructure;

namespace Daltetec.Rewe.Client.Legacy.Common
{
    public partial class LegacyPrintView : ViewBase2
    {
        public LegacyPrintView()
        {
        }
    }
}
