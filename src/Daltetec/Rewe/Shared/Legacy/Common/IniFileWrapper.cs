using System;
using System.IO;
using System.Text;

namespace Daltetec.Rewe.Shared.Legacy.Common
{
    /// <summary>
    /// Reads entries of a Windows ini file ("[Section]" lines, then "Key=Value" lines). Sections
    /// and keys match without regard to case; the file is read on every call.
    /// </summary>
    public class IniFileWrapper
    {
        public IniFileWrapper(string filename)
        {
            Filename = filename;
        }

        public string Filename { get; private set; }

        /// <summary>The entry's value, or null when the file, the section or the key is missing.</summary>
        public string GetIniValue(string section, string key)
        {
            if (!File.Exists(Filename))
                return null;
            bool inSection = false;
            foreach (var raw in File.ReadAllLines(Filename, Encoding.Default))
            {
                var line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection && line.IndexOf('=') > 0
                         && string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(line.IndexOf('=') + 1).Trim();
                }
            }
            return null;
        }

        /// <summary>The entry's value, or defaultValue when it is missing or empty.</summary>
        public string GetIniValue(string section, string key, string defaultValue)
        {
            var value = GetIniValue(section, key);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}
