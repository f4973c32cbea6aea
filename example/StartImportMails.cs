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
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: Host.exe ImportMails <mail file>…");
            return 2;
        }
        new EMailApplicationClass().ExecuteCommand(Constants.CommandImport, TemporaryCopies(args));
        return 0;
    }

    /// <summary>
    /// The mails as the loader hands them over: temporary copies of the files.
    /// </summary>
    internal static ArrayList TemporaryCopies(string[] files)
    {
        ArrayList mails = new ArrayList();
        foreach (string file in files)
        {
            string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".msg");
            File.Copy(file, copy);
            mails.Add(copy);
        }
        return mails;
    }
}
