namespace Dorrinex.Diagnostics
{
    /// <summary>
    /// Named trace source; its listeners come from the program's configuration (system.diagnostics).
    /// </summary>
    public class TraceSource
    {
        private readonly System.Diagnostics.TraceSource _source;

        public TraceSource(string name)
        {
            _source = new System.Diagnostics.TraceSource(name, System.Diagnostics.SourceLevels.Information);
        }

        public void TraceInformation(string message)
        {
            _source.TraceInformation(message);
            _source.Flush();
        }
    }
}
