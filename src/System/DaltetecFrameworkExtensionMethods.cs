using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;

namespace System
{
    /// <summary>
    /// Extension methods of the framework for 'System' types.
    /// </summary>
    public static class DaltetecFrameworkExtensionMethods
    {
        /// <summary>Runs the action for each element.</summary>
        public static void AllExecute<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        /// <summary>string.Format with this string as the format.</summary>
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>True when the value equals one of the candidates.</summary>
        public static bool EqualsAny<T>(this T value, params T[] candidates)
        {
            return candidates.Contains(value);
        }

        /// <summary>The integer id that an id Guid carries in its first four bytes.</summary>
        public static int ToInteger(this Guid guid)
        {
            return BitConverter.ToInt32(guid.ToByteArray(), 0);
        }

        /// <summary>The plain text of a SecureString.</summary>
        public static string ConvertToUnsecureString(this SecureString secureString)
        {
            IntPtr text = Marshal.SecureStringToGlobalAllocUnicode(secureString);
            try
            {
                return Marshal.PtrToStringUni(text);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(text);
            }
        }
    }
}
