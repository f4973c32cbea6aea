namespace Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages
{
    /// <summary>
    /// Message numbers of the UI interface (gNotify's lMSG) that the typed messages send. The
    /// legacy numbering is not in these sources; the members keep their declaration order.
    /// </summary>
    public enum UiInterfaceFunctionType
    {
        eMsgNotifyFormWindowStateChanged,
        eMsgAppsReady2
    }

    /// <summary>The add-ref message's number.</summary>
    public enum AddRefMessageFunction
    {
        eFct
    }

    /// <summary>Message numbers of the Akte (file management) actions.</summary>
    public enum AktenFuehrungMessageActions
    {
        ArchivRecherche,
        AktenVortragenMit
    }

    /// <summary>
    /// Slots of the add-ref variant array, in the order AddRefMessage reads them; all below 20,
    /// the array's length.
    /// </summary>
    public enum AddRefParam
    {
        Typ,
        API,
        App,
        AppZustand,
        AktenStrukturId,
        IgnoreDocId,
        DocId,
        EverReturnApp,
        Jahr,
        PsId,
        PropertyString,
        FehlerBeschreibung,
        Sender,
        DocVId,
        TimeId
    }
}
