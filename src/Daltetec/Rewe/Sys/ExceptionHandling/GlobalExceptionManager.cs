using System;
using System.Diagnostics;

namespace Daltetec.Rewe.Sys.ExceptionHandling
{
    /// <summary>
    /// Central handling of exceptions: each one is written to the trace with its source; rethrow
    /// hands it on to the caller afterwards.
    /// </summary>
    public class GlobalExceptionManager
    {
        public static GlobalExceptionManager Instance { get; } = new GlobalExceptionManager();

        public void HandleException(Exception exception, string source, bool rethrow)
        {
            Trace.TraceError("{0}: {1}", source, exception);
            if (rethrow)
                throw exception;
        }
    }
}
