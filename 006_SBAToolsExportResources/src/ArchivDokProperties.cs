/*
 * Data for one document of a PDF run: archive ID plus booking number, state, booking month and
 * calendar month.
 */
namespace SBA.Tools.Export.Resources
{
    public class ArchivDokProperties : IArchivDokProperties
    {
        public string ArchivGUID { get; set; }

        public int BusLfdNr { get; set; }
        public int BusZustand { get; set; }
        public int BusMonat { get; set; }
        public int KalMonat { get; set; }
    }
}
