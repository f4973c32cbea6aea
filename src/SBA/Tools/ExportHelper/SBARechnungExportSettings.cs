/*
 * Plain holder of export switches with no logic of its own: every property is an unchecked
 * auto-property, so a new instance has all flags false, both counts at zero and OutputFileName
 * null, and the code that runs the export decides what those defaults mean.
 */
namespace SBA.Tools.ExportHelper
{
    /// <summary>
    /// What an SBA export writes: documents, views, index and booking data, packaging as ZIP.
    /// </summary>
    public class SBARechnungExportSettings
    {
        public bool AnnotationOutput { get; set; }
        public bool BuchungsExport { get; set; }
        public bool DmsHistoryExport { get; set; }
        public bool DocAnnoBrandingViewOutput { get; set; }
        public bool DocOutput { get; set; }
        public bool DocViewOutput { get; set; }
        public bool Embedded_XML_Schema { get; set; }
        public bool ExportAsZipFile { get; set; }
        public bool IndexExport { get; set; }
        public bool MandantenInfoExport { get; set; }
        /// <summary>
        /// Stored as given; zero or a negative count is not rejected here.
        /// </summary>
        public int MaxPackagedDocCount { get; set; }
        public bool NestedXMLFormat { get; set; }
        public string OutputFileName { get; set; }
        public bool PersonenkontenExport { get; set; }
        public bool SachkontenExport { get; set; }
        public bool ShowProgressBar { get; set; }
        public bool ThumbOutput { get; set; }
        public bool ThumbViewOutput { get; set; }
        public bool UseAbsoluteFilePath { get; set; }
        public bool UseOriginalDocFileName { get; set; }
        public bool VolltextOutput { get; set; }
        /// <summary>
        /// A long, unlike the int count, and also stored without any range check.
        /// </summary>
        public long ZipMaxOutputSegmentSize { get; set; }
    }
}
