namespace SBA.Record.Interface
{
    /// <summary>
    /// An archive connector: the archive framework asks it for the viewer and the archiver of its
    /// archive.
    /// </summary>
    public abstract class Connector
    {
        public enum SBAModul
        {
            Scannen
        }

        public abstract IRecordViewer GetRecordViewer();

        public abstract IRecordArchiver GetRecordArchiver();
    }
}
