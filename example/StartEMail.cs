using System;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using DRAVABEX.Applications.KOrg.EMail;
using DRAVABEX.TsenitNET;

// Host.exe EMail <documentId>: the document container opens a document of the E-mail application.
// The application has no window of its own; the filed mail shows in Outlook's window (or the part
// says why it cannot). The container waits for that window and then quits the application.
static class StartEMail
{
    public static int Run(string[] args)
    {
        int documentId;
        if (args.Length != 1 || !int.TryParse(args[0], out documentId))
        {
            Console.Error.WriteLine("usage: Host.exe EMail <documentId>");
            return 2;
        }
        string connectionString = ConfigurationManager.ConnectionStrings["DRAVABEX"].ConnectionString;
        EMailProxy proxy = new EMailProxy { ConnectionString = connectionString };
        InitTsenitMessage message = new InitTsenitMessage { DocumentId = documentId };
        proxy.InitApp(message);
        Form window = Application.OpenForms.Cast<Form>().FirstOrDefault();
        if (window != null)
        {
            Application.Run(window);
        }
        TsenitMessage quit = new TsenitMessage();
        proxy.Quit(ref quit);
        return message.InitAppFailed ? 1 : 0;
    }
}
