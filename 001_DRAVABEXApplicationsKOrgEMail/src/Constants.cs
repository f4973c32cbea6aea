/*
 * Holds the record-type codes, whose values match the TypeId column built by the import query, and
 * two command names.
 */
namespace DRAVABEX.Applications.KOrg.EMail
{
	/// <summary>
	/// Stores constants
	/// </summary>
	public sealed class Constants
	{
		public enum Aktentyp
		{
			Mitarbeiter = 8,
			Partner = 7,
			Kanzlei = 2,
			Mandant = 1
		}

		public const string CommandImport = "IMPORT";
		public const string CommandCreateRule = "CREATE_RULE";

		public Constants()
		{

		}
	}
}
