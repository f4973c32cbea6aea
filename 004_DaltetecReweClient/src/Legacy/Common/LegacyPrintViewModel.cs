/*
 * Print view model that does no printing of its own: PrintDocumentCommand is taken from whichever
 * business view model is assigned to PrintableViewModel.
 */
using Daltetec.Framework.Client.Core.Infrastructure;
using Microsoft.Practices.ServiceLocation;
using System.Windows.Input;
using Microsoft.Practices.Composite.Presentation.Commands;

namespace Daltetec.Rewe.Client.Legacy.Common
{
    public class LegacyPrintViewModel : ViewModelBase
    {
        public LegacyPrintViewModel(IServiceLocator serviceLocator) : base(serviceLocator) { }

        public ILegacyBusinessApplicationViewModel PrintableViewModel { get; set; }

        private ICommand _PrintDocumentCommand;


        private bool CanPrintDocument(bool preview)
        {
            return true;
        }

        private void PrintDocument(bool preview)
        {
           
        }


        public ICommand PrintDocumentCommand
        {
            get
            {
                // PrintableViewModel has to be assigned before this getter runs; while it is null
                // the read throws NullReferenceException.
                return PrintableViewModel.PrintDocumentCommand;
            }
        }

    }
}
