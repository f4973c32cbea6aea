using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Presentation.Events;

namespace Daltetec.Framework.Client.Core.Infrastructure
{
    public static class FrameworkCommands
    {
        /// <summary>Run when the data path of the legacy transactions is set (parameter: the path).</summary>
        public static readonly CompositeCommand LegacyTransactionDataPathSet = new CompositeCommand();
    }

    /// <summary>Published with the new title when a document's title changes.</summary>
    public class DocumentTitleChangedEvent : CompositePresentationEvent<string>
    {
    }
}
