// Stand-in for the download host that the support tool's download (UtilitiesTransferActivity) names, an outside
// server these machines can't reach: a plain HTTP file server on loopback. Started as
//   dotnet run --project stubs/DownloadServer -- --port N --folder DIR
// it answers GET /PATH with the file DIR/PATH (404 when there is none). DOWNLOAD_SERVER=127.0.0.1:N points the app at it.
using System;
using System.IO;
using System.Net;

namespace DownloadServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            string port = Argument(args, "--port", "40002"), folder = Path.GetFullPath(Argument(args, "--folder", "."));
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Download server on 127.0.0.1:" + port + ", files in " + folder);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string path = context.Request.Url.AbsolutePath, file = Path.Combine(folder, Uri.UnescapeDataString(path).TrimStart('/'));
                bool found = context.Request.HttpMethod == "GET" && File.Exists(file);
                Console.WriteLine(context.Request.HttpMethod + " " + path + (found ? " 200" : " 404"));
                context.Response.StatusCode = found ? 200 : 404;
                if (found)
                    using (FileStream body = File.OpenRead(file))
                    {
                        context.Response.ContentLength64 = body.Length;
                        body.CopyTo(context.Response.OutputStream);
                    }
                context.Response.Close();
            }
        }

        static string Argument(string[] args, string name, string otherwise)
        {
            int at = Array.IndexOf(args, name);
            return at >= 0 && at + 1 < args.Length ? args[at + 1] : otherwise;
        }
    }
}
