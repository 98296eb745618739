using System;

namespace Host
{
    // The start: `dotnet run --project host [-- SceneName]`, then commands on standard input:
    // tree [path] | click PATH | type PATH TEXT | wait SECONDS | quit
    public static class Program
    {
        public static int Main(string[] args)
        {
            Session s = new Session(args.Length > 0 ? args[0] : null, Console.Out);
            string line;
            while (!s.Done && (line = Console.ReadLine()) != null) s.Run(line);
            return 0;
        }
    }
}
