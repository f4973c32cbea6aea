using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SBA.ArchiveConnector.Dw;
using SBA.Record.Interface;

// Host.exe RecordViewer Dw|Xr <key or file> [client [office]]: the archive framework's part. It creates the connector
// (Dw: DocuWare, Xr: e-invoice), gets its record viewer, sets Parent, Dock and Documents, calls Start for the record
// and ShowDocs, and shows the window; closing it disposes the viewer. Like the framework, it runs in its program
// folder, where the DocuWare connector finds the DocuWare assemblies (Assemblies/).
static class StartRecordViewer
{
    public static int Run(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: Host.exe RecordViewer Dw|Xr <key or file> [client [office]]");
            return 2;
        }
        var document = File.Exists(args[1]) ? Path.GetFullPath(args[1]) : args[1];
        Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

        Connector connector = string.Equals(args[0], "Xr", StringComparison.OrdinalIgnoreCase) ? new ConnectorXr() : (Connector)new ConnectorDw();
        var info = new RecordInfo
        {
            User = Environment.UserName,
            AkteUser = Environment.UserName,
            ClientNo = args.Length > 2 ? int.Parse(args[2]) : 0,
            OfficeNo = args.Length > 3 ? int.Parse(args[3]) : 0
        };
        using (var form = new Form { Text = "Beleganzeige " + args[1], Width = 900, Height = 700 })
        using (var viewer = connector.GetRecordViewer())
        {
            viewer.Parent = form;
            viewer.Dock = DockStyle.Fill;
            viewer.Documents = new List<string> { document };
            viewer.Start(info);
            viewer.ShowDocs();
            Console.WriteLine(viewer.IsStarted ? "viewer started for " + document : "viewer not started");
            Application.Run(form);
        }
        return 0;
    }
}
