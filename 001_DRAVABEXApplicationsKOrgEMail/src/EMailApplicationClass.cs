using System;
using System.Collections;

namespace DRAVABEX.Applications.KOrg.EMail
{
	/// <summary>
	/// The E-mail application as the Outlook add-in loader uses it: the loader hands it a command
	/// (Constants.CommandImport, Constants.CommandCreateRule) and the selected mails (Outlook mail
	/// items or paths of mail files).
	/// </summary>
	public class EMailApplicationClass : ApplicationClass
	{
		public void ExecuteCommand(string command, ArrayList eMails)
		{
			switch (command)
			{
				case Constants.CommandImport:
					ImportMails(eMails);
					break;
				case Constants.CommandCreateRule:
					CreateRule(eMails);
					break;
				default:
					throw new ArgumentException("Unbekanntes Kommando " + command);
			}
		}
	}
}
