// Stand-in for the game's servers (login, stats, match), not the real ones: command-line entry point.
using System.Globalization;
using System.Runtime.InteropServices;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var server = new Server();
            for (int i = 0; i < args.Length; i++)
            {
                string next = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--version" when next != null: server.Version = next; i++; break;
                    case "--match-wait" when next != null: server.MatchWaitSeconds = double.Parse(next, CultureInfo.InvariantCulture); i++; break;
                    case "--data" when next != null: server.DataDir = next; i++; break;
                    default:
                        Console.Error.WriteLine("usage: GameServer [--version V] [--match-wait SECONDS] [--data DIR]");
                        return 2;
                }
            }

            using var quit = new ManualResetEventSlim();
            void OnSignal(PosixSignalContext ctx) { ctx.Cancel = true; quit.Set(); }
            using var sigInt = PosixSignalRegistration.Create(PosixSignal.SIGINT, OnSignal);
            using var sigTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, OnSignal);

            server.Start();
            Console.WriteLine($"listening: http 127.0.0.1:{server.HttpPort}, match 127.0.0.1:{server.MatchPort}, version {server.Version}, match wait {server.MatchWaitSeconds}s, data {server.DataDir}");
            quit.Wait();
            server.Stop();
            Console.WriteLine("stopped");
            return 0;
        }
    }
}
