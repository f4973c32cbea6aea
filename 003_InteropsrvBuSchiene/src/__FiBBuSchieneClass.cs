/*
 * Carries the booking-line component's outgoing calls into .NET: the component calls a method of
 * the dispinterface __FiBBuSchieneClass on each advised sink, and a client takes those calls as
 * events by attaching delegates through the add_/remove_ pairs of __FiBBuSchieneClass_Event, whose
 * implementing provider the ComEventInterface attribute names. Each event has its own delegate
 * type whose parameter list mirrors the dispinterface method, so arguments pass straight through
 * and ref arguments return to the component when the handler ends. The three enums only type
 * integers that the component passes, and having no members they accept any value. A change to a
 * method's DispId, MarshalAs or ref-ness has to be made in the delegate and the event pair as
 * well, since the three are kept in step by name and signature.
 */
namespace Interop.srvBuSchiene
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The source interface of the booking-line component: the component calls these methods on
    /// every sink advised at its connection point for this IID. It is a dispinterface, so the
    /// component finds each method by DispId; they run from 1 in the order of the type library,
    /// which the sink helper and the event provider keep.
    /// </summary>
    [ComImport, Guid("0C216318-60A9-4252-AEA2-88E80F4DCE6A"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface __FiBBuSchieneClass
    {
        /// <summary>
        /// Takes no arguments; because the component finds the method by its DispId, renaming it in
        /// C# changes nothing for the component, while changing the 1 sends the call to another
        /// method or makes it fail.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Entladen();

        /// <summary>
        /// aList arrives as a SAFEARRAY of 32-bit integers (VT_I4) marshaled both ways, so a
        /// handler may change elements or assign a whole new array; obj is a bare IDispatch pointer
        /// with no typed interface, so a handler reaches it only late-bound or by a cast; wgHelp is
        /// by value and any change stays local.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void Update([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] ref int[] aList, [In, MarshalAs(UnmanagedType.IDispatch)] object obj, [In] int wgHelp);

        /// <summary>
        /// The same untyped IDispatch argument as in Update, but in-only: replacing obj inside a
        /// handler does not reach the component.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void Eigenschaften([In, MarshalAs(UnmanagedType.IDispatch)] object obj);

        /// <summary>
        /// Both integers are in-only 32-bit values, and the delegate takes them by value to match.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void WGUpdate([In] int wgHelp, [In] int hintergrundplus);

        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        void SetFocusDok();

        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        void WGEntladen();

        /// <summary>
        /// VariantBool maps the COM VARIANT_BOOL, where true is -1 and false is 0, onto a .NET
        /// bool; the flag is in-only.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        void evShowBelegDokumentIcon([In, MarshalAs(UnmanagedType.VariantBool)] bool visible);

        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        void evDokumentVerweis([In] int Archivnr);

        /// <summary>
        /// The key arrives as a BSTR turned into a .NET string; a null BSTR becomes null, so a
        /// handler cannot count on a non-null key.
        /// </summary>
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        void evLastAutoArchivNr([In, MarshalAs(UnmanagedType.BStr)] string Archivierungsschlüssel);

        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        void evRefreshAll();

        /// <summary>
        /// Both arguments are in-only; nurAnzeigen is a VARIANT_BOOL as in evShowBelegDokumentIcon.
        /// </summary>
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        void evUpdateNotes([In] int eintragNr, [In, MarshalAs(UnmanagedType.VariantBool)] bool nurAnzeigen);

        /// <summary>
        /// The same in/out SAFEARRAY of 32-bit integers as Update's aList, without the object and
        /// help arguments.
        /// </summary>
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        void EinzelfeldpflegeStart([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] ref int[] aList);

        [DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
        void EinzelfeldpflegeEnde();

        /// <summary>
        /// Both numbers are ref 32-bit integers, so a handler can overwrite buchungnr and selNr and
        /// the component sees the new values after the call.
        /// </summary>
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
        void BankBuchungStorno([In, Out] ref int buchungnr, [In, Out] ref int selNr);

        [DispId(15), MethodImpl(MethodImplOptions.InternalCall)]
        void AufteilungBuchung([In, Out] ref int selNr);

        /// <summary>
        /// inputField is an enum passed by reference as its 32-bit integer; newValue is an in/out
        /// BSTR, so a handler can replace the text the component gets back.
        /// </summary>
        [DispId(16), MethodImpl(MethodImplOptions.InternalCall)]
        void evChangeInputField([In, Out] ref geBumaInputField inputField, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string newValue);

        /// <summary>
        /// The parameter New keeps its name from the type library; it is a legal C# identifier
        /// because C# is case-sensitive and only lower-case new is a keyword. Both strings are
        /// in/out BSTRs like newValue in evChangeInputField.
        /// </summary>
        [DispId(17), MethodImpl(MethodImplOptions.InternalCall)]
        void evChangeInfoField([In, Out] ref geBumaInfoField infoField, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string New, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string old);

        [DispId(18), MethodImpl(MethodImplOptions.InternalCall)]
        void evChangeProperty([In, Out] ref geBumaPropertyField thisProperty, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string newValue);

        /// <summary>
        /// aList is an in/out SAFEARRAY of BSTRs, seen as string[]; cancel is an in/out
        /// VARIANT_BOOL, so a handler that sets it to true hands -1 back to the component.
        /// </summary>
        [DispId(19), MethodImpl(MethodImplOptions.InternalCall)]
        void evBeforeSaveEntry([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] ref string[] aList, [In, Out, MarshalAs(UnmanagedType.VariantBool)] ref bool cancel);

        [DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
        void evAfterSaveEntry([In, Out] ref int selNr);

        /// <summary>
        /// The same in/out string array as in evBeforeSaveEntry, but with no cancel flag.
        /// </summary>
        [DispId(21), MethodImpl(MethodImplOptions.InternalCall)]
        void evCostCentreEntry([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] ref string[] aList);

        [DispId(22), MethodImpl(MethodImplOptions.InternalCall)]
        void evDeleteEntry([In, Out] ref int selNr);

        [DispId(23), MethodImpl(MethodImplOptions.InternalCall)]
        void evEditEntry([In, Out] ref int selNr);

        /// <summary>
        /// Gegenkonto, SollkontoNr and BuKz are all in/out, so a handler may change any of the
        /// three before the component reads them back.
        /// </summary>
        [DispId(24), MethodImpl(MethodImplOptions.InternalCall)]
        void evChangeKonto([In, Out, MarshalAs(UnmanagedType.VariantBool)] ref bool Gegenkonto, [In, Out] ref int SollkontoNr, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string BuKz);

        /// <summary>
        /// selNr and the BSTR SAFEARRAY saveEntry are both in/out, so either can be rewritten by a
        /// handler.
        /// </summary>
        [DispId(25), MethodImpl(MethodImplOptions.InternalCall)]
        void evEntrySaved([In, Out] ref int selNr, [In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] ref string[] saveEntry);

        [DispId(26), MethodImpl(MethodImplOptions.InternalCall)]
        void evEntryReady();

        /// <summary>
        /// Like evLostFocus below, passes the field as an in/out enum in the same way as
        /// evChangeInputField.
        /// </summary>
        [DispId(27), MethodImpl(MethodImplOptions.InternalCall)]
        void evGotFocus([In, Out] ref geBumaInputField inputField);

        [DispId(28), MethodImpl(MethodImplOptions.InternalCall)]
        void evLostFocus([In, Out] ref geBumaInputField inputField);

        /// <summary>
        /// Betrag is marshaled as COM CURRENCY, a 64-bit integer scaled by 10,000, so it carries
        /// four decimal places: 12.34 crosses the boundary as 123400.
        /// </summary>
        [DispId(29), MethodImpl(MethodImplOptions.InternalCall)]
        void evSplitEntryBegin([In, Out, MarshalAs(UnmanagedType.Currency)] ref decimal Betrag);

        [DispId(30), MethodImpl(MethodImplOptions.InternalCall)]
        void evSplitEntryEnd();

        /// <summary>
        /// Einzelfeld is typed with the member-less interface from Interop.srvBRRechte, written out
        /// in full because Interop.srvBuSchiene declares its own cEinzelfeldPflegeClass; it is an
        /// in/out interface pointer, so a handler can pass the object on or replace the reference.
        /// </summary>
        [DispId(31), MethodImpl(MethodImplOptions.InternalCall)]
        void evEinzelfeldMonateStart([In, Out, MarshalAs(UnmanagedType.Interface)] ref Interop.srvBRRechte.cEinzelfeldPflegeClass Einzelfeld);
    }

    /// <summary>
    /// The event interface of the source interface: one add_ and one remove_ method per event,
    /// which __FiBBuSchieneClass_EventProvider implements. ComEventInterface names the provider, so
    /// a client finds the provider for this interface through that attribute.
    /// </summary>
    [ComEventInterface(typeof(__FiBBuSchieneClass), typeof(__FiBBuSchieneClass_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface __FiBBuSchieneClass_Event
    {
        /// <summary>
        /// Each add_/remove_ pair is named after one source method and takes that method's delegate
        /// type, so the pairs follow the dispinterface one for one, 31 pairs for 31 methods; a
        /// method added above needs a pair here and a delegate below.
        /// </summary>
        void add_Entladen(__FiBBuSchieneClass_EntladenEventHandler value);
        void remove_Entladen(__FiBBuSchieneClass_EntladenEventHandler value);
        void add_Update(__FiBBuSchieneClass_UpdateEventHandler value);
        void remove_Update(__FiBBuSchieneClass_UpdateEventHandler value);
        void add_Eigenschaften(__FiBBuSchieneClass_EigenschaftenEventHandler value);
        void remove_Eigenschaften(__FiBBuSchieneClass_EigenschaftenEventHandler value);
        void add_WGUpdate(__FiBBuSchieneClass_WGUpdateEventHandler value);
        void remove_WGUpdate(__FiBBuSchieneClass_WGUpdateEventHandler value);
        void add_SetFocusDok(__FiBBuSchieneClass_SetFocusDokEventHandler value);
        void remove_SetFocusDok(__FiBBuSchieneClass_SetFocusDokEventHandler value);
        void add_WGEntladen(__FiBBuSchieneClass_WGEntladenEventHandler value);
        void remove_WGEntladen(__FiBBuSchieneClass_WGEntladenEventHandler value);
        void add_evShowBelegDokumentIcon(__FiBBuSchieneClass_evShowBelegDokumentIconEventHandler value);
        void remove_evShowBelegDokumentIcon(__FiBBuSchieneClass_evShowBelegDokumentIconEventHandler value);
        void add_evDokumentVerweis(__FiBBuSchieneClass_evDokumentVerweisEventHandler value);
        void remove_evDokumentVerweis(__FiBBuSchieneClass_evDokumentVerweisEventHandler value);
        void add_evLastAutoArchivNr(__FiBBuSchieneClass_evLastAutoArchivNrEventHandler value);
        void remove_evLastAutoArchivNr(__FiBBuSchieneClass_evLastAutoArchivNrEventHandler value);
        void add_evRefreshAll(__FiBBuSchieneClass_evRefreshAllEventHandler value);
        void remove_evRefreshAll(__FiBBuSchieneClass_evRefreshAllEventHandler value);
        void add_evUpdateNotes(__FiBBuSchieneClass_evUpdateNotesEventHandler value);
        void remove_evUpdateNotes(__FiBBuSchieneClass_evUpdateNotesEventHandler value);
        void add_EinzelfeldpflegeStart(__FiBBuSchieneClass_EinzelfeldpflegeStartEventHandler value);
        void remove_EinzelfeldpflegeStart(__FiBBuSchieneClass_EinzelfeldpflegeStartEventHandler value);
        void add_EinzelfeldpflegeEnde(__FiBBuSchieneClass_EinzelfeldpflegeEndeEventHandler value);
        void remove_EinzelfeldpflegeEnde(__FiBBuSchieneClass_EinzelfeldpflegeEndeEventHandler value);
        void add_BankBuchungStorno(__FiBBuSchieneClass_BankBuchungStornoEventHandler value);
        void remove_BankBuchungStorno(__FiBBuSchieneClass_BankBuchungStornoEventHandler value);
        void add_AufteilungBuchung(__FiBBuSchieneClass_AufteilungBuchungEventHandler value);
        void remove_AufteilungBuchung(__FiBBuSchieneClass_AufteilungBuchungEventHandler value);
        void add_evChangeInputField(__FiBBuSchieneClass_evChangeInputFieldEventHandler value);
        void remove_evChangeInputField(__FiBBuSchieneClass_evChangeInputFieldEventHandler value);
        void add_evChangeInfoField(__FiBBuSchieneClass_evChangeInfoFieldEventHandler value);
        void remove_evChangeInfoField(__FiBBuSchieneClass_evChangeInfoFieldEventHandler value);
        void add_evChangeProperty(__FiBBuSchieneClass_evChangePropertyEventHandler value);
        void remove_evChangeProperty(__FiBBuSchieneClass_evChangePropertyEventHandler value);
        void add_evBeforeSaveEntry(__FiBBuSchieneClass_evBeforeSaveEntryEventHandler value);
        void remove_evBeforeSaveEntry(__FiBBuSchieneClass_evBeforeSaveEntryEventHandler value);
        void add_evAfterSaveEntry(__FiBBuSchieneClass_evAfterSaveEntryEventHandler value);
        void remove_evAfterSaveEntry(__FiBBuSchieneClass_evAfterSaveEntryEventHandler value);
        void add_evCostCentreEntry(__FiBBuSchieneClass_evCostCentreEntryEventHandler value);
        void remove_evCostCentreEntry(__FiBBuSchieneClass_evCostCentreEntryEventHandler value);
        void add_evDeleteEntry(__FiBBuSchieneClass_evDeleteEntryEventHandler value);
        void remove_evDeleteEntry(__FiBBuSchieneClass_evDeleteEntryEventHandler value);
        void add_evEditEntry(__FiBBuSchieneClass_evEditEntryEventHandler value);
        void remove_evEditEntry(__FiBBuSchieneClass_evEditEntryEventHandler value);
        void add_evChangeKonto(__FiBBuSchieneClass_evChangeKontoEventHandler value);
        void remove_evChangeKonto(__FiBBuSchieneClass_evChangeKontoEventHandler value);
        void add_evEntrySaved(__FiBBuSchieneClass_evEntrySavedEventHandler value);
        void remove_evEntrySaved(__FiBBuSchieneClass_evEntrySavedEventHandler value);
        void add_evEntryReady(__FiBBuSchieneClass_evEntryReadyEventHandler value);
        void remove_evEntryReady(__FiBBuSchieneClass_evEntryReadyEventHandler value);
        void add_evGotFocus(__FiBBuSchieneClass_evGotFocusEventHandler value);
        void remove_evGotFocus(__FiBBuSchieneClass_evGotFocusEventHandler value);
        void add_evLostFocus(__FiBBuSchieneClass_evLostFocusEventHandler value);
        void remove_evLostFocus(__FiBBuSchieneClass_evLostFocusEventHandler value);
        void add_evSplitEntryBegin(__FiBBuSchieneClass_evSplitEntryBeginEventHandler value);
        void remove_evSplitEntryBegin(__FiBBuSchieneClass_evSplitEntryBeginEventHandler value);
        void add_evSplitEntryEnd(__FiBBuSchieneClass_evSplitEntryEndEventHandler value);
        void remove_evSplitEntryEnd(__FiBBuSchieneClass_evSplitEntryEndEventHandler value);
        /// <summary>
        /// The last pair, whose delegate carries the srvBRRechte interface rather than the
        /// srvBuSchiene one.
        /// </summary>
        void add_evEinzelfeldMonateStart(__FiBBuSchieneClass_evEinzelfeldMonateStartEventHandler value);
        void remove_evEinzelfeldMonateStart(__FiBBuSchieneClass_evEinzelfeldMonateStartEventHandler value);
    }

    // One handler type per event, with the parameters of the source interface's method: a handler
    // sees the arguments the component passed, and what it writes to a ref parameter goes back.

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_EntladenEventHandler();

    /// <summary>
    /// Keeps the dispinterface's parameter order, with aList by ref as it is there, so a replaced
    /// array can go back to the component.
    /// </summary>
    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_UpdateEventHandler(ref int[] aList, object obj, int wgHelp);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_EigenschaftenEventHandler(object obj);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_WGUpdateEventHandler(int wgHelp, int hintergrundplus);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_SetFocusDokEventHandler();

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_WGEntladenEventHandler();

    /// <summary>
    /// visible is by value here just as in the source method, so a handler cannot return a changed
    /// flag.
    /// </summary>
    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evShowBelegDokumentIconEventHandler(bool visible);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evDokumentVerweisEventHandler(int Archivnr);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evLastAutoArchivNrEventHandler(string Archivierungsschlüssel);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evRefreshAllEventHandler();

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evUpdateNotesEventHandler(int eintragNr, bool nurAnzeigen);

    /// <summary>
    /// aList is by ref, matching the in/out SAFEARRAY of EinzelfeldpflegeStart.
    /// </summary>
    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_EinzelfeldpflegeStartEventHandler(ref int[] aList);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_EinzelfeldpflegeEndeEventHandler();

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_BankBuchungStornoEventHandler(ref int buchungnr, ref int selNr);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_AufteilungBuchungEventHandler(ref int selNr);

    /// <summary>
    /// A ref enum and a ref string, matching the two in/out parameters of evChangeInputField.
    /// </summary>
    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evChangeInputFieldEventHandler(ref geBumaInputField inputField, ref string newValue);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evChangeInfoFieldEventHandler(ref geBumaInfoField infoField, ref string New, ref string old);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evChangePropertyEventHandler(ref geBumaPropertyField thisProperty, ref string newValue);

    /// <summary>
    /// Both parameters are ref, so a string array or cancel flag that the handler sets returns to
    /// the component.
    /// </summary>
    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evBeforeSaveEntryEventHandler(ref string[] aList, ref bool cancel);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evAfterSaveEntryEventHandler(ref int selNr);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evCostCentreEntryEventHandler(ref string[] aList);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evDeleteEntryEventHandler(ref int selNr);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evEditEntryEventHandler(ref int selNr);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evChangeKontoEventHandler(ref bool Gegenkonto, ref int SollkontoNr, ref string BuKz);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evEntrySavedEventHandler(ref int selNr, ref string[] saveEntry);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evEntryReadyEventHandler();

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evGotFocusEventHandler(ref geBumaInputField inputField);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evLostFocusEventHandler(ref geBumaInputField inputField);

    /// <summary>
    /// Betrag is ref, so a value the handler writes goes back in the same CURRENCY form as it came
    /// in.
    /// </summary>
    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evSplitEntryBeginEventHandler(ref decimal Betrag);

    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evSplitEntryEndEventHandler();

    /// <summary>
    /// A ref to the srvBRRechte interface; since that interface declares no members, a handler can
    /// only pass the object on or swap the reference.
    /// </summary>
    [ComVisible(false)]
    public delegate void __FiBBuSchieneClass_evEinzelfeldMonateStartEventHandler(ref Interop.srvBRRechte.cEinzelfeldPflegeClass Einzelfeld);

    /// <summary>
    /// The input fields of the booking line. The values are the component's; nothing here names
    /// one, the events only pass them on.
    /// </summary>
    public enum geBumaInputField
    {
    }

    /// <summary>
    /// The info fields of the booking line, passed on by evChangeInfoField.
    /// </summary>
    public enum geBumaInfoField
    {
    }

    /// <summary>
    /// The properties of the booking line, passed on by evChangeProperty.
    /// </summary>
    public enum geBumaPropertyField
    {
    }
}
