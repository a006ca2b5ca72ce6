// Stand-in for java.lang.System, Runtime and Process (no Java VM here): the host's own clock,
// line separator and processes (run without a shell, as Java's exec does; logcat is the device's own log); exit ends the app's process on the device.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Java.Lang
{
    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        public static string LineSeparator() => "\n";
        public static void Exit(int status) => Android.Host.Device.Exit();
    }

    public sealed class Runtime : Object
    {
        static readonly Runtime runtime = new Runtime();
        Runtime() { }

        public static Runtime GetRuntime() => runtime;

        public Process Exec(string command) => Exec(command.Split(' ', StringSplitOptions.RemoveEmptyEntries));

        public Process Exec(string[] command)
        {
            if (command[0] == "logcat") return Logcat(command);
            var info = new ProcessStartInfo(command[0]) { RedirectStandardOutput = true, UseShellExecute = false };
            for (int i = 1; i < command.Length; i++) info.ArgumentList.Add(command[i]);
            try { return new Process(System.Diagnostics.Process.Start(info)); }
            catch (System.ComponentModel.Win32Exception e) { throw new Java.IO.IOException("Cannot run program \"" + command[0] + "\": " + e.Message); }
        }

        // logcat *:E -d -t 'MM-dd HH:mm:ss.fff': the error lines of the device's log from that time on.
        static Process Logcat(string[] command)
        {
            string file = Path.Combine(Android.Host.Device.DataFolder, "logcat.txt"), since = command.SkipWhile(c => c != "-t").Skip(1).FirstOrDefault() ?? "";
            var lines = (File.Exists(file) ? File.ReadAllLines(file) : new string[0]).Where(l => l.Length > 19 && "EF".Contains(l[19]) && string.CompareOrdinal(l, since) >= 0);
            return new Process(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(string.Concat(lines.Select(l => l + "\n")))), null);
        }
    }

    public sealed class Process : Object
    {
        readonly System.Diagnostics.Process process;
        internal Process(System.Diagnostics.Process process) : this(process.StandardOutput.BaseStream, process) { }
        internal Process(Stream output, System.Diagnostics.Process process) { InputStream = output; this.process = process; }
        public Stream InputStream { get; }
        public int WaitFor() { process?.WaitForExit(); return process?.ExitCode ?? 0; }
    }
}
