namespace Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages
{
    // Messages that ILegacyApplicationCallback hands to its handlers. No code of these sources
    // creates or reads them, so they carry no members yet.
    public class GetYearMessage { }
    public class GetYearOfDocMessage { }
    public class GetSetObjectMessage { }
    public class ShowPropertiesDialogMessage { }
    public class ValidatePermissionsMessage { }
    public class PrinterMessage { }
    public class PropertyStringMessage { }
    public class SaveSettingsMessage { }
    public class CreateDocumentMessage { }
    public class RequestPrintDocumentMessage { }
    public class NewDocumentMessage { }
    public class ConnectDocumentToAkteMessage { }
    public class NotifyBarMessage { }
    public class NewPersonMessage { }
    public class NewPersonSavedMessage { }
    public class OpenAkteMessage { }
    public class DeleteDocumentMessage { }
    public class DSGVODelYearCloseDocs { }
}
