namespace DRAVABEX.Applications.KOrg.Postbuch
{
	/// <summary>
	/// Constants of the Postbuch and of the KOrg documents
	/// </summary>
	public sealed class Constants
	{
		/// <summary>
		/// Person types of an Akte; the values are those of DRAVABEX.Applications.KOrg.EMail.Constants.Aktentyp.
		/// </summary>
		public enum Aktentyp
		{
			Allgemein = 0,
			Mitarbeiter = 8,
			Partner = 7,
			Kanzlei = 2,
			Mandant = 1
		}
	}
}
