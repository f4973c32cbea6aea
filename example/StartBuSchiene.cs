/*
 * The program takes the event provider type from the ComEventInterface attribute and creates it
 * for the server, then adds and removes delegates through its add_ and remove_ methods. The
 * server's Fire calls the sinks. Subscriptions are removed step by step, so each later raise shows
 * which handlers remain.
 */
using System;
using System.Runtime.InteropServices;
using Interop.srvBuSchiene;

// Host.exe BuSchiene: a COM client of the booking-line server. It creates the server, subscribes handlers to its
// events through the event provider that the event interface names (what the runtime does for "+=" on the
// server's events), lets the server raise a few events and prints what the handlers received and what came back.
static class StartBuSchiene
{
    public static int Run(string[] args)
    {
        var server = new FiBBuSchieneClassClass();
        // EventProvider names the type that handles the subscriptions, and it is constructed with
        // the server as its only argument.
        var attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(__FiBBuSchieneClass_Event), typeof(ComEventInterfaceAttribute));
        var events = (__FiBBuSchieneClass_Event)Activator.CreateInstance(attribute.EventProvider, server);

        __FiBBuSchieneClass_evBeforeSaveEntryEventHandler beforeSave = (ref string[] entry, ref bool cancel) =>
        {
            Console.WriteLine("  evBeforeSaveEntry: " + string.Join(" | ", entry));
            // Example: the first entry ends in "Miete", so cancel stays false; the second ends in
            // "", so the server gets cancel back as true.
            cancel = entry[entry.Length - 1] == "";
        };
        __FiBBuSchieneClass_evAfterSaveEntryEventHandler afterSave = (ref int selNr) => Console.WriteLine("  evAfterSaveEntry: selNr " + selNr);
        __FiBBuSchieneClass_evDokumentVerweisEventHandler first = nr => Console.WriteLine("  evDokumentVerweis, first handler: Archivnr " + nr);
        __FiBBuSchieneClass_evDokumentVerweisEventHandler second = nr => Console.WriteLine("  evDokumentVerweis, second handler: Archivnr " + nr);
        events.add_evBeforeSaveEntry(beforeSave);
        events.add_evAfterSaveEntry(afterSave);
        // Two delegates go on the same event, so the output of one raise shows how many handlers
        // it reached.
        events.add_evDokumentVerweis(first);
        events.add_evDokumentVerweis(second);
        Console.WriteLine("subscribed: evBeforeSaveEntry, evAfterSaveEntry, evDokumentVerweis twice");

        foreach (var line in new[] { new[] { "1200", "8400", "150,00", "Miete" }, new[] { "1200", "8400", "99,00", "" } })
        {
            // The values are copied into locals because the foreach variable cannot be passed by
            // ref. The lambda captures these locals, so values the handlers set are visible after
            // Fire returns.
            var entry = line;
            var cancel = false;
            Console.WriteLine("server raises evBeforeSaveEntry");
            server.Fire(sink => sink.evBeforeSaveEntry(ref entry, ref cancel));
            Console.WriteLine("server got back cancel = " + cancel);
        }
        var selNr = 17;
        Console.WriteLine("server raises evAfterSaveEntry");
        server.Fire(sink => sink.evAfterSaveEntry(ref selNr));
        Console.WriteLine("server raises evDokumentVerweis");
        server.Fire(sink => sink.evDokumentVerweis(4711));

        // Only the second delegate is removed, so the first one stays subscribed for the raise of
        // 4712.
        events.remove_evDokumentVerweis(second);
        Console.WriteLine("unsubscribed the second evDokumentVerweis handler; server raises evDokumentVerweis");
        server.Fire(sink => sink.evDokumentVerweis(4712));

        events.remove_evBeforeSaveEntry(beforeSave);
        events.remove_evAfterSaveEntry(afterSave);
        // Removing the event's last delegate can throw ArgumentException. It is caught and printed
        // so that the final raises still run.
        try
        {
            events.remove_evDokumentVerweis(first);
        }
        catch (ArgumentException e)
        {
            Console.WriteLine("last unsubscribe: the connection point's release failed: " + e.GetType().Name + ": " + e.Message);
        }
        Console.WriteLine("unsubscribed all; server raises evDokumentVerweis and evAfterSaveEntry");
        server.Fire(sink => sink.evDokumentVerweis(4713));
        server.Fire(sink => sink.evAfterSaveEntry(ref selNr));
        Console.WriteLine("done");
        return 0;
    }
}
