using System.ComponentModel;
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
		/// Shows the wiki page of a help topic in a help window whose link opens it in the browser
		/// (a message when the system cannot open it); appSettings "WikiHelpUrl" gives the address
		/// with {0} the help file and {1} the topic.
		/// </summary>
		public void ShowWikiHelp(string helpNamespace, string topic)
		{
			string url = string.Format(ConfigurationManager.AppSettings["WikiHelpUrl"] ?? "{0}#{1}", helpNamespace, topic);
			var link = new LinkLabel { Text = url, Dock = DockStyle.Fill };
			link.LinkClicked += (s, e) =>
			{
				try { Process.Start(url); }
				catch (Win32Exception ex) { MessageBox.Show(string.Format("{0} kann nicht geöffnet werden: {1}", url, ex.Message), "Hilfe", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
			};
			var form = new Form { Text = "Hilfe", Size = new Size(700, 120), StartPosition = FormStartPosition.CenterScreen };
			form.Controls.Add(link);
			form.Show();
		}
	}
}
