// Stand-in for the office server: the back-office system the handheld transfers with
// (SocketCommunications, driven by MobileAdvancedCommunications). Started as
//   dotnet run --project stubs/OfficeServer -- --port N --data DIR
// it listens on 127.0.0.1:N (DIR defaults to office-data in the temp folder). Route data is built
// from the seed tables (DIR/seed/*.json if there, else the seed shipped beside it: one JSON array per
// data class, named after the class, each row with its ID); everything else lives under DIR.
//
// The protocol. Each text message is ARC74-encrypted upper-case hex in one TCP write; every request
// gets one reply; file bodies travel raw.
//   handheld -> office                      office -> handheld
//   TESTCONN|XXX|password                   PCKTOK (a seed handheld class has that password), else PCKTBAD
//   GET|what|args                           SIZE|bytes (0: nothing to send)
//   STRTTX, or SENDNOW from RMLive          the bytes
//   PUT|what|bytes|route|args               READY
//   the bytes                               ACK|answer
//   VERB|route|args                         ACK|records so far in DIR/routes/<route>/received.txt (NAK|why
//                                           for a request it does not know)
//   QUITTX                                  (the office hangs up)
// GET  ROUTE|route|yyyyMMdd      the route's data database (MangoMobile.db) for that date
//      COMPANY|user|yyyyMMdd     the same for the route named by the user (else the seed's first route)
//      PROGRAM, MAP              the newest DIR/program/*.apk, DIR/map/*.apk
//      MESSAGES|route, ORDERS|route, LOADORDERS|route
//                                a zip of DIR/routes/<route>/<messages|orders|loadorders>/*; once sent
//                                the files move to its sent/ folder
//      MDM|route                 the MDMMessagingDetail rows in DIR/routes/<route>/mdm/*.json, as one
//                                JSON array (moved to sent/ likewise)
//      SEQUENCE|route            DIR/routes/<route>/sequence.json (a RouteSequence array)
//      TRUCKS|route              TruckLocation JSON: the last GPS of every other route
//      OPTIMIZED|route           the answer to the route's last OPTIMIZE
// PUT  TRANSACTIONS|bytes|route|yyyyMMdd|archive
//                                TransactionUpload.zip, kept as DIR/uploads/<route>/<yyyyMMdd>/
//                                TransactionUpload.zip (archive 0, today) or TransactionUpload.Arch<n>.zip;
//                                answer: that path
//      RMLIVE|bytes|route        a zip of *_RMLive.db files, kept in DIR/routes/<route>/rmlive/; answer: its size
//      SEQUENCE|bytes|route      becomes DIR/routes/<route>/sequence.json; answer: the number of stops
//      OFFROUTE|bytes|route      off-route stops (JSON), kept in DIR/routes/<route>/offroute/; answer:
//                                their CalendarIds
//      OPTIMIZE|bytes|route      OptimizeRemainingStops; the stops are put in nearest-first order from
//                                the truck (kept for OPTIMIZED); answer: the status
// VERB LOGIN|route|initials|deviceId|deviceType|api|firstLogin   CMC|route|template
//      ACCEPT|route|stem|order   ETA|route|stem|eta   REJECT|route|stem|reason
//      REPLY|route|stem|initials|headerKey|readTime|text   OPTSTATUS|route|initials|stem|status
//      EMAIL|route|invoiceKey|yyyyMMdd|email
//      EMAILINSPECTION|route|inspectionGuid|email
//      GPS|route|truck|latitude|longitude|speed|bearing|time|deviceId   (kept in gps.txt instead)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Data.Data;
using SQLite;

namespace OfficeServer
{
    public static class Program
    {
        private const string ArcPassword = "ARC_PASSWORD_PLACEHOLDER";     // SocketCommunications' key
        private const string ZipPassword = "ZIP_PASSWORD_PLACEHOLDER";     // MangoCompression's password
        private static readonly string[] Verbs = { "LOGIN", "CMC", "ACCEPT", "ETA", "REJECT", "REPLY", "OPTSTATUS", "EMAIL", "EMAILINSPECTION", "GPS" };
        // Text columns only the handheld fills, which the app reads as set when not null (a scheduled stop's RMLive order file): left null.
        private static readonly string[] HandheldColumns = { "RMLiveFileName" };
        private static readonly object cipherLock = new object();           // ARC74 keeps its state in statics
        private static string data, seed;

        public static void Main(string[] args)
        {
            int port = int.Parse(Argument(args, "--port", "40001"));
            data = Path.GetFullPath(Argument(args, "--data", Path.Combine(Path.GetTempPath(), "office-data")));
            seed = Directory.Exists(Path.Combine(data, "seed")) ? Path.Combine(data, "seed") : Path.Combine(AppContext.BaseDirectory, "seed");
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Office server on 127.0.0.1:" + port + ", data in " + data + ", seed in " + seed);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private static string Argument(string[] args, string name, string otherwise)
        {
            int at = Array.IndexOf(args, name);
            return at >= 0 && at + 1 < args.Length ? args[at + 1] : otherwise;
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                IPEndPoint local = (IPEndPoint)client.Client.LocalEndPoint;
                byte[] pending = null;
                string[] served = null;
                try
                {
                    for (string request; (request = Receive(stream)) != null;)
                    {
                        string[] f = request.Split('|');
                        Console.WriteLine("< " + (f[0] == "TESTCONN" ? "TESTCONN" : request));
                        switch (f[0])
                        {
                            case "TESTCONN":
                                Reply(stream, Seed("HandheldClass").Any(d => (string)d["SocketPassword"] == f[2]) ? "PCKTOK" : "PCKTBAD");
                                break;
                            case "GET":
                                pending = Get(f, local, out served);
                                Reply(stream, "SIZE|" + (pending == null ? 0 : pending.Length));
                                break;
                            case "STRTTX":
                            case "SENDNOW":
                                if (pending != null)
                                {
                                    stream.Write(pending, 0, pending.Length);
                                    foreach (string file in served ?? new string[0])
                                        MoveTo(file, Path.Combine(Path.GetDirectoryName(file), "sent"));
                                }
                                pending = null;
                                break;
                            case "PUT":
                                Reply(stream, "READY");
                                byte[] bytes = new byte[int.Parse(f[2])];
                                for (int read = 0; read < bytes.Length;)
                                    read += Math.Max(stream.Read(bytes, read, bytes.Length - read), 0);
                                Reply(stream, "ACK|" + Put(f, bytes));
                                break;
                            case "QUITTX":
                                return;
                            default:
                                Reply(stream, Verbs.Contains(f[0]) && f.Length > 1 ? "ACK|" + Record(f) : "NAK|unknown request " + f[0]);
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("! " + ex.GetBaseException().Message);
                }
            }
        }

        private static string Receive(NetworkStream stream)
        {
            byte[] buffer = new byte[262144];
            int count = stream.Read(buffer, 0, buffer.Length);
            if (count <= 0)
                return null;
            lock (cipherLock)
                return ARC74.DecryptString(Encoding.ASCII.GetString(buffer, 0, count).Trim(), ArcPassword);
        }

        private static void Reply(NetworkStream stream, string text)
        {
            byte[] bytes;
            lock (cipherLock)
                bytes = Encoding.ASCII.GetBytes(ARC74.EncryptString(text, ArcPassword));
            stream.Write(bytes, 0, bytes.Length);
        }

        private static JArray Seed(string table) => JArray.Parse(File.ReadAllText(Path.Combine(seed, table + ".json")));

        private static string RouteFolder(string route, string sub = "") => Directory.CreateDirectory(Path.Combine(data, "routes", route, sub)).FullName;

        private static DateTime Date(string yyyyMMdd) => DateTime.ParseExact(yyyyMMdd, "yyyyMMdd", CultureInfo.InvariantCulture);

        private static void MoveTo(string file, string folder)
        {
            Directory.CreateDirectory(folder);
            File.Move(file, Path.Combine(folder, Path.GetFileName(file)), true);
        }

        private static void Save(string file, byte[] bytes)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, bytes);
        }

        /// <summary>
        /// The bytes asked for (null: none), and the queued files that count as delivered once sent.
        /// </summary>
        private static byte[] Get(string[] f, IPEndPoint local, out string[] served)
        {
            served = null;
            string route = f.Length > 2 ? f[2] : "";
            switch (f[1])
            {
                case "ROUTE":
                    return RouteDatabase(route, Date(f[3]), local);
                case "COMPANY":
                    List<string> routes = Seed("TodaysRoute").Select(d => (string)d["RouteCode"]).ToList();
                    return RouteDatabase(routes.Contains(route) ? route : routes.First(), Date(f[3]), local);
                case "PROGRAM":
                case "MAP":
                    string newest = Directory.CreateDirectory(Path.Combine(data, f[1].ToLower())).GetFiles("*.apk").OrderBy(d => d.LastWriteTimeUtc).LastOrDefault()?.FullName;
                    return newest == null ? null : File.ReadAllBytes(newest);
                case "MESSAGES":
                case "ORDERS":
                case "LOADORDERS":
                    string folder = RouteFolder(route, f[1].ToLower());
                    served = Directory.GetFiles(folder);
                    string zip = Path.Combine(RouteFolder(route), f[1].ToLower() + ".zip");
                    if (served.Length == 0 || !MangoCompression.Utility.CompressFiles(zip, folder, served, ZipPassword))
                        return null;
                    byte[] bytes = File.ReadAllBytes(zip);
                    File.Delete(zip);
                    return bytes;
                case "MDM":
                    served = Directory.GetFiles(RouteFolder(route, "mdm"), "*.json");
                    JArray rows = new JArray();
                    foreach (JToken token in served.Select(d => JToken.Parse(File.ReadAllText(d))))
                        foreach (JToken row in token is JArray ? (JArray)token : new JArray(token))
                            rows.Add(row);
                    return served.Length == 0 ? null : Encoding.UTF8.GetBytes(rows.ToString());
                case "SEQUENCE":
                case "OPTIMIZED":
                    string file = Path.Combine(RouteFolder(route), f[1] == "SEQUENCE" ? "sequence.json" : "optimized.json");
                    return File.Exists(file) ? File.ReadAllBytes(file) : null;
                case "TRUCKS":
                    return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Trucks(route)));
            }
            return null;
        }

        /// <summary>
        /// The route's data database: a table for every data class of the app but the handheld's own
        /// output (Transaction*: the app's queries find those in the transaction database they attach),
        /// filled with the seed's rows, except other routes' rows (RouteCode or RouteId), dated for the
        /// delivery date, text columns the seed leaves unset blank (but the handheld's own), and with the
        /// handheld class pointing at this server.
        /// </summary>
        private static byte[] RouteDatabase(string route, DateTime date, IPEndPoint local)
        {
            if (!Seed("TodaysRoute").Any(d => (string)d["RouteCode"] == route))
                return null;
            string file = Path.Combine(RouteFolder(route), "MangoMobile.db");
            File.Delete(file);
            Type[] dataClasses = typeof(ARC74).Assembly.GetTypes()
                .Where(d => d.IsClass && !d.IsAbstract && !d.IsGenericType && typeof(IData).IsAssignableFrom(d) && d.GetConstructor(Type.EmptyTypes) != null && !d.Name.StartsWith("Transaction")).ToArray();
            using (SQLiteConnection database = new SQLiteConnection(file, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false))
            {
                database.BeginTransaction();     // one write to disk, not one per table and row
                foreach (Type type in dataClasses)
                {
                    try { database.CreateTable(type); }
                    catch (Exception ex) { Console.WriteLine("! no table " + type.Name + ": " + ex.Message); }
                }
                foreach (string json in Directory.GetFiles(seed, "*.json"))
                {
                    Type type = dataClasses.Where(d => d.Name == Path.GetFileNameWithoutExtension(json)).OrderBy(d => d.Namespace != typeof(HandheldClass).Namespace).First();
                    foreach (object row in (IEnumerable)JsonConvert.DeserializeObject(File.ReadAllText(json), typeof(List<>).MakeGenericType(type)))
                    {
                        // (a customer stop's RouteId, which its scheduled stops carry, is its account and stop number, not a route)
                        if (new[] { "RouteCode", type == typeof(CustomerStop) || type == typeof(ScheduledStop) ? "" : "RouteId" }.Select(d => Get(row, d) as string).Any(d => !string.IsNullOrEmpty(d) && d != route))
                            continue;
                        Set(row, "DeliveryDate", date);
                        Set(row, "SocketServer", local.Address.ToString());
                        Set(row, "ActiveSocketServer", local.Address.ToString());
                        Set(row, "SocketPort", local.Port);
                        foreach (TableMapping.Column column in database.GetMapping(type).Columns.Where(d => d.ColumnType == typeof(string) && d.GetValue(row) == null && !HandheldColumns.Contains(d.Name)))
                            column.SetValue(row, "");       // an office database's text columns are blank, not null
                        database.InsertOrReplace(row);
                    }
                }
                database.Commit();
            }
            return File.ReadAllBytes(file);
        }

        private static object Get(object row, string property)
        {
            System.Reflection.PropertyInfo info = row.GetType().GetProperty(property);
            return info != null && info.CanWrite ? info.GetValue(row) : null;
        }

        private static void Set(object row, string property, object value)
        {
            System.Reflection.PropertyInfo info = row.GetType().GetProperty(property);
            if (info != null && info.CanWrite && info.PropertyType == value.GetType())
                info.SetValue(row, value);
        }

        private static List<TruckLocation> Trucks(string route)
        {
            List<TruckLocation> trucks = new List<TruckLocation>();
            foreach (string gps in Directory.CreateDirectory(Path.Combine(data, "routes")).GetDirectories()
                                            .Where(d => d.Name != route).Select(d => Path.Combine(d.FullName, "gps.txt")).Where(File.Exists))
            {
                string[] f = File.ReadLines(gps).Last().Split('|');
                trucks.Add(new TruckLocation
                {
                    Route = f[1], TruckNumber = f[2],
                    Latitude = double.Parse(f[3], CultureInfo.InvariantCulture), Longitude = double.Parse(f[4], CultureInfo.InvariantCulture),
                    Speed = (int)double.Parse(f[5], CultureInfo.InvariantCulture), Heading = (int)double.Parse(f[6], CultureInfo.InvariantCulture),
                    LastCommunications = DateTime.ParseExact(f[7], "yyyyMMddHHmmss", CultureInfo.InvariantCulture), DeviceId = f[8]
                });
            }
            return trucks;
        }

        /// <summary>
        /// Keeps what the handheld sends; the answer is computed from it.
        /// </summary>
        private static string Put(string[] f, byte[] bytes)
        {
            string route = f[3];
            string stamp = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            switch (f[1])
            {
                case "TRANSACTIONS":
                    string file = Path.Combine(data, "uploads", route, f[4], f[5] == "0" ? "TransactionUpload.zip" : "TransactionUpload.Arch" + f[5] + ".zip");
                    Save(file, bytes);
                    return Path.GetRelativePath(data, file);
                case "RMLIVE":
                    Save(Path.Combine(RouteFolder(route, "rmlive"), stamp + ".zip"), bytes);
                    return bytes.Length.ToString();
                case "SEQUENCE":
                    Save(Path.Combine(RouteFolder(route), "sequence.json"), bytes);
                    return JArray.Parse(Encoding.UTF8.GetString(bytes)).Count.ToString();
                case "OFFROUTE":
                    Save(Path.Combine(RouteFolder(route, "offroute"), stamp + ".json"), bytes);
                    return string.Join(",", JArray.Parse(Encoding.UTF8.GetString(bytes)).Select(d => (string)d["CalendarId"]));
                case "OPTIMIZE":
                    OptimizeRemainingStops stops = JsonConvert.DeserializeObject<OptimizeRemainingStops>(Encoding.UTF8.GetString(bytes));
                    stops.Details = Nearest(stops.TruckLatitude, stops.TruckLongitude, stops.Details ?? new List<OptimizeRemainingStopsDetail>());
                    stops.Status = stops.Details.Count > 0 ? MangoMobileOptimizationStatus.Complete : MangoMobileOptimizationStatus.Failed;
                    Save(Path.Combine(RouteFolder(route), "optimized.json"), Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(stops)));
                    return stops.Status.ToString();
            }
            return "";
        }

        /// <summary>
        /// From the truck, always on to the nearest stop not yet visited.
        /// </summary>
        private static List<OptimizeRemainingStopsDetail> Nearest(decimal latitude, decimal longitude, List<OptimizeRemainingStopsDetail> stops)
        {
            List<OptimizeRemainingStopsDetail> order = new List<OptimizeRemainingStopsDetail>();
            while (stops.Count > 0)
            {
                OptimizeRemainingStopsDetail next = stops.OrderBy(d => (d.Latitude - latitude) * (d.Latitude - latitude) + (d.Longitude - longitude) * (d.Longitude - longitude)).First();
                order.Add(next);
                stops.Remove(next);
                latitude = next.Latitude;
                longitude = next.Longitude;
            }
            return order;
        }

        private static int Record(string[] f)
        {
            string file = Path.Combine(RouteFolder(f[1]), f[0] == "GPS" ? "gps.txt" : "received.txt");
            File.AppendAllText(file, string.Join("|", f) + Environment.NewLine);
            return File.ReadAllLines(file).Length;
        }
    }
}
