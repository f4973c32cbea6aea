using System;
using System.Configuration;
using System.IO;

namespace Dorrinex.Configuration
{
    public enum KnownConfigElement
    {
        ModuleConfigPath
    }

    /// <summary>
    /// The program's configuration values: appSettings by the element's name; folders relative to
    /// the program's folder.
    /// </summary>
    public static class ConfigValues
    {
        public static string GetConfigValue(KnownConfigElement element)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings[element.ToString()] ?? string.Empty);
        }
    }
}
