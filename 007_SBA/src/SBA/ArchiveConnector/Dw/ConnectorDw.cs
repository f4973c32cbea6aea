/*
 * Supplies the DocuWare-backed viewer and archiver, creating a new instance on each request.
 */
using SBA.Record.Interface;

namespace SBA.ArchiveConnector.Dw
{
    public class ConnectorDw : Connector
    {
        public override IRecordViewer GetRecordViewer()
        {
            return new RecordViewerDw();
        }

        public override IRecordArchiver GetRecordArchiver()
        {
            return new RecordArchiverDw();
        }
    }
}
