/*
 * Manages one TCP session, optionally wrapped in TLS, with a socket server: it connects with
 * fallback, logs in, exchanges encrypted text packets and moves raw file bytes both ways. Connect
 * resolves the last active or configured primary host and tries IPv4, then IPv6, then the
 * alternate host the same way. It then opens a stream and sends a login packet that must be
 * answered with PCKTOK. The send and receive methods share the Client and ClientStream fields, and
 * each checks IsConnected first and calls Reconnect when the link is down. Progress and messages
 * go to the BackgroundWorker when one is given, otherwise to a short notification, and the
 * worker's cancellation flag ends every transfer loop.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using SelviZa.Common.BusinessLayer.Interface;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Data.Data;
using SelviZa.Data.Enum;

namespace SelviZa.Common.BusinessLayer
{

    /// <summary>
    /// Owns the TcpClient and its stream, so callers must Dispose it (or call Disconnect) to send
    /// the quit command and close the socket.
    /// </summary>
    public class SocketCommunications : IDisposable
    {

        #region CTOR

        /// <summary>
        /// The activity supplies localized message strings. statusWorker may be null, and then
        /// messages are shown through Notifications.Show and no progress is reported.
        /// </summary>
        public SocketCommunications(MangoMobileActivity parentForm, System.ComponentModel.BackgroundWorker statusWorker)
        {

            // Only Connect changes Error after this, so it keeps the last failure reason seen on
            // this instance.
            this.Error = SelviZa.Common.BusinessLayer.CommunicationError.None;
            this.parentForm = parentForm;
            this.statusWorker = statusWorker;

            // Replaces the logger set by the field initializer, so every instance logs through
            // AndroidLogging.
            this.Log = new SelviZa.BralaDex.BusinessLayer.AndroidLogging();

        }

        /// <summary>
        /// Runs only if Dispose was not called. It still closes a live connection, because
        /// Dispose(bool) ignores its flag.
        /// </summary>
        ~SocketCommunications()
        {
            Dispose(false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set to Password when the login reply is wrong, and to Connection when no endpoint
        /// accepts the connection or Connect throws.
        /// </summary>
        public CommunicationError Error { get; private set; }

        /// <summary>
        /// Socket.Connected reflects the last completed I/O, so this can stay true on a link the
        /// peer has dropped until a read or write fails.
        /// </summary>
        public bool IsConnected => (Client != null && Client.Client != null && Client.Connected);

        /// <summary>
        /// 262144 bytes (256 KiB) sizes every receive buffer and is the largest chunk SendData
        /// writes at once.
        /// </summary>
        public static int MessageBufferSize => messageBufferSize;

        /// <summary>
        /// False whenever there is no worker, so transfers then stop only on completion or on their
        /// retry limits.
        /// </summary>
        public bool CancelTransmission => (this.statusWorker != null && this.statusWorker.CancellationPending);
        #endregion

        #region Private Attributes

        private TcpClient Client;
        private Stream ClientStream;
        private System.ComponentModel.BackgroundWorker statusWorker;
        private MangoMobileActivity parentForm;

        /// <summary>
        /// Overwritten in the constructor before any method can use it.
        /// </summary>
        private ILogging Log = Logging.SetupLogging();
        /// <summary>
        /// Reads the static UpdateFolder, which is already set before any instance field
        /// initializer runs.
        /// </summary>
        private string MangoMobileUpdateFile = System.IO.Path.Combine(UpdateFolder, "MangoMobile.zip");
        /// <summary>
        /// The same key encrypts every outgoing text packet and decrypts every incoming one. Raw
        /// byte packets are not encrypted.
        /// </summary>
        private const string ArcPassword = "ARC_PASSWORD_PLACEHOLDER";
        /// <summary>
        /// Passed to TimeOutSocket.Connect for each attempt. With up to four attempts (primary IPv4
        /// and IPv6, secondary IPv4 and IPv6) plus 250 ms pauses, Connect can take about 4 × 15 + 1
        /// = 61 seconds if every attempt runs to its limit.
        /// </summary>
        private const int ConnectionTimeout = 15; //seconds
        private static int messageBufferSize = 262144;
        /// <summary>
        /// The Update folder sits in the same directory as the data database file.
        /// </summary>
        private static string UpdateFolder = Path.Combine(Path.GetDirectoryName(DataLayer.Utility.DataAccess.DataDatabaseFilePath), "Update");
        #endregion

        #region Connection Functionality

        /// <summary>
        /// Returns IsConnected. When a connection already exists, nothing is resolved, sent or
        /// reset, and true is returned at once.
        /// </summary>
        public bool Connect()
        {
            //
            //The connection model does a couple things.  It first checks to make sure there isnt an existing connection.
            //if there is one, it doesnt try to reconnect.

            if (!this.IsConnected)
            {
                // Any exception in here, such as a DNS failure, a name that is not an IP literal,
                // or a TLS handshake failure, skips the remaining attempts and goes to the catch
                // below.
                try
                {
                    //if there is no active socket server, use the primary first
                    string primaryServer = (HandheldClassSettings.ActiveSocketServer.Length > 0 ? HandheldClassSettings.ActiveSocketServer : HandheldClassSettings.SocketServer);
                    // The alternate name is trimmed and the primary is not. If the two are equal,
                    // the secondary becomes SocketServer. For example, after a failover has made
                    // the alternate B active, the primary is B, so the original server A becomes
                    // the fallback.
                    string secondaryServer = HandheldClassSettings.AlternateSocketServer.Trim();

                    //now, to ensure that the active socket server is never equal to the alternate socket server... if it is, default it back to the primary server.
                    if (primaryServer.Equals(secondaryServer)) { secondaryServer = HandheldClassSettings.SocketServer; }

                    //get the IP addresses from the DNS cache or from the service call.  
                    IPAddress[] ipAddresses = Dns.GetHostAddresses(primaryServer);

                    // Holds the last endpoint tried. Once IsConnected is true, it is the endpoint
                    // that connected and is used in the log and user messages.
                    IPEndPoint ipe = null;

                    //goofy mono doing things we dont expect it to do.  resolving the addret to the string is better than default
                    //mono logic.
                    if (ipAddresses == null || ipAddresses.Length == 0)
                    {
                        // IPAddress.Parse throws FormatException for a host name, so an
                        // unresolvable name that is not a literal address ends in the catch block.
                        ipAddresses = new System.Net.IPAddress[] { System.Net.IPAddress.Parse(primaryServer) };
                    }

                    //try ipv4 first if its available
                    IPAddress ipAddress = ipAddresses.Where(d => d.AddressFamily == AddressFamily.InterNetwork).FirstOrDefault();

                    // IPv4 is tried first. IPv6 is tried only when no IPv4 address exists or the
                    // IPv4 attempt did not connect.
                    if (ipAddress != null)
                    {
                        // A 250 ms pause precedes each connection attempt.
                        Thread.Sleep(250);
                        //attempt to connect with the ipv4 address
                        ipe = new IPEndPoint(ipAddress, HandheldClassSettings.SocketPort);
                        // Client is replaced by each attempt's result, so IsConnected always
                        // reflects the most recent attempt.
                        this.Client = TimeOutSocket.Connect(parentForm, ipe, ConnectionTimeout, statusWorker);
                    }

                    //now try ipv6
                    if (!IsConnected)
                    {
                        ipAddress = ipAddresses.Where(d => d.AddressFamily == AddressFamily.InterNetworkV6).FirstOrDefault();

                        if (ipAddress != null)
                        {
                            Thread.Sleep(250);
                            //attempt to connect with the ipv6 address
                            ipe = new IPEndPoint(ipAddress, HandheldClassSettings.SocketPort);
                            this.Client = TimeOutSocket.Connect(parentForm, ipe, ConnectionTimeout, statusWorker);
                        }
                    }

                    // try to connect to the secondary address
                    if (!IsConnected && !string.IsNullOrWhiteSpace(secondaryServer))
                    {
                        // Reached only when both primary families failed and an alternate is
                        // configured. Dns.GetHostAddresses throws for an unknown name, which lands
                        // in the catch.
                        Log.Error(LoggingType.Comm, "Couldn't connect to primary address!  Trying to connect to secondary address...");
                        ipAddresses = Dns.GetHostAddresses(secondaryServer);

                        //goofy mono doing things we dont expect it to do.  resolving the addret to the string is better than default
                        //mono logic.
                        if (ipAddresses == null || ipAddresses.Length == 0)
                        {
                            ipAddresses = new System.Net.IPAddress[] { System.Net.IPAddress.Parse(secondaryServer) };
                        }

                        //try ipv4 first if its available
                        ipAddress = ipAddresses.Where(d => d.AddressFamily == AddressFamily.InterNetwork).FirstOrDefault();

                        if (ipAddress != null)
                        {
                            Thread.Sleep(250);
                            //attempt to connect with the ipv4 address
                            ipe = new IPEndPoint(ipAddress, HandheldClassSettings.SocketPort);
                            this.Client = TimeOutSocket.Connect(parentForm, ipe, ConnectionTimeout, statusWorker);
                        }

                        //now try ipv6
                        if (!IsConnected)
                        {
                            ipAddress = ipAddresses.Where(d => d.AddressFamily == AddressFamily.InterNetworkV6).FirstOrDefault();

                            if (ipAddress != null)
                            {
                                Thread.Sleep(250);
                                //attempt to connect with the ipv6 address
                                ipe = new IPEndPoint(ipAddress, HandheldClassSettings.SocketPort);
                                this.Client = TimeOutSocket.Connect(parentForm, ipe, ConnectionTimeout, statusWorker);
                            }
                        }

                        // if connected to the secondary, make it the active server
                        if (IsConnected)
                        {
                            // The secondary is remembered as the active server, so the next
                            // Connect starts with it. If it also fails, ActiveSocketServer is left
                            // unchanged. The else branch sets it to the primary whenever the
                            // primary connected or no secondary is configured, even if that
                            // primary attempt failed.
                            HandheldClassSettings.ActiveSocketServer = secondaryServer;
                        }
                    }
                    else
                    {
                        // connected to the primary (or no secondary); make sure ActiveSocketServer is set to the primary
                        HandheldClassSettings.ActiveSocketServer = primaryServer;
                    }

                    //if connection is still active, check the password.
                    if (IsConnected)
                    {
                        // With UseHTTPS the session runs over an SslStream. Otherwise the raw
                        // NetworkStream is used, and Disconnect casts ClientStream back to the
                        // matching type.
                        if (HandheldClassSettings.UseHTTPS)
                        {
                            // The handler is added only when no callback is set. It accepts a
                            // certificate only when there are no SSL policy errors.
                            if (ServicePointManager.ServerCertificateValidationCallback == null)
                                ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

                            SslStream sslStream = new SslStream(Client.GetStream());
                            // The active server name is the TLS target host, so it must match the
                            // server certificate. A failed handshake throws and is handled by the
                            // outer catch.
                            sslStream.AuthenticateAsClient(HandheldClassSettings.ActiveSocketServer);
                            ClientStream = sslStream;
                        }
                        else
                        {
                            ClientStream = Client.GetStream();
                        }
                        // ipe is non-null here because a connection exists only after an endpoint
                        // was built.
                        Log.Debug(LoggingType.Comm, "Connected to " + ipe.Address.ToString() + ":" + HandheldClassSettings.SocketPort);
                        bool isLoggedIn = false;

                        // The login packet has three pipe-separated fields, the last being the
                        // trimmed socket password. It is encrypted like every text packet.
                        if (SendPacket("TESTCONN|XXX|" + HandheldClassSettings.SocketPassword.Trim()))
                        {
                            string input = "";

                            // Waits up to about 5 one-second reads. ReceivePacket returns the
                            // decrypted text length, so 6 together with the exact text PCKTOK is
                            // the only accepted reply.
                            if (ReceivePacket(ref input, 5) == 6 && input.Equals("PCKTOK"))
                            {
                                isLoggedIn = true;
                            }
                            else
                            {
                                // bad password?
                                Error = CommunicationError.Password;
                                // The password error and its message appear only when the send
                                // succeeded. A failed send falls through to the settings failure
                                // below without setting Error.
                                string message = string.Format(parentForm.GetString(Resource.String.CommConnectFailedMessage), ipe.Address, HandheldClassSettings.SocketPort);

                                // The same pattern recurs throughout: without a worker the message
                                // is shown as a notification, otherwise it is sent through
                                // ReportProgress with percent 0.
                                if (this.statusWorker == null)
                                    Notifications.Show(message, NotificationLength.Short);
                                else
                                    this.statusWorker.ReportProgress(0, new SelviZa.Data.Data.StatusData(message, true));
                            }
                        }

                        // show connected message if connected 
                        if (isLoggedIn)
                        {
                            // show connected message if connected and delegate exists
                            if (this.statusWorker != null)
                            {
                                // A successful login is reported only through the worker. Without
                                // one, success is silent.
                                this.statusWorker.ReportProgress(0, new SelviZa.Data.Data.StatusData(string.Format(parentForm.GetString(Resource.String.CommConnectedMessage), ipe.Address, HandheldClassSettings.SocketPort), true));
                            }
                        }
                        else
                        {
                            // bad connection info?
                            Disconnect();

                            // Reached after a wrong reply or a failed login send. Disconnect has
                            // already closed the socket, so Connect returns false.
                            Log.Debug(LoggingType.Comm, "Incorrect communications settings!");
                            string message = string.Format(parentForm.GetString(Resource.String.CommConnectSettingsFailedMessage), ipe.Address, HandheldClassSettings.SocketPort);

                            if (this.statusWorker == null)
                                Notifications.Show(message, NotificationLength.Short);
                            else
                                this.statusWorker.ReportProgress(0, new SelviZa.Data.Data.StatusData(message, true));
                        }
                    }
                    else
                    {
                        // No endpoint of either server accepted a connection.
                        Log.Error(SelviZa.Data.Enum.LoggingType.Comm, "Unable to connect to server!");
                        this.Error = CommunicationError.Connection;
                    }
                }
                catch (Exception ex)
                {
                    // The log names the configured SocketServer, while the user message names
                    // ActiveSocketServer, which may be the secondary.
                    this.Error = CommunicationError.Connection;

                    Log.Debug(LoggingType.Comm, "Unable to connect to Server @ " + HandheldClassSettings.SocketServer.Trim() + ":" + HandheldClassSettings.SocketPort, ex, false);
                    string message = string.Format(parentForm.GetString(Resource.String.CommConnectFailedGeneralMessage), HandheldClassSettings.ActiveSocketServer, HandheldClassSettings.SocketPort);

                    if (this.statusWorker == null)
                        Notifications.Show(message, NotificationLength.Short);
                    else
                        this.statusWorker.ReportProgress(0, new SelviZa.Data.Data.StatusData(message, true));
                }
            }
            return IsConnected;
        }

        /// <summary>
        /// Does nothing when not connected, including when the link already dropped and Connected
        /// turned false.
        /// </summary>
        public void Disconnect()
        {
            if (IsConnected)
            {
                //only send the quit command if a stream was opened
                if (this.ClientStream != null)
                {
                    // QUITTX goes out before the stream closes. NetworkStream.Close(60000) waits
                    // up to 60 seconds for queued data to be sent. The cast assumes UseHTTPS has
                    // the same value as when Connect chose the stream type.
                    SendPacket("QUITTX");

                    //Allow a little more time to disconnect.
                    if (HandheldClassSettings.UseHTTPS)
                        ((SslStream)ClientStream).Close();
                    else
                        ((NetworkStream)ClientStream).Close(60000);
                }
                // ClientStream keeps its closed reference. Later sends and receives are guarded by
                // IsConnected, which is now false.
                Client.Close();

                if (this.statusWorker != null)
                {
                    // ReportProgress throws when the worker does not report progress or has
                    // finished, so the failure is logged rather than escaping Disconnect.
                    try
                    {
                        this.statusWorker.ReportProgress(0, new SelviZa.Data.Data.StatusData(string.Format(parentForm.GetString(Resource.String.CommDisconnectedMessage), HandheldClassSettings.ActiveSocketServer, HandheldClassSettings.SocketPort), true));
                    }
                    catch (Exception ex)
                    {
                        Log.Error(LoggingType.Comm, "Invalid Progress Update Command in Socket Disconnect", ex);
                    }
                }
            }
        }

        #endregion

        #region Send/Recv Functionality

        /// <summary>
        /// Returns the length of the decrypted text, or 0 on timeout, cancellation, a failed
        /// decrypt, or when the link was down. Each loop pass is one Read with a one-second
        /// timeout, so timeoutInSeconds is really an attempt count. For example, 5 allows up to 5
        /// reads, roughly 5 seconds when each one times out. The bytes from one successful Read are
        /// taken as the whole packet.
        /// </summary>
        public int ReceivePacket(ref string input, int timeoutInSeconds)
        {
            byte[] recvBuffer = new byte[MessageBufferSize];
            ASCIIEncoding encoder = new ASCIIEncoding();

            int numberOfBytesReceived = 0;
            bool packetReceived = false;
            int readTimeoutCount = 0;

            input = "";

            if (IsConnected && ClientStream != null)
            {
                ClientStream.ReadTimeout = 1000;

                // A Read returning 0, which means the peer closed the stream, also uses up an
                // attempt.
                for (int loopCount = 0; !CancelTransmission && !packetReceived && loopCount < timeoutInSeconds; loopCount++)
                {
                    try
                    {
                        // A read timeout surfaces as an exception caught below, after which the
                        // loop tries again.
                        numberOfBytesReceived = ClientStream.Read(recvBuffer, 0, MessageBufferSize);

                        packetReceived = numberOfBytesReceived > 0;
                        readTimeoutCount++;

                    }
                    catch (Exception ex)
                    {
                        // Exceptions that carry a message are logged and followed by a 100 ms
                        // pause. The others are logged with the flag true and no pause.
                        if (ex.Message != null && ex.Message.Length > 0)
                        {
                            Log.Error(LoggingType.Comm, "ReceivePacket(string) Exception", ex);
                            Thread.Sleep(100);
                        }
                        else
                        {
                            Log.Error(LoggingType.Comm, "Error in ReceivePacket(string)", ex, true);
                        }

                    }
                }
                if (packetReceived)
                {
                    try
                    {
                        // Surrounding whitespace is trimmed before decryption, so the encrypted
                        // text must not depend on leading or trailing spaces.
                        input = encoder.GetString(recvBuffer, 0, numberOfBytesReceived).Trim();
                        input = ARC74.DecryptString(input, ArcPassword);
                        // The returned count is the decrypted character count, not the number of
                        // bytes read from the socket.
                        numberOfBytesReceived = input.Length;
                        Log.Debug(LoggingType.Comm, "Received Input: " + input);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(LoggingType.Comm, "Error decrypting data", ex, true);
                        input = "";
                        numberOfBytesReceived = 0;
                    }
                }
                else
                {
                    // A 200 ms pause after an empty receive spaces out the caller's retries.
                    Thread.Sleep(200);
                }
            }
            else
            {
                // When not connected it reconnects and returns 0, so the caller must ask again.
                // Nothing is re-sent.
                Reconnect();
            }
            return numberOfBytesReceived;
        }

        /// <summary>
        /// Reads raw, unencrypted bytes straight into the caller's array, which must hold at least
        /// MessageBufferSize bytes because that count is requested. Unlike the string overload, the
        /// first exception ends the whole loop.
        /// </summary>
        private int ReceivePacket(ref byte[] input, int timeoutInSeconds)
        {
            byte[] recvBuffer = new byte[MessageBufferSize];
            ASCIIEncoding encoder = new ASCIIEncoding();

            int numberOfBytesReceived = 0;
            bool packetReceived = false;

            if (input != null && IsConnected && ClientStream != null)
            {
                input.Initialize();

                ClientStream.ReadTimeout = 1000;

                try
                {
                    for (int loopCount = 0; !CancelTransmission && !packetReceived && loopCount < timeoutInSeconds; loopCount++)
                    {
                        numberOfBytesReceived = ClientStream.Read(input, 0, MessageBufferSize);

                        packetReceived = numberOfBytesReceived > 0;
                    }
                }
                catch (Exception ex)
                {
                    if (ex.Message != null && ex.Message.Length > 0)
                    {
                        Log.Error(LoggingType.Comm, "ReceivePacket(byte []) Exception", ex);
                    }
                    else
                    {
                        Log.Error(LoggingType.Comm, "Error in ReceivePacket(byte [])", ex, true);
                    }

                }

                //if we didnt recv a packet, but we have been trying for the entire timeout, sleep just
                //a little bit, to give the socket a chance to recover before spamming the socket.
                if (!packetReceived) { Thread.Sleep(100); }
            }
            else
            {
                // A null input array also takes this path and triggers a reconnect.
                Reconnect();
            }
            return numberOfBytesReceived;
        }

        /// <summary>
        /// Encrypts the text with ARC74, ASCII-encodes it and writes it in one call. The method
        /// returns true only when Write returned without throwing.
        /// </summary>
        internal bool SendPacket(string packetString)
        {
            bool packetSent = false;

            if (IsConnected && ClientStream != null)
            {
                try
                {
                    string encryptText = ARC74.EncryptString(packetString, ArcPassword);
                    ASCIIEncoding encoder = new ASCIIEncoding();
                    byte[] buffer = encoder.GetBytes(encryptText);

                    ClientStream.Write(buffer, 0, buffer.Length);

                    packetSent = true;

                }
                catch (SocketException ex)
                {
                    bool logAsError = true;

                    // The codes are compared numerically, so every SocketError between NetworkDown
                    // and HostUnreachable, such as ConnectionReset and TimedOut, is logged with
                    // the last argument false instead of true.
                    if (ex.ErrorCode >= (int)SocketError.NetworkDown && ex.ErrorCode <= (int)SocketError.HostUnreachable)
                    {
                        logAsError = false;
                    }

                    Log.Error(LoggingType.Comm, "SendPacket Exception [" + Enum.GetName(typeof(SocketError), ex.SocketErrorCode) + "]", ex, logAsError);
                    Thread.Sleep(100);
                }
                catch (Exception ex)
                {
                    // Exceptions with an empty message are swallowed without a log entry or pause,
                    // and false is returned.
                    if (ex.Message != null && ex.Message.Length > 0)
                    {
                        Log.Error(LoggingType.Comm, "SendPacket non-socket exception", ex, true);
                        Thread.Sleep(100);
                    }
                }
            }
            else
            {
                // Reconnects and returns false. The packet is not re-sent, so the caller decides
                // whether to retry.
                Reconnect();
            }
            return packetSent;
        }

        /// <summary>
        /// Writes the first packetLength bytes as they are, with no encryption. SendData uses this
        /// for file chunks.
        /// </summary>
        internal bool SendPacket(byte[] bytePacket, int packetLength)
        {
            bool packetSent = false;

            if (IsConnected && ClientStream != null)
            {
                try
                {
                    ClientStream.Write(bytePacket, 0, packetLength);
                    packetSent = true;
                }
                catch (SocketException ex)
                {
                    bool logAsError = true;

                    // Only these listed codes get the flag false here, which is a narrower set
                    // than the numeric range in the text overload.
                    switch ((SocketError)ex.ErrorCode)
                    {
                        case SocketError.NetworkDown:
                        case SocketError.NetworkUnreachable:
                        case SocketError.NetworkReset:
                        case SocketError.ConnectionAborted:
                        case SocketError.ConnectionReset:
                        case SocketError.NotConnected:
                        case SocketError.Shutdown:
                        case SocketError.TimedOut:
                            logAsError = false;
                            break;
                        default:
                            break;
                    }

                    Log.Error(LoggingType.Comm, "SendPacket Exception(2)", ex, logAsError);

                    Thread.Sleep(100);
                }
                catch (Exception ex)
                {
                    if (ex.Message != null && ex.Message.Length > 0)
                    {
                        Log.Error(LoggingType.Comm, "SendPacket Exception", ex, true);
                        Thread.Sleep(100);
                    }
                }
            }
            else
            {
                Reconnect();
            }
            return packetSent;
        }

        /// <summary>
        /// Disconnect and Connect call SendPacket only while IsConnected and ClientStream are set,
        /// so this cannot recurse into itself.
        /// </summary>
        internal void Reconnect()
        {
            //attempt to reconnect to the server once per command
            Disconnect();
            Connect();
        }

        /// <summary>
        /// Concatenates decrypted text packets until their total length reaches dataLength. Each
        /// ReceivePacket call allows 20 reads, and 5 empty calls in a row give up. For example,
        /// with dataLength 10, packets of 6 and 4 characters return true, but 6 and 6 reach 12 and
        /// return false.
        /// </summary>
        internal bool ReceiveData(ref string packetData, int dataLength)
        {
            int bytesReceived = 0;
            int numberOfBytesReceived = 0;
            int numberOfTriesWithoutReceivingData = 0;
            string recvedString = "";

            packetData = "";

            while (!CancelTransmission && bytesReceived < dataLength && numberOfTriesWithoutReceivingData < 5)
            {
                if ((numberOfBytesReceived = ReceivePacket(ref recvedString, 20)) > 0)
                {
                    numberOfTriesWithoutReceivingData = 0;
                    bytesReceived = bytesReceived + numberOfBytesReceived;
                    packetData = packetData + recvedString;
                }
                else
                {
                    numberOfTriesWithoutReceivingData++;
                }
            }
            return (bytesReceived == dataLength);
        }

        /// <summary>
        /// Asks the server to start (SENDNOW when rmLive, else STRTTX), then writes raw received
        /// bytes to fileName, replacing any existing file. It succeeds only when the byte total
        /// equals fileLength exactly.
        /// </summary>
        internal bool ReceiveFile(int fileLength, string fileName, bool rmLive = false)
        {
            bool fileReceived = false;

            if (this.statusWorker != null)
            {
                this.statusWorker.ReportProgress(0, new SelviZa.Data.Data.StatusData(string.Format(parentForm.GetString(Resource.String.CommDownloadFile), Path.GetFileName(fileName), fileLength), true, fileName, fileLength, 0));
            }

            if (SendPacket(rmLive ? "SENDNOW" : "STRTTX"))
            {
                Log.Debug(LoggingType.Comm, "Before Receive File [" + fileName + " : " + fileLength.ToString() + "]");

                int bytesReceived = 0;
                int numberOfBytesReceived = 0;
                int numberOfTriesWithoutReceivingData = 0;
                byte[] recvedBytes = new byte[MessageBufferSize];

                // With fileLength 0 no file is created, and the method returns true as long as the
                // start command was sent.
                if (fileLength > 0)
                {
                    Log.Debug(LoggingType.Comm, "ReceiveData Before WHILE [" + fileLength.ToString() + " : " + bytesReceived.ToString() + " : " + CancelTransmission.ToString() + " : " + numberOfTriesWithoutReceivingData.ToString() + "]");

                    FileStream fileOut = null;

                    try
                    {
                        //create the file with open and write privs only
                        try
                        {
                            fileOut = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                        }
                        catch (Exception ex)
                        {
                            numberOfTriesWithoutReceivingData = 5;
                            Log.Debug(LoggingType.Comm, "Error opening file for write [" + fileName + "]", ex);
                        }


                        while (!CancelTransmission && bytesReceived < fileLength && numberOfTriesWithoutReceivingData < 15)
                        {
                            // Each call allows up to 10 one-second reads into the shared
                            // MessageBufferSize buffer.
                            if ((numberOfBytesReceived = ReceivePacket(ref recvedBytes, 10)) > 0)
                            {
                                numberOfTriesWithoutReceivingData = 0;
                                try
                                {
                                    fileOut.Write(recvedBytes, 0, numberOfBytesReceived);

                                    bytesReceived += numberOfBytesReceived;

                                    if (this.statusWorker != null)
                                    {
                                        // Decimal keeps 100 × bytesReceived from overflowing int.
                                        // For example, 1,500,000 of 3,000,000 bytes gives 50.
                                        int percentComplete = (int)((decimal)100 * (decimal)bytesReceived / (decimal)fileLength);
                                        this.statusWorker.ReportProgress(percentComplete, new SelviZa.Data.Data.StatusData(null, true, null, null, bytesReceived));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A write failure sets the counter to the loop's limit, ending
                                    // the transfer with a false result.
                                    numberOfTriesWithoutReceivingData = 15;
                                    Log.Debug(LoggingType.Comm, "Error writing file [" + fileName + "]", ex);
                                }
                            }
                            else
                            {
                                Log.Debug(LoggingType.Comm, "ReceiveData ERROR in ReceivePacket (" + numberOfBytesReceived.ToString() + ") [" + fileLength.ToString() + " : " +
                                    bytesReceived.ToString() + " : " + CancelTransmission.ToString() + " : " + numberOfTriesWithoutReceivingData.ToString() + "]");
                                Thread.Sleep(25);
                                // Fifteen empty receives in a row, each up to about 10 seconds
                                // plus a 25 ms pause, end the transfer.
                                numberOfTriesWithoutReceivingData++;
                            }
                        }
                    }
                    finally
                    {
                        // The file is closed even when the transfer stops early, leaving a partial
                        // file on disk.
                        if (fileOut != null)
                            fileOut.Close();
                    }
                }
                // Extra bytes beyond fileLength also make this false.
                fileReceived = (bytesReceived == fileLength);
            }
            return fileReceived;
        }

        /// <summary>
        /// Reads the whole file into memory and streams it through SendData. The FileInfo is built
        /// only for the progress message.
        /// </summary>
        internal bool SendFile(string zipFileName)
        {
            bool fileHasBeenSent = false;

            if (this.statusWorker != null)
            {
                FileInfo theInfo = new FileInfo(zipFileName);
                this.statusWorker.ReportProgress(0, new SelviZa.Data.Data.StatusData(string.Format(parentForm.GetString(Resource.String.CommUploadFile), Path.GetFileName(zipFileName), theInfo.Length), true, zipFileName, theInfo.Length, 0));
            }

            if (this.SendData(System.IO.File.ReadAllBytes(zipFileName)))
            {
                fileHasBeenSent = true;
            }
            return fileHasBeenSent;
        }

        /// <summary>
        /// Splits the data into MessageBufferSize chunks. For example, 600,000 bytes are sent as
        /// 262,144, then 262,144, then 75,712. A failed chunk is retried at the same offset, up to
        /// 5 failures in a row. An empty array sends nothing and returns true.
        /// </summary>
        private bool SendData(byte[] packetData)
        {
            int bytesSent = 0;
            int nextBlockSize = 0;
            int numberOfTriesWithoutSendingData = 0;
            byte[] nextBlock = new byte[MessageBufferSize];

            if (packetData.Length > 0)
            {
                while (!CancelTransmission && bytesSent < packetData.Length && numberOfTriesWithoutSendingData < 5)
                {
                    if ((bytesSent + MessageBufferSize) <= packetData.Length)
                    {
                        nextBlockSize = MessageBufferSize;
                    }
                    else
                    {
                        nextBlockSize = packetData.Length - bytesSent;
                    }

                    Buffer.BlockCopy(packetData, bytesSent, nextBlock, 0, nextBlockSize);

                    if (this.SendPacket(nextBlock, nextBlockSize))
                    {
                        numberOfTriesWithoutSendingData = 0;
                        bytesSent = bytesSent + nextBlockSize;

                        if (this.statusWorker != null)
                        {
                            // The long product keeps 100 × bytesSent from overflowing for large
                            // files.
                            this.statusWorker.ReportProgress((int)(((long)100 * bytesSent) / packetData.Length), new SelviZa.Data.Data.StatusData(null, true, null, null, bytesSent));
                        }
                    }
                    else
                    {
                        numberOfTriesWithoutSendingData++;
                    }
                }
            }
            return (bytesSent == packetData.Length);
        }

        public object recvPckt { get;  set;}
        #endregion

        #region Dispose Functionality and Properties

        /// <summary>
        /// Suppressing finalization keeps the finalizer from disconnecting a second time.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing flag is not consulted. Any live connection is closed, and Client is
        /// cleared even if Disconnect throws.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (IsConnected)
            {
                try
                {
                    Disconnect();
                }
                finally
                {
                    Client = null;
                }
            }
        }

        #endregion

        #region Utility
        /// <summary>
        /// Resolves this machine's own host name and returns the last IPv4 address in the list, or
        /// "Unknown" when there is none.
        /// </summary>
        public static string GetLocalIPAddress()
        {
            string IPAddress = "Unknown";
            System.Net.IPHostEntry host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            foreach (var ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) //get ipv4 address
                {
                    IPAddress = ip.ToString();
                }
            }
            return IPAddress;
        }
        #endregion


    }
}
