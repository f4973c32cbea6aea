using System.Diagnostics;

namespace DRAVABEX.Diagnostics
{
	/// <summary>Debug output of the DRAVABEX parts.</summary>
	public static class Dbg
	{
		/// <summary>Writes text to the trace listeners; level 1 is the most important.</summary>
		public static void D(int level, string text)
		{
			Trace.WriteLine(text, "DRAVABEX " + level);
		}
	}
}
