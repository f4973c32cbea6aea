using System;

namespace Daltetec.Framework.Shared.Core.BasicServices
{
    /// <summary>The shell's localized resources (implemented by the shell).</summary>
    public interface ILocalizedResourceProvider
    {
        void RegisterResources(Type resourceType);
    }

    /// <summary>The program's version, as the shell registers it.</summary>
    public class VersionPoco
    {
    }
}
