namespace DRAVABEX.TsenitNET
{
	/// <summary>The container's message that opens a document.</summary>
	public class InitTsenitMessage
	{
		/// <summary>Id of the document to open.</summary>
		public int DocumentId;
		/// <summary>The container's message parameter.</summary>
		public int lParam;
		/// <summary>Value handed back to the container.</summary>
		public int ReturnValue;
		/// <summary>Set by the application when the document cannot open; the container then closes it.</summary>
		public bool InitAppFailed;
	}

	/// <summary>The container's message that closes a document.</summary>
	public class TsenitMessage
	{
		public int ReturnValue;
	}

	/// <summary>A view of the document container.</summary>
	public class TsenitView
	{
	}

	/// <summary>What changed: the sender's change notification carries it to the views.</summary>
	public class ChangeEventArgs : System.EventArgs
	{
	}

	/// <summary>Where a document application files its documents.</summary>
	public enum DocumentTemplateLocation
	{
		None,
		eESMailDVDVL6,
		EMailAblage
	}

	/// <summary>Preferences a document application asks of the container.</summary>
	[System.Flags]
	public enum Preferences
	{
		None = 0,
		EMailAblage = 1
	}
}
