using System;
using System.Collections;
using System.IO;
using DRAVABEX.Applications.KOrg.EMail;

// Host.exe ImportMails <mail file>…: the Outlook add-in loader's "import" command. Like the loader,
// which saves the selected mails to temporary files that the application removes when done, it
// hands temporary copies of the files to the E-mail application; the import dialog opens.
static class StartImportMails
{
    public static int Run(string[] args)
    {
        return HandOver("ImportMails", Constants.CommandImport, args);
    }

    /// <summary>
    /// The loader's command on the mails as it hands them over: temporary copies of the files.
    /// </summary>
    internal static int HandOver(string name, string command, string[] files)
    {
        if (files.Length == 0)
        {
            Console.Error.WriteLine("usage: Host.exe " + name + " <mail file>…");
            return 2;
        }
        ArrayList mails = new ArrayList();
        foreach (string file in files)
        {
            string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".msg");
            File.Copy(file, copy);
            mails.Add(copy);
        }
        new EMailApplicationClass().ExecuteCommand(command, mails);
        return 0;
    }
}
