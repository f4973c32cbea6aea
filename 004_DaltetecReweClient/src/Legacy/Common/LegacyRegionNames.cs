/*
 * Holds the name constant for the legacy print region.
 */
namespace Daltetec.Rewe.Client.Legacy.Common
{
    public static class LegacyRegionNames
    {
        public const string LegacyPrintRegion = "LegacyPrintRegion";
    }
}
