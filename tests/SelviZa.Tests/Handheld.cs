using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SelviZa.Tests
{
    /// <summary>
    /// A handheld: a data folder of its own, on which each Run starts the built AndroidHost in a child
    /// process (the app's statics live for the process), from the launcher, and types the commands.
    /// </summary>
    public sealed class Handheld : IDisposable
    {
        public readonly string Folder = Directory.CreateTempSubdirectory("selviza-handheld-").FullName;
        /// <summary>The host's start options beyond the data folder (--link URI: the app is opened by a link).</summary>
        public string[] Options = { };

        /// <summary>A fresh device with no data, or a copy of the template's data folder.</summary>
        public Handheld(string template = null)
        {
            foreach (string file in template == null ? new string[0] : Directory.GetFiles(template, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(Folder, Path.GetRelativePath(template, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
        }

        /// <summary>
        /// Starts the app, types the commands and closes it. [0] is the first screen, [i] what the host
        /// answered to commands[i - 1] (it prints "> command" before each answer).
        /// </summary>
        public string[] Run(params string[] commands)
        {
            using Process host = Start("AndroidHost", new[] { "--data", Folder }.Concat(Options).ToArray());
            Task<string> output = host.StandardOutput.ReadToEndAsync(), errors = host.StandardError.ReadToEndAsync();
            foreach (string command in commands)
                host.StandardInput.WriteLine(command);
            host.StandardInput.Close();
            bool ended = host.WaitForExit(180000);
            if (!ended)
                host.Kill(true);
            string transcript = output.Result;
            if (!ended || host.ExitCode != 0)
                throw new Exception((ended ? "the host exited with " + host.ExitCode : "the host hung") + ":\n" + transcript + errors.Result);
            var answers = new List<string>();
            int from = 0;
            foreach (string command in commands)
            {
                int to = transcript.IndexOf("> " + command + "\n", from, StringComparison.Ordinal);
                answers.Add(transcript.Substring(from, to - from));
                from = to + command.Length + 3;
            }
            answers.Add(transcript.Substring(from));
            return answers.ToArray();
        }

        /// <summary>Starts one of the built programs under stubs/ (built with the tests, in their configuration).</summary>
        internal static Process Start(string program, params string[] arguments)
        {
            var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/', '\\'));     // tests/SelviZa.Tests/bin/<configuration>/<framework>
            string root = output.Parent.Parent.Parent.Parent.Parent.FullName;
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add(Path.Combine(root, "stubs", program, "bin", output.Parent.Name, output.Name, program + ".dll"));
            foreach (string argument in arguments)
                start.ArgumentList.Add(argument);
            return Process.Start(start);
        }

        public void Dispose() => Directory.Delete(Folder, true);
    }
}
