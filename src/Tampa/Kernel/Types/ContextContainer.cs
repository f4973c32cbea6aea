namespace Tampa.Kernel.Types
{
    /// <summary>Extended context data of a document (dialog results, print destination files …).</summary>
    public class ContextContainer
    {
    }
}
