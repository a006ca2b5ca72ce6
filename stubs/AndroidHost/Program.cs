// Stands in for the device's user (no Android here): starts the app's launcher (or opens a link in it), then reads one command a line from standard input.
using System;
using System.IO;

namespace AndroidHost
{
    static class Program
    {
        static void Main(string[] args)
        {
            string data = "host-data", link = null;
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--link") link = args[++i];
            var session = new HostSession(Path.GetFullPath(data));
            Console.Write(session.Start(link));
            string line;
            while (!session.Quit && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                Console.Write(session.Run(line));
            }
        }
    }
}
