/*
 * Declares what an implementer must provide when the legacy application sends UI interface
 * messages: the document name and one Process method for each kind of message. Most methods take a
 * typed message object from UiInterfaceMessages, while others take the raw lParam and vParam
 * values. Rights, document title and password are answered by return value, and the year list
 * through a ref parameter.
 */
using Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages;

namespace Daltetec.Rewe.Client.Legacy.Common
{
    public interface ILegacyApplicationCallback
    {
        string DocumentName { get; }

        //Antwortet auf die Anfrage von Dorrinex nach den Rechten
        object ProcessGetRightsMessage();

        void ProcessGetYearMessage(GetYearMessage getYearMessage);

        void ProcessGetYearOfDocMessage(GetYearOfDocMessage getYearOfDocMessage);

        /// <summary>
        /// Returns the title directly as the answer.
        /// </summary>
        string ProcessGetDocumentTitleMessage();

        void ProcessAddRefMessage(AddRefMessage addRefMessage);

        void ProcessAppReadyMessage(AppReadyMessage msg);

        void ProcessCloseDocumentMessage(int lParam);

        void ProcessToolbarStructur(object vParam);

		void ProcessUpdateMenuState(int lParam, object vParam);

        void ProcessGetSetMessage(GetSetObjectMessage getSetObjectMessage);

        void ProcessShowPropertiesDialogMessage(ShowPropertiesDialogMessage showPropertiesDialogMessage);

		void ProcessReleaseMessage(object vParam);

        void ProcessValidateUserRights(ValidatePermissionsMessage validatePermissions);

        void ProcessPrinterMessage(PrinterMessage printerMessage);

        string ProcessPasswordMessage();

        void ProcessPropertyStringMessage(PropertyStringMessage propertyStringMessage);

        void ProcessSaveSettingsMessage(SaveSettingsMessage saveSettingsMessage);

        void ProcessNewMenuMessage(int lParam);

        void ProcessCreateDocumentMessage(CreateDocumentMessage createDocumentMessage);        

        void ProcessEnableAkteMessage(object vParam);
        
        void ProcessRequestPrintDocumentMessage(RequestPrintDocumentMessage requestPrintDocumentMessage);

        void ProcessNewDocumentMessage(NewDocumentMessage newDocumentMessage);
        
        void ProcessConnectDocumentToAkteMessage(ConnectDocumentToAkteMessage connectDocumentToAkteMessage);

        void ProcessUpdateToolItemVisibleState(int lParam, object vParam);

        void ProcessNotifyBar(NotifyBarMessage notifyBarMessage);

        /// <summary>
        /// Takes the same AppReadyMessage type as ProcessAppReadyMessage.
        /// </summary>
        void ProcessChangeViewMessage(AppReadyMessage changeViewMessage);

        void ProcessNewPerson(NewPersonMessage createNewPersonMessage);

        void ProcessNewPersonSaved(NewPersonSavedMessage newPersonSavedMessage);

        void ProcessOpenAkte(OpenAkteMessage openAkteMessage);

        void ProcessDeleteDocument(DeleteDocumentMessage deleteDocumentMessage);

        /// <summary>
        /// vParam is passed by ref, so the implementer can replace it with the value handed back to
        /// the caller.
        /// </summary>
        void ProcessGetYearsMessage(int lParam, ref object vParam);

        void ProcessRenameDocumentMessage(int lParam, object vParam);

        void ProcessChangeAppMessage(int lParam, object vParam);

        void ProcessDorrinexArchivierenMessage(object vParam);

        void ProcessDSGVODelYearCloseDocs(DSGVODelYearCloseDocs dsgvodelyearclosedocs);

        void ProcessRefreshTree(int lParam);
    }
}
