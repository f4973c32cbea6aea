/*
 * Declares a COM interface so managed code can call two members of an external COM object. Neither
 * member has a managed body; the runtime marshals each call to the COM side.
 */
namespace srvUIConst
{
    /// <summary>
    /// The GUID ties this declaration to the COM interface, and type equivalence lets other
    /// declarations with the same GUID count as this type.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("84CEDAD4-FD21-11D1-9322-00005A11B834")]
    public interface _UIInterfaceClass
    {
        /// <summary>
        /// lParam and vParam are in/out, so the callee may change them. vParam is passed as a
        /// VARIANT and may be omitted.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809344)]
        void gNotify([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] UIInterfaceClass oNotify, [global::System.Runtime.InteropServices.InAttribute()] int lMSG, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] ref int lParam, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object vParam);

        /// <summary>
        /// Takes and returns nothing; its dispatch ID must match the COM member's.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809345)]
        void gInstall();

    }
}
