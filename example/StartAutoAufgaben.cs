using System;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using Akte.ServerProcesses.Applications.AutoAufgaben;
using DRAVABEX.TsenitNET;

// Host.exe AutoAufgaben <task type> [Location=Mandant|Kanzlei|Zentralakte] [ClientId=<id>]: the document
// container opens "Automatische Aufgaben" for a task type (its number) in an Akte: the proxy with
// the container's properties, InitApp, the primary control in a window with its menu; closing the window
// calls Quit, which may keep it open (unsaved changes, Cancel).
static class StartAutoAufgaben
{
    public static int Run(string[] args)
    {
        if (args.Length == 0 || !int.TryParse(args[0], out _))
        {
            Console.Error.WriteLine("usage: Host.exe AutoAufgaben <task type> [Location=Mandant|Kanzlei|Zentralakte] [ClientId=<id>]; task types: "
                + "0 DateiImportAktenmanager, 1 BuchungenAusAOC, 3 DorrinexOnlineRights, 4 AkteImporter, 5 Devisenkurse, "
                + "6 PortalnachrichtenLoeschen, 7 MandantenImport, 8 SmartConnectSync");
            return 2;
        }
        AutoAufgabenProxy proxy = new AutoAufgabenProxy { ConnectionString = ConfigurationManager.ConnectionStrings["DRAVABEX"].ConnectionString };
        proxy.Properties["Aufgabenart"] = args[0];
        proxy.Properties["Location"] = "Zentralakte";
        foreach (string[] property in args.Skip(1).Select(a => a.Split(new[] { '=' }, 2)).Where(p => p.Length == 2))
        {
            proxy.Properties[property[0]] = property[1];
        }
        InitTsenitMessage message = new InitTsenitMessage();
        proxy.InitApp(message);
        if (message.InitAppFailed)
        {
            TsenitMessage failed = new TsenitMessage();
            proxy.Quit(ref failed);
            return 1;
        }
        TsenitViewControl control = proxy.PrimaryControl;
        Form window = new Form { Text = control.Text, ClientSize = control.Size, StartPosition = FormStartPosition.CenterScreen };
        Menu menu = control.GetMenu();
        if (menu != null)
        {
            window.Menu = new MainMenu(menu.MenuItems.Cast<MenuItem>().ToArray());
        }
        control.Dock = DockStyle.Fill;
        window.Controls.Add(control);
        window.FormClosing += (s, e) =>
        {
            TsenitMessage quit = new TsenitMessage();
            proxy.Quit(ref quit);
            e.Cancel = quit.ReturnValue != 0;
        };
        Application.Run(window);
        return 0;
    }
}
