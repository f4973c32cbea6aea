/*
 * Holds one shared trace source, named after this assembly, used for all trace output here.
 */
using System.Reflection;

namespace SBA.Tools.Export.Resources
{
    internal static class Statics
    {
        internal static Dorrinex.Diagnostics.TraceSource Trace =
            new Dorrinex.Diagnostics.TraceSource(Assembly.GetExecutingAssembly().GetName().Name);
    }
}
