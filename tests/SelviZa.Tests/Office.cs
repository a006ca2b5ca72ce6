using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using Xunit;

namespace SelviZa.Tests
{
    /// <summary>
    /// The office server stand-in (stubs/OfficeServer, its shipped seed) on a free loopback port, with a
    /// folder of its own, once per test collection; and a device with the route on it, set up once.
    /// </summary>
    public class Office : IDisposable
    {
        public readonly string Folder = Directory.CreateTempSubdirectory("selviza-office-").FullName;
        public readonly int Port;
        readonly Process server;
        readonly StringBuilder log = new StringBuilder();
        readonly Lazy<Handheld> route;

        public Office() : this(null) { }

        /// <summary>An office with a seed of its own: the shipped seed, copied to the seed folder (Folder/seed), which seed changes before the office starts.</summary>
        protected Office(Action<string> seed)
        {
            if (seed != null)
            {
                string folder = Directory.CreateDirectory(Path.Combine(Folder, "seed")).FullName;
                foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "seed")))
                    File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
                seed(folder);
            }
            Port = FreePort();
            server = Handheld.Start("OfficeServer", "--port", Port.ToString(), "--data", Folder);
            server.OutputDataReceived += (sender, e) => { lock (log) log.AppendLine(e.Data); };
            server.ErrorDataReceived += (sender, e) => { lock (log) log.AppendLine(e.Data); };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            if (!SpinWait.SpinUntil(() => server.HasExited || Log.Contains("Office server on"), 60000) || server.HasExited)
                throw new Exception("the office server did not start:\n" + Log);
            route = new Lazy<Handheld>(() =>
            {
                var template = new Handheld();
                string login = FirstRun(template)[^1];
                if (!login.StartsWith("activity LoginActivity") || !login.Contains("  [0] "))
                    throw new Exception("the first-run setup gave no route:\n" + login + Log);
                return template;
            });
        }

        /// <summary>A loopback port nothing listens on.</summary>
        internal static int FreePort()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        /// <summary>Changes the rows of a table in the seed folder (a table the seed lacks starts empty).</summary>
        protected static void Change(string seed, string table, Action<JsonArray> change)
        {
            string file = Path.Combine(seed, table + ".json");
            JsonArray rows = File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)).AsArray() : new JsonArray();
            change(rows);
            File.WriteAllText(file, rows.ToJsonString());
        }

        /// <summary>Sets the rows' values in the seed table (a row is matched by its ID, else added).</summary>
        protected static void Upsert(string seed, string table, string rows) => Change(seed, table, all =>
        {
            foreach (JsonObject row in JsonNode.Parse(rows).AsArray().Select(r => r.AsObject()))
            {
                JsonObject into = all.Select(r => r.AsObject()).FirstOrDefault(r => (long)r["ID"] == (long)row["ID"]);
                if (into == null) all.Add(into = new JsonObject());
                foreach (var value in row) into[value.Key] = value.Value?.DeepClone();
            }
        });

        /// <summary>The driver signs in and opens the route input.</summary>
        public static readonly string[] ToRoute = { "pick spnEmployees 0", "type txtPassword 11", "tap btnRouteInput" };

        /// <summary>What the office server has printed: each request it got, and its errors.</summary>
        public string Log { get { lock (log) return log.ToString(); } }

        /// <summary>
        /// A first start: the login screen's no-data dialog, Download, the transfer settings pointed at
        /// this office (the seed's handheld class user and password; Done on the password saves them), and
        /// the company download.
        /// </summary>
        public string[] FirstRun(Handheld handheld) => handheld.Run("dialog Download", "type txtServerAddress 127.0.0.1",
            "type txtPortNumber " + Port, "type txtUser 101", "type txtPassword route101");

        /// <summary>A device with the seed's route on it: a copy of the one set up once through FirstRun.</summary>
        public Handheld WithRoute() => new Handheld(route.Value.Folder);

        public void Dispose()
        {
            server.Kill(true);
            server.WaitForExit();
            Directory.Delete(Folder, true);
            if (route.IsValueCreated)
                route.Value.Dispose();
        }
    }

    /// <summary>Tests that talk to the office: one office for them all, one test at a time.</summary>
    [CollectionDefinition("office")]
    public class OfficeCollection : ICollectionFixture<Office> { }
}
