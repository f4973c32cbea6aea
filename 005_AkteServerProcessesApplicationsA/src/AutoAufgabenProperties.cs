namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
    /// <summary>
    /// Keys of the container properties this document reads.
    /// </summary>
    static class AutoAufgabenProperties
    {
        /// <summary>
        /// The task type to show, as the number of Enums.AufgabenArt.
        /// </summary>
        internal const string Aufgabenart = "Aufgabenart";
    }
}
