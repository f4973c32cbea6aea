using System;
using System.Collections.Generic;
using System.IO;
using Daltetec.Framework.Shared.Core.AccessControl;

namespace Daltetec.Framework.Client.Core.Infrastructure
{
    // Services of the WPF shell, handed in through the service locator (implemented by the shell).

    public interface IActiveDocumentService
    {
        event EventHandler SelectedDocumentChanged;
    }

    public interface ILicensingCmc
    {
    }

    public interface IPrincipalCmc
    {
        IAccessControlPrincipal CurrentPrincipal { get; }
    }

    public interface IRibbon
    {
        /// <summary>The contextual tab groups that a ribbon structure (XML) describes.</summary>
        IEnumerable<IRibbonContextualTabGroup> CreateContextualTabGroups(Stream ribbonStructure);
    }

    public interface IRibbonContextualTabGroup
    {
    }
}
