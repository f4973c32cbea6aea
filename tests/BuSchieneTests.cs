/*
 * Tests the COM event plumbing of the booking-line server class. An event provider, built from the
 * event interface's attribute, subscribes handlers through its add_ and remove_ methods, and
 * server.Fire calls an event on the sinks. All handlers append to one shared list, so each test
 * reads which events arrived, in what order and with which arguments. By-ref arguments show
 * whether a handler's changes reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Interop.srvBuSchiene;
using Xunit;

// 003: the booking-line server's events reach a client's handlers through the event provider and its sink helpers.
public class BuSchieneTests
{
    readonly FiBBuSchieneClassClass server = new FiBBuSchieneClassClass();
    readonly List<string> received = new List<string>();

    // the provider that the event interface names, as the runtime creates it for the server's events
    __FiBBuSchieneClass_Event Events()
    {
        // The provider type comes from ComEventInterfaceAttribute.EventProvider and is built with
        // the server as its argument; each call gives a new provider with no handlers.
        var attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(__FiBBuSchieneClass_Event), typeof(ComEventInterfaceAttribute));
        return (__FiBBuSchieneClass_Event)Activator.CreateInstance(attribute.EventProvider, server);
    }

    void Verweis(int nr) => received.Add("Verweis " + nr);
    void OtherVerweis(int nr) => received.Add("other Verweis " + nr);
    /// <summary>
    /// The post-increment records the value received, then raises it by one for the caller: 7
    /// arrives, 8 comes back.
    /// </summary>
    void AfterSave(ref int selNr) => received.Add("AfterSave " + selNr++);
    void BeforeSave(ref string[] entry, ref bool cancel)
    {
        received.Add("BeforeSave " + string.Join("|", entry));
        // Cancels when the entry's second field is empty, e.g. {"1200", ""} sets cancel to true.
        cancel = entry[1] == "";
    }

    /// <summary>
    /// Clears the shared list, fires a document reference with nr and an after-save with 5, and
    /// returns a copy so later raises leave it unchanged.
    /// </summary>
    List<string> Raise(int nr)
    {
        received.Clear();
        server.Fire(sink => sink.evDokumentVerweis(nr));
        var selNr = 5;
        server.Fire(sink => sink.evAfterSaveEntry(ref selNr));
        return new List<string>(received);
    }

    /// <summary>
    /// Both document-reference handlers run, in subscription order. Entladen has no handler and
    /// adds nothing, and both ref changes come back to the caller.
    /// </summary>
    [Fact]
    public void EachEventReachesItsHandlersWithItsArgumentsAndRefArgumentsComeBack()
    {
        var events = Events();
        events.add_evBeforeSaveEntry(BeforeSave);
        events.add_evAfterSaveEntry(AfterSave);
        events.add_evDokumentVerweis(Verweis);
        events.add_evDokumentVerweis(OtherVerweis);

        var entry = new[] { "1200", "" };
        var cancel = false;
        server.Fire(sink => sink.evBeforeSaveEntry(ref entry, ref cancel));
        var selNr = 7;
        server.Fire(sink => sink.evAfterSaveEntry(ref selNr));
        server.Fire(sink => sink.evDokumentVerweis(4711));
        server.Fire(sink => sink.Entladen());

        Assert.Equal(new[] { "BeforeSave 1200|", "AfterSave 7", "Verweis 4711", "other Verweis 4711" }, received);
        Assert.True(cancel);
        Assert.Equal(8, selNr);
    }

    /// <summary>
    /// Removing one handler leaves the others working. The last removal throws ArgumentException;
    /// after it nothing arrives, yet a handler added to the same provider works again.
    /// </summary>
    [Fact]
    public void UnsubscribedHandlerStopsTheOthersGoOnAndTheLastReleaseIsRefusedForTheManagedServer()
    {
        var events = Events();
        events.add_evDokumentVerweis(Verweis);
        events.add_evDokumentVerweis(OtherVerweis);
        events.add_evAfterSaveEntry(AfterSave);

        events.remove_evDokumentVerweis(Verweis);
        Assert.Equal(new[] { "other Verweis 1", "AfterSave 5" }, Raise(1));
        events.remove_evAfterSaveEntry(AfterSave);
        Assert.Equal(new[] { "other Verweis 2" }, Raise(2));

        // the last remove unadvises its sink, then Marshal.ReleaseComObject refuses the managed connection point
        Assert.Throws<ArgumentException>(() => events.remove_evDokumentVerweis(OtherVerweis));
        Assert.Empty(Raise(3));
        // the connection point stays with the provider, so a new handler is advised on it again
        events.add_evAfterSaveEntry(AfterSave);
        Assert.Equal(new[] { "AfterSave 5" }, Raise(4));
    }

    /// <summary>
    /// Removing a handler that was never added, or null, is ignored. Removing an equal but new
    /// delegate instance takes away just one of the two Verweis subscriptions.
    /// </summary>
    [Fact]
    public void RemoveTakesTheFirstEqualHandlerOnlyAndIgnoresOthers()
    {
        var events = Events();
        events.remove_evDokumentVerweis(Verweis);
        events.add_evDokumentVerweis(Verweis);
        events.add_evDokumentVerweis(Verweis);
        events.add_evAfterSaveEntry(AfterSave);

        events.remove_evDokumentVerweis(OtherVerweis);
        events.remove_evDokumentVerweis(null);
        Assert.Equal(new[] { "Verweis 1", "Verweis 1", "AfterSave 5" }, Raise(1));
        events.remove_evDokumentVerweis(new __FiBBuSchieneClass_evDokumentVerweisEventHandler(Verweis));
        Assert.Equal(new[] { "Verweis 2", "AfterSave 5" }, Raise(2));
    }
}
