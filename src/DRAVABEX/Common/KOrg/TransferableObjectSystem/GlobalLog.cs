using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;

namespace DRAVABEX.Common.KOrg.TransferableObjectSystem
{
	/// <summary>
	/// The log of the transferable object system: a file named by the setting "GlobalLog", or the
	/// trace listeners when it is not set.
	/// </summary>
	public class GlobalLog
	{
		private static readonly GlobalLog _instance = new GlobalLog();

		public static GlobalLog GetInstance()
		{
			return _instance;
		}

		public void Info(string text) { Write("INFO", text); }
		public void Warning(string text) { Write("WARNING", text); }
		public void Error(string text) { Write("ERROR", text); }
		public void Fatal(string text) { Write("FATAL", text); }

		private void Write(string level, string text)
		{
			string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + level + " " + text;
			string file = ConfigurationManager.AppSettings["GlobalLog"];
			if (string.IsNullOrEmpty(file))
			{
				Trace.WriteLine(line);
				return;
			}
			lock (this)
			{
				File.AppendAllText(file, line + Environment.NewLine);
			}
		}
	}
}
