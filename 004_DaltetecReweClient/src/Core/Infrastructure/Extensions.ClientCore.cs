using Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages;

namespace Daltetec.Rewe.Client.Core.Infrastructure
{
	/// <summary>
	/// Set of extensions
	/// </summary>
	public static class Extensions
	{
		/// <summary>
		/// Converts <see cref="PrintMode"/> to <see cref="LegacyPrintMode"/>
		/// </summary>
		/// <param name="printMode">The source value</param>
		/// <returns>The converted value</returns>
		public static LegacyPrintMode ToLegacyPrintMode(this PrintMode printMode)
		{
			switch (printMode)
			{
				case PrintMode.Preview:
					return LegacyPrintMode.Preview;

				case PrintMode.PrintWithDialog:
					return LegacyPrintMode.PrintWithDialog;

				case PrintMode.PrintWithoutDialog:
					return LegacyPrintMode.PrintWithoutDialog;

				// PrintMode values with no legacy counterpart map to Undefined instead of
				// throwing.
				default:
					return LegacyPrintMode.Undefined;
			}
		}
	}
}
