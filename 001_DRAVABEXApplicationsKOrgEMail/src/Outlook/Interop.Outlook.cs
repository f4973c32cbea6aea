/*
 * Declares embedded COM interop types for Outlook: an Attachments collection, inspector-close and
 * save-as format enums, and a mail item interface exposing attachments, its inspector and SaveAs.
 * Each member call is dispatched by the COM runtime to the listed DispId on the interface with the
 * given Guid. TypeIdentifier lets these local declarations be treated as equivalent to the
 * matching Outlook type library types.
 */
using STAThreadAttribute = System.STAThreadAttribute;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Outlook {
    [TypeIdentifier()]
    [DefaultMember("Item")]
    [Guid("0006303C-0000-0000-C000-000000000046")]
    [ComImport()]
    public interface Attachments : System.Collections.IEnumerable {
        [DispId(80)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(80)] get; }
    }

    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Outlook.OlInspectorClose")]
    public enum OlInspectorClose {
        olSave = 0,
        olDiscard = 1,
        olPromptForSave = 2,
    }

    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Outlook.OlSaveAsType")]
    public enum OlSaveAsType {
        olTXT = 0,
        olRTF = 1,
        olTemplate = 2,
        olMSG = 3,
        olDoc = 4,
        olHTML = 5,
        olVCard = 6,
        olVCal = 7,
        olICal = 8,
        olMSGUnicode = 9,
    }

    [TypeIdentifier()]
    [Guid("00063034-0000-0000-C000-000000000046")]
    [ComImport()]
    public interface _MailItem {
        [DispId(63509)]
        Attachments Attachments { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(63509)] get; }

        [DispId(61502)]
        Inspector GetInspector { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(61502)] get; }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(61521)]
        void SaveAs([In] [MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional] [MarshalAs(UnmanagedType.Struct)] object Type);
    }
}
