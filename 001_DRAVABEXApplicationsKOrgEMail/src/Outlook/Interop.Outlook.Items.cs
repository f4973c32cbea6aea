using System.Runtime.InteropServices;

namespace Outlook {
    /// <summary>
    /// The mail item as the stores read it. Outlook's MailItem extends _MailItem; the members below
    /// are those of _MailItem that the stores read.
    /// </summary>
    [Guid("00061033-0000-0000-C000-000000000046")]
    [ComImport()]
    public interface MailItem : _MailItem {
        [DispId(61470)]
        string EntryID { get; }

        [DispId(3103)]
        string SenderEmailAddress { get; }

        [DispId(3588)]
        string To { get; }

        [DispId(55)]
        string Subject { get; }

        [DispId(37120)]
        string Body { get; }

        [DispId(3590)]
        System.DateTime ReceivedTime { get; }

        [DispId(57)]
        System.DateTime SentOn { get; }
    }

    /// <summary>
    /// The window showing an item.
    /// </summary>
    [Guid("00063005-0000-0000-C000-000000000046")]
    [ComImport()]
    public interface Inspector {
        [DispId(8467)]
        void Activate();

        [DispId(8451)]
        void Close([In] OlInspectorClose SaveMode);
    }

    [Guid("00063001-0000-0000-C000-000000000046")]
    [ComImport()]
    public interface Application {
        [DispId(61451)]
        NameSpace Session { [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// The session: the logged-on user and opening a mail file.
    /// </summary>
    [Guid("00063002-0000-0000-C000-000000000046")]
    [ComImport()]
    public interface NameSpace {
        [DispId(8449)]
        Recipient CurrentUser { [return: MarshalAs(UnmanagedType.Interface)] get; }

        [return: MarshalAs(UnmanagedType.IDispatch)]
        object OpenSharedItem([In] [MarshalAs(UnmanagedType.BStr)] string Path);
    }

    [Guid("00063045-0000-0000-C000-000000000046")]
    [ComImport()]
    public interface Recipient {
        [DispId(12289)]
        string Address { get; }
    }
}
