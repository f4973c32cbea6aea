using WFormBorderStyle = System.Windows.Forms.FormBorderStyle;
using WFormWindowState = System.Windows.Forms.FormWindowState;

namespace Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages
{
    public enum ObjectType { Word = 1, Api = 2 }
    /// <summary>
    /// The non-zero values are distinct powers of two from 1 to 16, so they do not overlap. The
    /// enum is not marked [Flags].
    /// </summary>
    public enum AktenTypen
    {
        Kanzlei = 2,
        Mandant = 1,
        Mitarbeiter = 8,
        Partner = 16,
        Undefined = 0,
        Zentralakte = 4
    }
    public enum DocumentLocation { Default = 0, Previous = 1, Next = 2, Me = 3 }
    public enum EndParameter { CloseAkte = 2, CloseDok = 1 }
    /// <summary>
    /// This enum shares its name with the Windows Forms type, which is why the aliases above are
    /// needed. It only knows Normal and Minimized.
    /// </summary>
    public enum FormWindowState
    {
        Normal = 0,
        Minimized = 1
    }
    /// <summary>
    /// The values are explicit and not sequential, with gaps such as 2, 4 and 7 to 9. Keep each
    /// number when adding or moving members.
    /// </summary>
    public enum LegacyPrintMode
    {
        /// <summary>
        /// Wir wissen es nicht
        /// </summary>
        Undefined = -1,
        /// <summary>
        /// Druck in CSV Datei
        /// </summary>
        Csv = 5,
        /// <summary>
        /// MAIL
        /// </summary>
        Mail = 12,
        /// <summary>
        /// PDF Direkt
        /// </summary>
        Pdf = 10,
        /// <summary>
        /// Druckvorschau
        /// </summary>
        Preview = 3,        
        /// <summary>
        /// RTF 
        /// </summary>
        Rtf = 11,
        /// <summary>
        /// Archiv
        /// </summary>
        Archive = 6,
        /// <summary>
        /// Drucken, mit Dialog
        /// </summary>
        PrintWithDialog = 0,
        /// <summary>
        /// Drucken ohnd Dialog
        /// </summary>
        PrintWithoutDialog = 1,
        /// <summary>
        /// Druck von Handakten
        /// </summary>
        AocDocs = 13,
        /// <summary>
        /// The highest value so far. Gaps remain between 13 and 17.
        /// </summary>
        ESignatur = 17
    }
    /// <summary>
    /// Ordered from no icon to the most severe style.
    /// </summary>
    public enum NotifyBarStyle
    {
        None = 0,
        Information =1, 
        Question = 2, 
        Exclamation = 3, 
        Critical = 4
    }
}
