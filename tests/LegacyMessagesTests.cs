/*
 * Checks the typed wrappers around the legacy lParam/vParam pair: Create or MapVParam read a
 * vParam object array slot by slot into typed properties, and MapParameters, GetVParam or VParam
 * write the current values back in the same slot order. AddRefMessage indexes its 20 slots by the
 * AddRefParam enum, while the other messages use fixed positions. The tests also pin down what
 * each wrapper does on null, non-array or too short input.
 */
using System;
using Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages;
using Xunit;

// 004: typed legacy messages, created from lParam/vParam and mapped back.
public class LegacyMessagesTests
{
    /// <summary>
    /// Fills the AddRef slots the tests read; unset slots, such as the error description, stay
    /// null. IgnoreDocId is a short -1, which the message reads as true.
    /// </summary>
    static object[] AddRefParams(object appStatus)
    {
        var v = new object[20];
        v[(int)AddRefParam.Typ] = 2;
        v[(int)AddRefParam.API] = new object[] { "api" };
        v[(int)AddRefParam.App] = "app";
        v[(int)AddRefParam.AppZustand] = appStatus;
        v[(int)AddRefParam.AktenStrukturId] = 5;
        v[(int)AddRefParam.IgnoreDocId] = (short)-1;
        v[(int)AddRefParam.DocId] = 77;
        v[(int)AddRefParam.EverReturnApp] = 1;
        v[(int)AddRefParam.Jahr] = 2024;
        v[(int)AddRefParam.PsId] = 12;
        v[(int)AddRefParam.PropertyString] = "<p/>";
        v[(int)AddRefParam.Sender] = 3;
        v[(int)AddRefParam.DocVId] = 9;
        v[(int)AddRefParam.TimeId] = 8;
        return v;
    }

    [Fact]
    public void AddRefMessage_CreateReadsEverySlot_AndMapsChangesBack()
    {
        var vParam = AddRefParams(0);
        var msg = AddRefMessage.Create(42, vParam);

        Assert.Equal(42, msg.LParam);
        // Slots come back typed: the null error slot reads as an empty string, and an app status
        // of 0 reads as 1.
        Assert.Equal((2, "app", 1, 5, true, 77, 2024, 12, "<p/>", "", 3, 9, 8),
            (msg.Aktentyp, msg.AppObject, msg.AppStatus, msg.AktenstrukturId, msg.IgnoreDocId, msg.DocumentId, msg.Year, msg.PersonId, msg.PropertyString, msg.ErrorDescription, msg.Sender, msg.DocumentTemplateId, msg.TimeId));
        // The API array is kept by reference, not copied.
        Assert.Same(vParam[(int)AddRefParam.API], msg.APIProperties);

        msg.DocumentId = 78;
        msg.ErrorDescription = "Fehler";
        object back = vParam;
        int lParam = 0;
        // Writes back into the very array passed in: the changed document id and error text, the
        // lParam from the message, and the app status 1 in place of the original 0.
        msg.MapParameters(ref lParam, ref back);
        Assert.Equal(42, lParam);
        Assert.Equal(78, vParam[(int)AddRefParam.DocId]);
        Assert.Equal("Fehler", vParam[(int)AddRefParam.FehlerBeschreibung]);
        Assert.Equal(1, vParam[(int)AddRefParam.AppZustand]);

        // GetVParam returns a full 20-slot array holding the current values, including the changed
        // document id.
        var sent = (object[])msg.GetVParam();
        Assert.Equal(20, sent.Length);
        Assert.Equal(new object[] { 2, 78, 12, 9, "app" }, new[] { sent[(int)AddRefParam.Typ], sent[(int)AddRefParam.DocId], sent[(int)AddRefParam.PsId], sent[(int)AddRefParam.DocVId], sent[(int)AddRefParam.App] });
    }

    [Fact]
    public void AddRefMessage_KeepsANonZeroAppStatus_DropsANonArrayApi_AndRefusesOtherInput()
    {
        var vParam = AddRefParams(3);
        vParam[(int)AddRefParam.API] = "no array";
        var msg = AddRefMessage.Create(0, vParam);
        Assert.Equal(3, msg.AppStatus);
        // A non-array API slot becomes null instead of failing.
        Assert.Null(msg.APIProperties);

        Assert.Null(AddRefMessage.Create(0, null));
        // Input that is not an object array fails with a cast error, and mapping back into an
        // array shorter than the enum's slots runs past its end.
        Assert.Throws<InvalidCastException>(() => AddRefMessage.Create(0, new int[20]));
        object tooShort = new object[5];
        Assert.Throws<IndexOutOfRangeException>(() => msg.MapVParam(ref tooShort));
    }

    [Fact]
    public void AppReadyMessage_ReadsSixOrFourSlots_AndSendsSix()
    {
        var msg = AppReadyMessage.Create(1, new object[] { 100, (short)200, 300, 55, 7, "<p/>" });
        // Handle slots become IntPtr whatever integral type they arrive as, here a short for the
        // status bar.
        Assert.Equal((new IntPtr(100), new IntPtr(200), new IntPtr(300), 55, 7, "<p/>"),
            (msg.MainFormHandle, msg.StatusBarHandle, msg.MenuHandle, msg.DocId, msg.ReadyReturnValue, msg.PropertyString));
        Assert.Equal(new object[] { new IntPtr(100), new IntPtr(200), new IntPtr(300), 55, 7, "<p/>" }, (object[])msg.VParam);

        var four = AppReadyMessage.Create(1, new object[] { 1, 2, 3, null });
        // A four-slot array is accepted too; DocId and ReadyReturnValue stay 0, PropertyString
        // stays null, and VParam still sends six slots.
        Assert.Equal((0, 0, null), (four.DocId, four.ReadyReturnValue, four.PropertyString));
        Assert.Equal(6, ((object[])four.VParam).Length);
        Assert.Null(AppReadyMessage.Create(1, null));
        // Unlike AddRefMessage, a non-array vParam here ends in a null dereference, not a cast
        // error.
        Assert.Throws<NullReferenceException>(() => AppReadyMessage.Create(1, "no array"));
    }

    [Fact]
    public void AktenVortragMessage_SendsItsEightSlots_AndReadsTheAnswerBack()
    {
        var msg = new AktenVortragMessage { DocumentId = 1, DocumentTemplateId = 2, PersonId = 3, DocumentTemplateKey = 4, OldYear = 2023, NewYear = 2024, NewYearId = 6, PropertyString = "p" };
        Assert.Equal((int)AktenFuehrungMessageActions.AktenVortragenMit, msg.MessageType);
        // VParam sends the eight values in this order: ids, template key, old and new year, new
        // year id, property string.
        Assert.Equal(new object[] { 1, 2, 3, 4, 2023, 2024, 6, "p" }, (object[])msg.VParam);

        object answer = new object[] { 11, 12, 13, 14, 2024, 2025, 16, "q" };
        msg.MapVParam(ref answer);
        Assert.Equal((11, 12, 13, 14, 2024, 2025, 16, "q"),
            (msg.DocumentId, msg.DocumentTemplateId, msg.PersonId, msg.DocumentTemplateKey, msg.OldYear, msg.NewYear, msg.NewYearId, msg.PropertyString));

        object noArray = "x";
        // An answer that is not an array is ignored, leaving the values mapped before.
        msg.MapVParam(ref noArray);
        Assert.Equal(11, msg.DocumentId);
    }

    [Fact]
    public void ArchivRechercheMessage_SendsItsSearchWithTheSubjectAreasAsArray()
    {
        var msg = new ArchivRechercheMessage { ArchivRechercheTyp = 1, Jahr = -1, MandantNummer = 10001, Bezeichnung = "Muster", DocumentId = 5 };
        msg.Sachgebiete.Add("Steuern");
        Assert.Equal((int)AktenFuehrungMessageActions.ArchivRecherche, msg.MessageType);
        // Sachgebiete goes out as a nested object array in the fifth slot, between Bezeichnung and
        // DocumentId.
        Assert.Equal(new object[] { 1, -1, 10001, "Muster", new object[] { "Steuern" }, 5 }, (object[])msg.VParam);

        msg.Sachgebiete = null;
        // A null list fails only when VParam is read.
        Assert.Throws<NullReferenceException>(() => msg.VParam);
    }

    [Fact]
    public void AkteWindowStateChangedMessage_CarriesTheWindowStateInLParam()
    {
        var msg = new AkteWindowStateChangedMessage { LParam = 1 };
        // The window state travels in lParam alone: 1 reads as Minimized.
        Assert.Equal(FormWindowState.Minimized, msg.FormWindowState);
        Assert.Equal((int)UiInterfaceFunctionType.eMsgNotifyFormWindowStateChanged, msg.MessageType);

        msg.FormWindowState = FormWindowState.Normal;
        int lParam = 1;
        object vParam = "unchanged";
        msg.MapParameters(ref lParam, ref vParam);
        // Normal maps back to lParam 0; vParam is left as passed and VParam stays null.
        Assert.Equal((0, "unchanged", null), (lParam, vParam, msg.VParam));
    }
}
