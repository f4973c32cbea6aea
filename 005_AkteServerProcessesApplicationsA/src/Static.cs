/*
 * Shared helpers for this namespace: a trace source for its logging and a reader helper that maps
 * SQL NULL to a null DateTime.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;

namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
    static class Static
    {
        /// <summary>
        /// Trace source named after this namespace.
        /// </summary>
        internal static readonly TraceSource Trace = new TraceSource("Akte.ServerProcesses.Applications.AutoAufgaben");

        internal static DateTime? NullableDateTime(SqlDataReader reader, int index)
        {
            // IsDBNull is checked first because GetDateTime throws on a NULL column.
            return reader.IsDBNull(index) ? (DateTime?)null : reader.GetDateTime(index);
        }
    }
}
