namespace Daltetec.Rewe.Client.Core.Infrastructure
{
    /// <summary>Where a document is sent to.</summary>
    public enum SendToOutputType
    {
        Pdf,
        Mail,
        Archive,
        AocDocs,
        ESignatur,
        FpServ,
        FpIntServ
    }

    /// <summary>How a document is printed.</summary>
    public enum PrintMode
    {
        Preview,
        PrintWithDialog,
        PrintWithoutDialog
    }
}
