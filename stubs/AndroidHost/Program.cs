// Stands in for the device's user (no Android here): starts the app's launcher, then reads one command a line from standard input.
using System;
using System.IO;

namespace AndroidHost
{
    static class Program
    {
        static void Main(string[] args)
        {
            string data = "host-data";
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--data") data = args[++i];
            var session = new HostSession(Path.GetFullPath(data));
            Console.Write(session.Start());
            string line;
            while (!session.Quit && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                Console.Write(session.Run(line));
            }
        }
    }
}
