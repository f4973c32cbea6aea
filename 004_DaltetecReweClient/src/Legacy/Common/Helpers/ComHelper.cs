using System.Runtime.InteropServices;

namespace Daltetec.Rewe.Client.Legacy.Common.Helpers
{
    /// <summary>
    /// Release and hand-over of COM objects. Only runtime COM objects are released; managed objects
    /// are left to the garbage collector.
    /// </summary>
    public static class ComHelper
    {
        public static void Release(object comObject, bool finalRelease)
        {
            if (comObject == null || !Marshal.IsComObject(comObject))
                return;
            if (finalRelease)
                Marshal.FinalReleaseComObject(comObject);
            else
                Marshal.ReleaseComObject(comObject);
        }

        /// <summary>The object, or null (Nothing) for an empty variant.</summary>
        public static object GetInstanceOrNothing(object comObject)
        {
            return comObject is System.DBNull ? null : comObject;
        }
    }
}
