/*
 * Supplies RecordViewerXr as its viewer; asking for an archiver always throws
 * NotImplementedException.
 */
using SBA.Record.Interface;
using System;

namespace SBA.ArchiveConnector.Dw
{
    public class ConnectorXr : Connector
    {
        public override IRecordViewer GetRecordViewer()
        {
            return new RecordViewerXr();
        }

        public override IRecordArchiver GetRecordArchiver()
        {
            throw new NotImplementedException("RecordArchiver not implemented for eRechnungen.");
        }
    }
}
