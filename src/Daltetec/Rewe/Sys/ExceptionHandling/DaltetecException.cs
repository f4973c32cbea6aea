/*
 * An Exception type that takes only a message.
 */
using System;

namespace Daltetec.Rewe.Sys.ExceptionHandling
{
    public class DaltetecException : Exception
    {
        public DaltetecException(string message) : base(message)
        {
        }
    }
}
