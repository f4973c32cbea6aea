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
	}
}
