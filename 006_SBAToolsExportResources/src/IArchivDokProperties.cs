namespace SBA.Tools.Export.Resources
{
    /// <summary>
    /// A booking record's archived document: its archive id and the booking it belongs to.
    /// </summary>
    public interface IArchivDokProperties
    {
        string ArchivGUID { get; set; }
        int BusLfdNr { get; set; }
        int BusZustand { get; set; }
        int BusMonat { get; set; }
        int KalMonat { get; set; }
    }
}
