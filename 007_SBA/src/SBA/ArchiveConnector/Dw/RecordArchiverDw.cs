using SBA.Record.Interface;

namespace SBA.ArchiveConnector.Dw
{
    /// <summary>
    /// The DocuWare connector's archiver; documents are filed in DocuWare itself.
    /// </summary>
    public class RecordArchiverDw : IRecordArchiver
    {
    }
}
