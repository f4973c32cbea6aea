namespace DRAVABEX.TsenitNET
{
	/// <summary>The kind of Akte a document is opened in.</summary>
	public enum Location
	{
		Unbekannt,
		Mandant,
		Kanzlei,
		Zentralakte
	}
}
