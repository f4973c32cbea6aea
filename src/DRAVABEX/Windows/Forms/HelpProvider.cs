using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVABEX.Windows.Forms
{
	/// <summary>
	/// The WinForms help provider under the DRAVABEX names: HelpFile is the help file (the
	/// HelpNamespace), DefaultHelpString the help topic of the wiki help.
	/// </summary>
	public class HelpProvider : System.Windows.Forms.HelpProvider
	{
		public string HelpFile
		{
			get { return HelpNamespace; }
			set { HelpNamespace = value; }
		}

		public string DefaultHelpString { get; set; }

		/// <summary>
		/// Shows the wiki page of a help topic in a help window whose link opens it in the browser;
		/// appSettings "WikiHelpUrl" gives the address with {0} the help file and {1} the topic.
		/// </summary>
		public void ShowWikiHelp(string helpNamespace, string topic)
		{
			string url = string.Format(ConfigurationManager.AppSettings["WikiHelpUrl"] ?? "{0}#{1}", helpNamespace, topic);
			var link = new LinkLabel { Text = url, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
			link.LinkClicked += (s, e) => Process.Start(url);
			var form = new Form { Text = "Hilfe", Size = new Size(500, 120), StartPosition = FormStartPosition.CenterScreen };
			form.Controls.Add(link);
			form.Show();
		}
	}
}
