/*
 * Declares a managed view of a COM object that holds one booking record as readable and writable
 * properties. The properties cover two account sides, an amount, document references and dates,
 * cost fields, discount terms and currency data. Callers get the object from COM and then read or
 * assign properties one at a time. The runtime forwards each access to the unmanaged
 * implementation, so no logic runs in managed code and all values live in the COM object. Nothing
 * here checks values or requires an order of assignments.
 */
namespace Interop.srvBuSchiene
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid binds the interface to an existing COM interface id, so the Guid
    /// must stay exactly as written. With no InterfaceType attribute the interface is treated as
    /// dual, so early-bound calls use vtable slots in declaration order. Adding, removing or
    /// reordering properties, or swapping a getter and setter, shifts those slots and sends calls
    /// to the wrong method. FHidden only hides the type from type browsers.
    /// </summary>
    [ComImport, Guid("ABFB9B3C-C2AC-47E7-B09A-58FB5D65CCAC"), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface CSplitBuchung___v0
    {
        /// <summary>
        /// Every accessor is InternalCall and has no body because the runtime supplies a COM call
        /// stub for it. The DispId on each property and its accessors is the id used for late-bound
        /// calls and must match the COM type library, so these numbers must not be changed or
        /// reused.
        /// </summary>
        [DispId(0x40030000)]
        int plStschlNr_Haben { [DispId(0x40030000), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x40030000), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(0x40030001)]
        int plStschlNr_Soll { [DispId(0x40030001), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x40030001), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(0x40030002)]
        int plSkNr_Haben { [DispId(0x40030002), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x40030002), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(0x40030003)]
        int plSkNr_Soll { [DispId(0x40030003), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x40030003), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// A BStr is copied into a length-prefixed COM string on set and copied back into a new
        /// managed string on get, so edits to a returned string never reach the COM object.
        /// </summary>
        [DispId(0x40030004)]
        string psUkNrHaben { [DispId(0x40030004), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x40030004), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x40030005)]
        string psUkNrSoll { [DispId(0x40030005), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x40030005), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// With no MarshalAs, bool in a COM interface crosses as VARIANT_BOOL, so true travels as
        /// -1 and false as 0.
        /// </summary>
        [DispId(0x40030006)]
        bool pbHaben { [DispId(0x40030006), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x40030006), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// Currency marshaling turns the decimal into a 64-bit integer scaled by 10,000, keeping
        /// four decimal places. For example, 12.34567 becomes 123457 and reads back as 12.3457. A
        /// value beyond about ±922 trillion does not fit, and the set fails with an overflow error.
        /// </summary>
        [DispId(0x40030007)]
        decimal pcBetrag { [DispId(0x40030007), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Currency)] get; [DispId(0x40030007), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Currency)] set; }

        [DispId(0x40030008)]
        string psBeleg1 { [DispId(0x40030008), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x40030008), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x40030009)]
        string psBeleg2 { [DispId(0x40030009), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x40030009), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// DateTime crosses as an OLE Automation DATE, a double whose whole part counts days and
        /// whose fraction is the time of day, so a fraction of .5 carries noon.
        /// </summary>
        [DispId(0x4003000a)]
        DateTime pdtDatum_Beleg { [DispId(0x4003000a), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x4003000a), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(0x4003000b)]
        string psText { [DispId(0x4003000b), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x4003000b), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// A byte crosses as an unsigned 8-bit value, so only 0 to 255 can be stored, and the
        /// interface gives no meaning to particular values.
        /// </summary>
        [DispId(0x4003000c)]
        byte pbyStorno { [DispId(0x4003000c), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x4003000c), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(0x4003000d)]
        string psKost1 { [DispId(0x4003000d), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x4003000d), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x4003000e)]
        string psKost2 { [DispId(0x4003000e), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x4003000e), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x4003000f)]
        string psKostenart { [DispId(0x4003000f), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x4003000f), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x40030010)]
        bool pbIsZbr { [DispId(0x40030010), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x40030010), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(0x40030012)]
        DateTime pdtFaelligkeit { [DispId(0x40030012), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x40030012), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(0x40030013)]
        DateTime pdtValuta { [DispId(0x40030013), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x40030013), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(0x40030014)]
        DateTime pdtLeistungsdatum { [DispId(0x40030014), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x40030014), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// int here is the 32-bit COM long, passed by value with no conversion.
        /// </summary>
        [DispId(0x40030015)]
        int plSkontoTage { [DispId(0x40030015), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x40030015), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(0x40030016)]
        decimal pcSkontoProzent { [DispId(0x40030016), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Currency)] get; [DispId(0x40030016), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Currency)] set; }

        [DispId(0x40030017)]
        string psUStId { [DispId(0x40030017), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x40030017), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x40030019)]
        decimal pcFremdWaehrung { [DispId(0x40030019), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Currency)] get; [DispId(0x40030019), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Currency)] set; }

        [DispId(0x4003001a)]
        string psWaehrungIso { [DispId(0x4003001a), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x4003001a), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x4003001b)]
        int plWaehrungId { [DispId(0x4003001b), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x4003001b), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// pdKurs is a plain 8-byte double passed as is. Unlike the Currency amounts, it is not
        /// scaled or rounded to four places.
        /// </summary>
        [DispId(0x4003001c)]
        double pdKurs { [DispId(0x4003001c), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x4003001c), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(0x4003001e)]
        decimal pcBetragSkonto { [DispId(0x4003001e), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Currency)] get; [DispId(0x4003001e), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// short is a 16-bit signed value from -32768 to 32767, and C# will not narrow an int into
        /// it implicitly, so callers must cast before assigning.
        /// </summary>
        [DispId(0x4003001f)]
        short piStSchlArtSkonto { [DispId(0x4003001f), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x4003001f), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// This is the last declared property and holds the final vtable slot. New members can be
        /// appended only after it, so the slots above do not shift, and only if the COM interface
        /// defines them in that order.
        /// </summary>
        [DispId(0x40030020)]
        int plStSchlNrSkonto { [DispId(0x40030020), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x40030020), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
    }
}
