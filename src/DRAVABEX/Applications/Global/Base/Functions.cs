using System;
using System.Globalization;
using System.Threading;

namespace DRAVABEX.Applications.Global.Base
{
	/// <summary>Common functions of the DRAVABEX applications.</summary>
	public static class Functions
	{
		/// <summary>
		/// Thread locale: the current thread works in German (de-DE) until the returned object is
		/// disposed, which restores the previous cultures.
		/// </summary>
		public static IDisposable GetTL()
		{
			return new ThreadLocale(new CultureInfo("de-DE"));
		}

		private class ThreadLocale : IDisposable
		{
			private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;
			private readonly CultureInfo _uiCulture = Thread.CurrentThread.CurrentUICulture;

			public ThreadLocale(CultureInfo culture)
			{
				Thread.CurrentThread.CurrentCulture = culture;
				Thread.CurrentThread.CurrentUICulture = culture;
			}

			public void Dispose()
			{
				Thread.CurrentThread.CurrentCulture = _culture;
				Thread.CurrentThread.CurrentUICulture = _uiCulture;
			}
		}
	}
}
