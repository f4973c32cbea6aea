using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DRAVABEX.Applications.KOrg.EMailAblage;
using DRAVABEX.TsenitNET;
using DRAVABEX.TsenitNET.KOrg;

// Host.exe EMailAblage [Year=…] [ResponsibleOffice=…] [ResponsibleClerk=…] [ResponsiblePartner=…] [AssociatedPersonType=…]
//   [AssociatedPerson=…] [ClerkId=…] [FiscalYearId=…] [Akte=<person id>]
// The document container's part for the "Liste der E-Mails": the properties (a person by number, or by id as #id) and the
// general properties from the command line, the proxy through InitApp, the view in a window with its menu, an Akte of the
// person given by Akte= to drop mails on, the print of OnPrintStart's data (as text on the standard output), Quit on close.
static class StartEMailAblage
{
    const int LParam = 1;

    public static int Run(string[] args)
    {
        var proxy = new EMailAblageProxy { ConnectionString = ConfigurationManager.ConnectionStrings["DRAVABEX"].ConnectionString };
        int aktePerson = 0;
        foreach (string arg in args)
        {
            string name = arg.Split('=')[0], value = arg.Substring(name.Length + 1);
            KOrgPropertyNames property;
            if (name == "Year") proxy.GeneralProperties.Year = int.Parse(value);
            else if (name == "ClerkId") proxy.GeneralProperties.ClerkId = int.Parse(value);
            else if (name == "FiscalYearId") proxy.GeneralProperties.FiscalYearId = int.Parse(value);
            else if (name == "Akte") aktePerson = int.Parse(value);
            else if (Enum.TryParse(name, out property)) proxy.SetProperty(property, value.StartsWith("#") ? (object)int.Parse(value.Substring(1)) : value);
            else { Console.Error.WriteLine("unknown argument " + arg); return 2; }
        }
        proxy.RefreshTree += (s, e) => Console.WriteLine("Baum aktualisiert: " + proxy.TreePath);
        proxy.InitApp(new InitTsenitMessage { lParam = LParam });

        var form = new Form { Text = "Liste der E-Mails", Width = 800, Height = 500, Menu = new MainMenu() };
        var print = new MenuItem("&Drucken", (s, e) => Print(proxy));
        form.Menu.MenuItems.Add(new MenuItem("&Datei", new[] { print, new MenuItem("&Beenden", (s, e) => form.Close()) }));
        Menu menu = proxy.PrimaryControl.GetMenu();
        if (menu != null) form.Menu.MenuItems.AddRange(menu.MenuItems.Cast<MenuItem>().ToArray());
        proxy.PrimaryControl.Dock = DockStyle.Fill;
        form.Controls.Add(proxy.PrimaryControl);

        var akte = new ListBox { Dock = DockStyle.Bottom, Height = 90, AllowDrop = true };
        akte.Items.Add("Akte der Person " + aktePerson + ": E-Mails hierher ziehen");
        akte.DragEnter += (s, e) => e.Effect = DragData(e.Data) != null ? DragDropEffects.Copy : DragDropEffects.None;
        akte.DragDrop += (s, e) => DropToAkte(proxy, DragData(e.Data), aktePerson, akte);
        form.Controls.Add(akte);

        form.FormClosed += (s, e) => { var msg = new TsenitMessage(); proxy.Quit(ref msg); };
        Application.Run(form);
        return 0;
    }

    // "DRAVABEXDragEMail|lParam|FiscalYearId|ReturnValue" of this container's document, else null.
    static string[] DragData(IDataObject data)
    {
        string[] parts = (data.GetData(typeof(string)) as string ?? "").Split('|');
        return parts.Length == 4 && parts[0] == "DRAVABEXDragEMail" && parts[1] == LParam.ToString() ? parts : null;
    }

    // The container links each document the application made to the Akte; a document of another person fails.
    static void DropToAkte(EMailAblageProxy proxy, string[] dragData, int aktePerson, ListBox akte)
    {
        IDictionary<int, string> documents;
        if (!proxy.DropToAkte(aktePerson, proxy.GeneralProperties.ClerkId, 1, int.Parse(dragData[2]), out documents))
        {
            return;
        }
        var failed = new Dictionary<int, string>();
        using (var connection = new SqlConnection(proxy.ConnectionString))
        {
            connection.Open();
            foreach (var document in documents)
            {
                var command = new SqlCommand("SELECT flPerson FROM tDocument WHERE idDocument = @id", connection);
                command.Parameters.AddWithValue("@id", document.Key);
                if (Convert.ToInt32(command.ExecuteScalar()) == aktePerson) akte.Items.Add("Dokument " + document.Key + ": " + document.Value);
                else failed[document.Key] = document.Value + ": gehört zu einer anderen Person";
            }
        }
        if (failed.Count > 0) proxy.DropToAkteFailed(failed);
    }

    static void Print(EMailAblageProxy proxy)
    {
        string description;
        DataView data;
        StringDictionary fixedText;
        proxy.OnPrintStart(out description, out data, out fixedText);
        Console.WriteLine(fixedText["Ueberschrift"] + " (" + description + ")");
        if (data == null) return;
        Console.WriteLine(string.Join("\t", data.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
        foreach (DataRowView row in data) Console.WriteLine(string.Join("\t", row.Row.ItemArray));
    }
}
