using System;
using SBA.Record.Interface;
using SBA.Tools.Export.Resources;

// Host.exe SbaLogin <user> <client> [office]: the SBA export tool's part for 006: logs the Akte's user
// in to the SBA archive for a client (and office), prints the result and the message, and logs out.
static class StartSbaLogin
{
    public static int Run(string[] args)
    {
        if (args.Length < 2 || !int.TryParse(args[1], out int client) || (args.Length > 2 && !int.TryParse(args[2], out _)))
        {
            Console.Error.WriteLine("usage: Host.exe SbaLogin <user> <client> [office]");
            return 2;
        }
        ResourcesInstance resources = new ResourcesInstance(new RecordInfo { AkteUser = args[0], ClientNo = client, OfficeNo = args.Length > 2 ? int.Parse(args[2]) : 0 });
        ResourcesInstance.ResourcesLoginResult result = resources.Login(out string message);
        Console.WriteLine(result + ": " + message);
        resources.Logout();
        return result == ResourcesInstance.ResourcesLoginResult.Successful ? 0 : 1;
    }
}
