// The file transfer client of the support upload: SFTP, on the SSH.NET package. The environment variable
// FTPUTILITY_SERVER ("host:port"), when set, names the server reached in place of the one the caller gives,
// so tests reach an SFTP server on this machine's loopback and never the internet.
using System;
using System.IO;
using Renci.SshNet;

namespace DORTADOR.A2.CommonLibrary.Utility
{
    public class FTPUtility
    {
        public enum ProtocolType { SFTP }

        public enum FtpDataConnectionMode { AutoPassive }

        readonly string host, user, password;
        readonly int port;
        SftpClient sftp;

        /// <summary>Raised as a Put sends the file: bytes sent so far of the file's size.</summary>
        public event ProgressStreamReportDelegate Progress;

        public FTPUtility(ProtocolType protocol, string host, string user, string password, int port)
        {
            string server = Environment.GetEnvironmentVariable("FTPUTILITY_SERVER");
            if (!string.IsNullOrEmpty(server))
            {
                host = server.Substring(0, server.LastIndexOf(':'));
                port = int.Parse(server.Substring(server.LastIndexOf(':') + 1));
            }
            this.host = host;
            this.user = user;
            this.password = password;
            this.port = port;
        }

        /// <summary>Logs in; false when the server can't be reached or refuses the user.</summary>
        public bool Connect(FtpDataConnectionMode mode)
        {
            try
            {
                sftp = new SftpClient(host, port, user, password);
                sftp.Connect();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Sends the local file to the server's folder for this user, under its own name.</summary>
        public bool Put(string localPath)
        {
            try
            {
                using (FileStream file = File.OpenRead(localPath))
                {
                    long size = file.Length;
                    sftp.UploadFile(file, Path.GetFileName(localPath), sent =>
                    {
                        if (Progress != null)
                            Progress(this, new ProgressStreamReportEventArgs((long)sent, size));
                    });
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Disconnect()
        {
            if (sftp != null)
                sftp.Dispose();
        }
    }
}
