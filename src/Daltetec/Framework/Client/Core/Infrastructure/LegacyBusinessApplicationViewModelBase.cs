using System.Collections.Generic;
using System.Reflection;
using System.Windows.Input;
using Daltetec.Framework.Shared.Core.BusinessEntities.Navigation;

namespace Daltetec.Framework.Client.Core.Infrastructure
{
    public interface ILegacyBusinessApplicationViewModel
    {
        ICommand PrintDocumentCommand { get; }
    }

    /// <summary>
    /// Base of the view models of legacy business applications: the document the shell opened
    /// (registered in the document's container), printing and the ribbon's contextual tab groups.
    /// </summary>
    public abstract class LegacyBusinessApplicationViewModelBase : ViewModelBase, ILegacyBusinessApplicationViewModel
    {
        protected LegacyBusinessApplicationViewModelBase(IServiceLocator serviceLocator, ILicensingCmc licensingCmc)
            : base(serviceLocator)
        {
        }

        public DocumentPoco DocumentPoco
        {
            get { return ServiceLocator.GetInstance<DocumentPoco>(); }
        }

        public abstract ICommand PrintDocumentCommand { get; }

        public virtual bool BuildUp()
        {
            return true;
        }

        public virtual IEnumerable<IRibbonContextualTabGroup> CreateRibbonContextualTabGroups(IRibbon ribbon)
        {
            return null;
        }

        /// <summary>The tab groups of the ribbon structure embedded in the assembly as "namespace.key"; null without one.</summary>
        protected IEnumerable<IRibbonContextualTabGroup> GetContextualTabgroups(IRibbon ribbon, Assembly assembly, string resourceNamespace, string key)
        {
            using (var structure = assembly.GetManifestResourceStream(resourceNamespace + "." + key))
            {
                return structure == null ? null : ribbon.CreateContextualTabGroups(structure);
            }
        }
    }
}
