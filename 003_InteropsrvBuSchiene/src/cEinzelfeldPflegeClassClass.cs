/*
 * Exposes a COM coclass to managed code. The runtime creates the real object from the class GUID,
 * and each member is an extern stub whose call is forwarded to that object, so no logic runs in
 * C#. Most members come as get_/set_ pairs that share one DispId and form the two accessors of a
 * single COM property holding a flag, a count or a text. The rest are a few parameterless
 * operations and a protocol display call. All values live inside the COM object, so a value
 * written through a setter is what later getters and operations on the same instance see.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Interop.srvBuSchiene
{
    /// <summary>
    /// ComImport with this Guid makes `new cEinzelfeldPflegeClassClass()` ask COM to create the
    /// object registered under that class id, and construction throws a COMException if it is not
    /// registered. FCanCreate marks the class as creatable. ClassInterfaceType.None means no extra
    /// class interface is generated, so callers reach the object through the two implemented
    /// interfaces.
    /// </summary>
    [ComImport]
    [Guid("7D7D056C-D106-4C81-B61A-4672A6CA2A1C")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class cEinzelfeldPflegeClassClass : _cEinzelfeldPflegeClass, cEinzelfeldPflegeClass
    {
        /// <summary>
        /// InternalCall on an extern method makes the runtime route the call to the COM object
        /// instead of running a managed body. The shared DispId ties this setter to
        /// get_pbMitProtokoll. The value is passed by reference ([In][Out]), so the caller's
        /// variable may hold a changed value when the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027094)]
        public virtual extern void set_pbMitProtokoll([In][Out] ref bool p0);

        /// <summary>
        /// Getters take no arguments and return the property value directly. A failing HRESULT from
        /// the COM side surfaces as a managed exception rather than a return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027094)]
        public virtual extern bool get_pbMitProtokoll();

        /// <summary>
        /// With no MarshalAs on a COM interop method, bool crosses as VARIANT_BOOL in both
        /// directions, as it does for every bool property in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027093)]
        public virtual extern void set_pbAutoKonsolidierung([In][Out] ref bool p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027093)]
        public virtual extern bool get_pbAutoKonsolidierung();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027092)]
        public virtual extern void set_pbBuSchieneChkNurFehler([In][Out] ref bool p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027092)]
        public virtual extern bool get_pbBuSchieneChkNurFehler();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027091)]
        public virtual extern void set_pbBuSchieneChkMitProtokoll([In][Out] ref bool p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027091)]
        public virtual extern bool get_pbBuSchieneChkMitProtokoll();

        /// <summary>
        /// Strings cross as BSTR in both directions. Because the setter takes the string by ref,
        /// the COM side may replace it, and the caller sees the new text afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027090)]
        public virtual extern void set_psErrtext([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027090)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_psErrtext();

        /// <summary>
        /// Int properties map to a 32-bit COM long, so values outside the int range cannot be
        /// passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027089)]
        public virtual extern void set_plZustand([In][Out] ref int p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027089)]
        public virtual extern int get_plZustand();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027088)]
        public virtual extern void set_plAnzKostFehler([In][Out] ref int p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027088)]
        public virtual extern int get_plAnzKostFehler();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027087)]
        public virtual extern void set_plBusatz_OP_Ausgegeben([In][Out] ref int p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027087)]
        public virtual extern int get_plBusatz_OP_Ausgegeben();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027086)]
        public virtual extern void set_pbKostArt([In][Out] ref bool p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027086)]
        public virtual extern bool get_pbKostArt();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027085)]
        public virtual extern void set_pbKost1([In][Out] ref bool p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027085)]
        public virtual extern bool get_pbKost1();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027084)]
        public virtual extern void set_pbKost2([In][Out] ref bool p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027084)]
        public virtual extern bool get_pbKost2();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027083)]
        public virtual extern void set_pbKost3([In][Out] ref bool p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027083)]
        public virtual extern bool get_pbKost3();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027082)]
        public virtual extern void set_psKostArt([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027082)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_psKostArt();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027081)]
        public virtual extern void set_psKost1([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027081)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_psKost1();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027080)]
        public virtual extern void set_psKost2([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027080)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_psKost2();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027079)]
        public virtual extern void set_psKost3([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027079)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_psKost3();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027078)]
        public virtual extern void set_plAnzGedruckteBuchungen([In][Out] ref int p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027078)]
        public virtual extern int get_plAnzGedruckteBuchungen();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027077)]
        public virtual extern void set_plAnzOK([In][Out] ref int p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027077)]
        public virtual extern int get_plAnzOK();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027076)]
        public virtual extern void set_plAnzGedrucktOk([In][Out] ref int p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027076)]
        public virtual extern int get_plAnzGedrucktOk();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027075)]
        public virtual extern void set_plAnzFehlerhaft([In][Out] ref int p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027075)]
        public virtual extern int get_plAnzFehlerhaft();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027074)]
        public virtual extern void set_plAnzGedrucktFehlerhaft([In][Out] ref int p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027074)]
        public virtual extern int get_plAnzGedrucktFehlerhaft();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027073)]
        public virtual extern void set_plAnzAutoKonsolidierung([In][Out] ref int p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027073)]
        public virtual extern int get_plAnzAutoKonsolidierung();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027072)]
        public virtual extern void set_plAnzFolgeBuchungsNummer([In][Out] ref int p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027072)]
        public virtual extern int get_plAnzFolgeBuchungsNummer();

        /// <summary>
        /// Takes and returns nothing, so any effect is held inside the COM object and shows up only
        /// through later calls on the same instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809370)]
        public virtual extern void Init();

        /// <summary>
        /// Both arguments go by reference: iModal is a 16-bit short, and sParentForm is a BSTR.
        /// [Optional] marks sParentForm as omittable in the COM signature, so late-bound or
        /// COM-aware callers may leave it out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809371)]
        public virtual extern void ShowProtokoll([In][Out] ref short iModal, [In][Out][MarshalAs(UnmanagedType.BStr)][Optional] ref string sParentForm);

        /// <summary>
        /// Like Init, this takes no arguments and returns nothing; whatever it sets up stays inside
        /// the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809375)]
        public virtual extern void InitProtokoll();

        /// <summary>
        /// Takes and returns nothing; its effect is visible only through later calls on this
        /// instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809379)]
        public virtual extern void gProtokollReset();

        /// <summary>
        /// Follows the same get/set pattern as the other int properties, but its DispId lies
        /// outside the consecutive run used by the rest. Every id must match the COM type library
        /// exactly, because late-bound callers dispatch by id, and a mismatch reaches the wrong
        /// member or fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027108)]
        public virtual extern void set_plBruttoNetto([In][Out] ref int p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027108)]
        public virtual extern int get_plBruttoNetto();
    }
}
