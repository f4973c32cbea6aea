/*
 * Mutable record of a document's context ids and names; nothing is checked or derived, so unset
 * ints stay 0 and AppName, DocVName and Container stay null.
 */
using Tampa.Kernel.Types;

namespace Tampa.Kernel
{
    /// <summary>The context a legacy document runs in: its Akte, application, template, year and person.</summary>
    public class ContextData
    {
        public int AktenId { get; set; }
        public int Aktentyp { get; set; }
        public int AppId { get; set; }
        public string AppName { get; set; }
        /// <summary>
        /// Holds a reference, so callers sharing a ContextData share one container.
        /// </summary>
        public ContextContainer Container { get; set; }
        public int DocId { get; set; }
        public int DocVId { get; set; }
        public int DocVKey { get; set; }
        public string DocVName { get; set; }
        public int Jahr { get; set; }
        public int ManNr { get; set; }
        public int MitId { get; set; }
        public int PersonId { get; set; }
        public int ZeitId { get; set; }
        public int ZustKanzlei { get; set; }
    }
}
