/*
 * Describes how the cEinzelfeldPflege component's default interface is called from .NET: each
 * property appears as a get_X/set_X method pair under one DispId, and a handful of plain methods
 * sit among the pairs. Client code holds the object through cEinzelfeldPflegeClass, which adds no
 * members and carries the CoClass link to cEinzelfeldPflegeClassClass. Every setter takes its
 * value by reference, so a caller must pass a variable rather than a literal, and the component
 * may change that variable during the call.
 */
namespace Interop.srvBuSchiene
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The default interface of the cEinzelfeldPflege class, in the get_/set_ form: each property
    /// put takes its value by reference, so the type library's properties come over as method
    /// pairs that share a DispId. The members stand in the order that cEinzelfeldPflegeClassClass
    /// implements them. Its IID is the component's type library's, which is not in these files, so
    /// the interface is declared without ComImport and is reached only through the coclass.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface _cEinzelfeldPflegeClass
    {
        /// <summary>
        /// Because the value goes by reference, a literal cannot be handed over directly: bool on =
        /// true; set_pbMitProtokoll(ref on); afterwards on holds whatever the component left in it.
        /// </summary>
        [DispId(1745027094), MethodImpl(MethodImplOptions.InternalCall)]
        void set_pbMitProtokoll([In][Out] ref bool p0);

        /// <summary>
        /// The getter shares the setter's DispId; IDispatch tells the two apart by the kind of
        /// invocation (property get or put), not by the number.
        /// </summary>
        [DispId(1745027094), MethodImpl(MethodImplOptions.InternalCall)]
        bool get_pbMitProtokoll();

        [DispId(1745027093), MethodImpl(MethodImplOptions.InternalCall)]
        void set_pbAutoKonsolidierung([In][Out] ref bool p0);

        [DispId(1745027093), MethodImpl(MethodImplOptions.InternalCall)]
        bool get_pbAutoKonsolidierung();

        [DispId(1745027092), MethodImpl(MethodImplOptions.InternalCall)]
        void set_pbBuSchieneChkNurFehler([In][Out] ref bool p0);

        [DispId(1745027092), MethodImpl(MethodImplOptions.InternalCall)]
        bool get_pbBuSchieneChkNurFehler();

        [DispId(1745027091), MethodImpl(MethodImplOptions.InternalCall)]
        void set_pbBuSchieneChkMitProtokoll([In][Out] ref bool p0);

        [DispId(1745027091), MethodImpl(MethodImplOptions.InternalCall)]
        bool get_pbBuSchieneChkMitProtokoll();

        /// <summary>
        /// psErrtext crosses as a BSTR in both directions, and a null string goes over as a null
        /// BSTR.
        /// </summary>
        [DispId(1745027090), MethodImpl(MethodImplOptions.InternalCall)]
        void set_psErrtext([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027090), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_psErrtext();

        /// <summary>
        /// plZustand and the other int members are 32-bit values, set through a ref variable in the
        /// same way as the bool flags.
        /// </summary>
        [DispId(1745027089), MethodImpl(MethodImplOptions.InternalCall)]
        void set_plZustand([In][Out] ref int p0);

        [DispId(1745027089), MethodImpl(MethodImplOptions.InternalCall)]
        int get_plZustand();

        [DispId(1745027088), MethodImpl(MethodImplOptions.InternalCall)]
        void set_plAnzKostFehler([In][Out] ref int p0);

        [DispId(1745027088), MethodImpl(MethodImplOptions.InternalCall)]
        int get_plAnzKostFehler();

        [DispId(1745027087), MethodImpl(MethodImplOptions.InternalCall)]
        void set_plBusatz_OP_Ausgegeben([In][Out] ref int p0);

        [DispId(1745027087), MethodImpl(MethodImplOptions.InternalCall)]
        int get_plBusatz_OP_Ausgegeben();

        [DispId(1745027086), MethodImpl(MethodImplOptions.InternalCall)]
        void set_pbKostArt([In][Out] ref bool p0);

        [DispId(1745027086), MethodImpl(MethodImplOptions.InternalCall)]
        bool get_pbKostArt();

        [DispId(1745027085), MethodImpl(MethodImplOptions.InternalCall)]
        void set_pbKost1([In][Out] ref bool p0);

        [DispId(1745027085), MethodImpl(MethodImplOptions.InternalCall)]
        bool get_pbKost1();

        [DispId(1745027084), MethodImpl(MethodImplOptions.InternalCall)]
        void set_pbKost2([In][Out] ref bool p0);

        [DispId(1745027084), MethodImpl(MethodImplOptions.InternalCall)]
        bool get_pbKost2();

        [DispId(1745027083), MethodImpl(MethodImplOptions.InternalCall)]
        void set_pbKost3([In][Out] ref bool p0);

        [DispId(1745027083), MethodImpl(MethodImplOptions.InternalCall)]
        bool get_pbKost3();

        [DispId(1745027082), MethodImpl(MethodImplOptions.InternalCall)]
        void set_psKostArt([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027082), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_psKostArt();

        [DispId(1745027081), MethodImpl(MethodImplOptions.InternalCall)]
        void set_psKost1([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027081), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_psKost1();

        [DispId(1745027080), MethodImpl(MethodImplOptions.InternalCall)]
        void set_psKost2([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027080), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_psKost2();

        [DispId(1745027079), MethodImpl(MethodImplOptions.InternalCall)]
        void set_psKost3([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027079), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_psKost3();

        /// <summary>
        /// The counters from here down to plAnzFolgeBuchungsNummer are int read/write pairs whose
        /// DispIds fall by one per pair, from 1745027078 to 1745027072.
        /// </summary>
        [DispId(1745027078), MethodImpl(MethodImplOptions.InternalCall)]
        void set_plAnzGedruckteBuchungen([In][Out] ref int p0);

        [DispId(1745027078), MethodImpl(MethodImplOptions.InternalCall)]
        int get_plAnzGedruckteBuchungen();

        [DispId(1745027077), MethodImpl(MethodImplOptions.InternalCall)]
        void set_plAnzOK([In][Out] ref int p0);

        [DispId(1745027077), MethodImpl(MethodImplOptions.InternalCall)]
        int get_plAnzOK();

        [DispId(1745027076), MethodImpl(MethodImplOptions.InternalCall)]
        void set_plAnzGedrucktOk([In][Out] ref int p0);

        [DispId(1745027076), MethodImpl(MethodImplOptions.InternalCall)]
        int get_plAnzGedrucktOk();

        [DispId(1745027075), MethodImpl(MethodImplOptions.InternalCall)]
        void set_plAnzFehlerhaft([In][Out] ref int p0);

        [DispId(1745027075), MethodImpl(MethodImplOptions.InternalCall)]
        int get_plAnzFehlerhaft();

        [DispId(1745027074), MethodImpl(MethodImplOptions.InternalCall)]
        void set_plAnzGedrucktFehlerhaft([In][Out] ref int p0);

        [DispId(1745027074), MethodImpl(MethodImplOptions.InternalCall)]
        int get_plAnzGedrucktFehlerhaft();

        [DispId(1745027073), MethodImpl(MethodImplOptions.InternalCall)]
        void set_plAnzAutoKonsolidierung([In][Out] ref int p0);

        [DispId(1745027073), MethodImpl(MethodImplOptions.InternalCall)]
        int get_plAnzAutoKonsolidierung();

        [DispId(1745027072), MethodImpl(MethodImplOptions.InternalCall)]
        void set_plAnzFolgeBuchungsNummer([In][Out] ref int p0);

        [DispId(1745027072), MethodImpl(MethodImplOptions.InternalCall)]
        int get_plAnzFolgeBuchungsNummer();

        /// <summary>
        /// Init, ShowProtokoll, InitProtokoll and gProtokollReset are plain methods with DispIds
        /// from a second range, not property pairs; their numbers are taken as they stand, because
        /// only an exact match reaches a method.
        /// </summary>
        [DispId(1610809370), MethodImpl(MethodImplOptions.InternalCall)]
        void Init();

        /// <summary>
        /// iModal is a 16-bit short passed by reference, so it too needs a local variable;
        /// sParentForm is marked Optional in metadata but is still a ref string, so a caller passes
        /// a variable for it.
        /// </summary>
        [DispId(1610809371), MethodImpl(MethodImplOptions.InternalCall)]
        void ShowProtokoll([In][Out] ref short iModal, [In][Out][MarshalAs(UnmanagedType.BStr)][Optional] ref string sParentForm);

        [DispId(1610809375), MethodImpl(MethodImplOptions.InternalCall)]
        void InitProtokoll();

        [DispId(1610809379), MethodImpl(MethodImplOptions.InternalCall)]
        void gProtokollReset();

        /// <summary>
        /// plBruttoNetto comes after the methods instead of inside the descending run of
        /// properties, and its DispId 1745027108 lies outside that run; calls through IDispatch go
        /// by that number, not by where the pair stands.
        /// </summary>
        [DispId(1745027108), MethodImpl(MethodImplOptions.InternalCall)]
        void set_plBruttoNetto([In][Out] ref int p0);

        [DispId(1745027108), MethodImpl(MethodImplOptions.InternalCall)]
        int get_plBruttoNetto();
    }

    /// <summary>
    /// The coclass interface: a client declares its variables with this type, and the coclass
    /// attribute names the class that creates the component.
    /// </summary>
    [CoClass(typeof(cEinzelfeldPflegeClassClass))]
    public interface cEinzelfeldPflegeClass : _cEinzelfeldPflegeClass
    {
    }
}
