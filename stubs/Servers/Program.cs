// Stand-in for the game's outside servers (sync server, dictionary web service, Graph picture host):
// the console entry point. Usage: dotnet run --project stubs/Servers -- [--port 5080] [--data FILE]
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Servers
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 5080;
            string dataFile = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length)
                {
                    port = int.Parse(args[++i]);
                }
                else if (args[i] == "--data" && i + 1 < args.Length)
                {
                    dataFile = args[++i];
                }
                else
                {
                    Console.Error.WriteLine("usage: Servers [--port PORT] [--data FILE.json]");
                    return 2;
                }
            }

            StandInServer server = new StandInServer(dataFile);
            server.Start(port);
            ManualResetEvent stop = new ManualResetEvent(false);
            // Ctrl+C or a plain kill ends the run.
            using PosixSignalRegistration onInt = PosixSignalRegistration.Create(PosixSignal.SIGINT, e => { e.Cancel = true; stop.Set(); });
            using PosixSignalRegistration onTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, e => { e.Cancel = true; stop.Set(); });
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
