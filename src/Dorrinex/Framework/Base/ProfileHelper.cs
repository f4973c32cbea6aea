using System;
using System.Configuration;
using System.IO;

namespace Dorrinex.Framework.Base
{
    public enum ProfileType
    {
        Benutzer
    }

    public enum ModuleNumber
    {
        Keine
    }

    public class ProfileContext
    {
        public ProfileContext(ProfileType type, ModuleNumber module, string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// Where a user's settings of one context are kept: the context's folder in the profile folder
    /// (appSettings "ProfilePath", relative to the program's folder).
    /// </summary>
    public static class ProfileHelper
    {
        public static string GetProfileLocation(ProfileContext context)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ProfilePath"] ?? string.Empty, context.Name);
        }
    }
}
