/*
 * Creates a print-server communication object from a parent document's data, and releases that
 * object again.
 */
using Interop.srvUIInheritProp;
using Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages;

namespace Daltetec.Rewe.Client.Legacy.Common.Services
{
    public interface ILegacyPrintService
    {
        IInterfaceCommunication CreatePrintServer(DocumentData parentDocumentData);

        void ReleasePrintServer(IInterfaceCommunication interfaceCommunication);
    }
}
