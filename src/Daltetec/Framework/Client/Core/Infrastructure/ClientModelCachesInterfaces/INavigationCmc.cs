/*
 * Declares the navigation cache: the current company, a search over all documents by a predicate,
 * and persisting a document under a parent with a given action.
 */
using System;
using System.Collections.Generic;
using Daltetec.Framework.Shared.Core.BusinessEntities.Navigation;

namespace Daltetec.Framework.Client.Core.Infrastructure.ClientModelCachesInterfaces
{
    /// <summary>The shell's navigation cache (implemented by the shell).</summary>
    public interface INavigationCmc
    {
        CompanyPoco CurrentCompany { get; }

        IEnumerable<object> FindAllDocuments(Func<object, bool> predicate);

        void PersistDocumentPoco(object parent, DocumentPoco documentPoco, PersistAction persistAction);
    }
}
