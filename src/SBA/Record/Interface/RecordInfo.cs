namespace SBA.Record.Interface
{
    /// <summary>
    /// The record (Akte) that the archive framework hands to a connector: who works on it and for
    /// which client and office.
    /// </summary>
    public class RecordInfo
    {
        public string User { get; set; }
        public string AkteUser { get; set; }
        public bool UserIsMandant { get; set; }
        public int ClientNo { get; set; }
        public int OfficeNo { get; set; }
    }
}
