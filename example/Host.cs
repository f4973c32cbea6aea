using System;
using System.Linq;

// Host.exe <Command> [arguments]: runs the host's part of one start. Each command is a static class
// Start<Command> in this folder with a method Run(string[] arguments).
static class Host
{
    [STAThread]
    static int Main(string[] args)
    {
        var start = args.Length == 0 ? null : typeof(Host).Assembly.GetType("Start" + args[0], false, true);
        if (start == null)
        {
            Console.Error.WriteLine("usage: Host.exe <command> [arguments]; commands: " +
                string.Join(", ", typeof(Host).Assembly.GetTypes().Where(t => t.Name.StartsWith("Start")).Select(t => t.Name.Substring(5))));
            return 2;
        }
        return (int)start.GetMethod("Run").Invoke(null, new object[] { args.Skip(1).ToArray() });
    }
}
