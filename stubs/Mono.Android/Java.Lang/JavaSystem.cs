// Stand-in for java.lang.System, Runtime and Process (no Java VM here): the host's own clock,
// line separator and processes (run without a shell, as Java's exec does); exit ends the app's process on the device.
using System;
using System.Diagnostics;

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
            var info = new ProcessStartInfo(command[0]) { RedirectStandardOutput = true, UseShellExecute = false };
            for (int i = 1; i < command.Length; i++) info.ArgumentList.Add(command[i]);
            try { return new Process(System.Diagnostics.Process.Start(info)); }
            catch (System.ComponentModel.Win32Exception e) { throw new Java.IO.IOException("Cannot run program \"" + command[0] + "\": " + e.Message); }
        }
    }

    public sealed class Process : Object
    {
        readonly System.Diagnostics.Process process;
        internal Process(System.Diagnostics.Process process) { this.process = process; }
        public System.IO.Stream InputStream => process.StandardOutput.BaseStream;
        public int WaitFor() { process.WaitForExit(); return process.ExitCode; }
    }
}
