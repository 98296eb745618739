using System;

namespace Host
{
    // The start: `dotnet run --project host [-- [SceneName] [--wakeup LINK]]`, then commands on
    // standard input: tree [path] | click PATH | type PATH TEXT | key KEY | network off|on | wait SECONDS | quit
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = null, wakeup = null;
            for (int i = 0; i < args.Length; i++)
                if (args[i] == "--wakeup" && i + 1 < args.Length) wakeup = args[++i]; else scene = args[i];
            Session s = new Session(scene, Console.Out, wakeup);
            string line;
            while (!s.Done && (line = Console.ReadLine()) != null) s.Run(line);
            return 0;
        }
    }
}
