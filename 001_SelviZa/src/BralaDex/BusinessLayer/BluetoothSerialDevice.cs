/*
 * Wraps a Bluetooth RFCOMM serial link to one remote device, found by MAC address, for sending and
 * receiving raw bytes. Open connects through ConnectBluetoothDevice, which stores the socket and
 * the forcedBT flag that Send and Close then consult. The Receive methods read from that socket
 * and need a successful Open first. Close drains pending input, flushes and closes the socket. The
 * static useSecondaryPrintOption is shared by every instance, so once the secure fallback has
 * connected, later connections go straight to it.
 */
using System;
using System.Threading;

using Android.App;
using Android.Bluetooth;

using Java.IO;
using Java.Util;

using SelviZa.Common.BusinessLayer.Interface;

namespace SelviZa.BralaDex.BusinessLayer
{
    public class BluetoothSerialDevice : IBluetoothCommunications, ISerialCommunications
    {
        public Android.Bluetooth.BluetoothSocket Socket { get { return socket; } }

        private BluetoothDevice device;
        private BluetoothSocket socket;
        /// <summary>
        /// Set when Connect returns without error but IsConnected still reads false. From then on,
        /// Send and Close stop checking IsConnected, and Close skips its stream-draining loops.
        /// </summary>
        private bool forcedBT = false;
        private bool isOpen = false;
        /// <summary>
        /// Holds a read that ReceiveBytesAsync left running after a timeout. It is cleared once
        /// that read completes or the socket is closed.
        /// </summary>
        private System.Threading.Tasks.Task<byte[]> pendingRead;
        /// <summary>
        /// Static, so it outlives this instance. It becomes true after the secure socket has
        /// connected once, which makes later connects skip the insecure attempt and makes
        /// ConnectMethod report " 2" instead of "1".
        /// </summary>
        private static bool useSecondaryPrintOption = false;
        private Activity activity;
        public string ConnectMethod { get { return (useSecondaryPrintOption ? " 2" : 1.ToString()); } }
        private ILogging Log = Logging.SetupLogging();
        public BluetoothSerialDevice(Activity parent, string macAddress)
        {
            activity = parent;
            try
            {
                // GetRemoteDevice throws for a badly formed address. The error is logged and
                // device stays null, so Open later returns false and Name reports "Unknown".
                device = BluetoothAdapter.DefaultAdapter.GetRemoteDevice(macAddress);
            }
            catch(Exception ex)
            {
                Log.Error(Data.Enum.LoggingType.AllPublic, "Error in BluetoothAdapter.DefaultAdapter.GetRemoteDevice in BluetoothSerialDevice()", ex, true);
            }
        }
        public bool Send(byte[] dataToSend)
        {
            bool sent = false;
            // Writes only when a socket exists that is either connected or forced. Otherwise, or
            // when the write throws, false is returned and nothing is retried.
            if (socket != null && ((!forcedBT && socket.IsConnected) || forcedBT))
            {
                try
                {
                    socket.OutputStream.Write(dataToSend, 0, dataToSend.Length);
                    sent = true;
                }
                catch (Exception ex)
                {
                    Log.Error(Data.Enum.LoggingType.Debug, string.Format("Error sending string [ {0} ]", ex.Message), true);
                }
            }
            return sent;
        }
        public bool Send(byte[] dataToSend, int offset, int numberOfBytes)
        {
            bool sent = false;
            if (socket != null && ((!forcedBT && socket.IsConnected) || forcedBT))
            {
                try
                {
                    socket.OutputStream.Write(dataToSend, offset, numberOfBytes);
                    sent = true;
                }
                catch (Exception ex)
                {
                    Log.Error(Data.Enum.LoggingType.Debug, string.Format("Error sending string [ {0} ]", ex.Message), true);
                }
            }
            return sent;
        }
        public string Receive()
        {
            string result = "";
            // Makes a single read of up to 200 bytes and decodes it as ASCII. Longer replies
            // arrive over several calls, and an empty string means nothing was read or the read
            // failed.
            byte[] buffer = new byte[200];
            try
            {
                int numBytes = socket.InputStream.Read(buffer, 0, 200);
                if (numBytes > 0)
                {
                    result = System.Text.Encoding.ASCII.GetString(buffer, 0, numBytes);
                }
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(Data.Enum.LoggingType.AllPublic, "Error in BluetoothSerialDevice.Receive", ex, true);
            }
            return result;
        }
        public byte[] ReceiveBytes()
        {
            // Makes the same single 200-byte read as Receive but returns exactly the bytes read.
            // An empty array covers both "no data" and a failed read.
            byte[] receiveBuffer = new byte[200];
            byte[] buffer;
            try
            {
                int numBytes = socket.InputStream.Read(receiveBuffer, 0, 200);
                if (numBytes > 0)
                {
                    buffer = new byte[numBytes];
                    Array.Copy(receiveBuffer, buffer, numBytes);
                }
                else
                {
                    buffer = new byte[0];
                }
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(Data.Enum.LoggingType.AllPublic, "Error in BluetoothSerialDevice.ReceiveBytes", ex, true);
                buffer = new byte[0];
            }

            return buffer;
        }
        public byte[] ReceiveBytes(int timeOut)
        {
            byte[] receiveBuffer = new byte[512];//just one buffer to speed us up.
            byte[] modBuffer = null;
            // Counts milliseconds of silence, not total time: each read resets it, so the call
            // returns only after timeOut ms pass without new data. Example with timeOut 300: data
            // at 100 ms resets the count to 0, and the loop ends after six more 50 ms sleeps,
            // about 400 ms in all.
            int timeWaitedForData = 0;
            int bufferoffset = 0;
            try
            {
                while (timeWaitedForData < timeOut)
                {
                    bool IsDataAvailable = System.IO.AndroidExtensions.IsDataAvailable(socket.InputStream);
                    if (IsDataAvailable)
                    {
                        timeWaitedForData = 0; //reset wait time once data was read the first time.
                        int numberOfBytesRead = socket.InputStream.Read(receiveBuffer,0, 512);
                        if (numberOfBytesRead > 0)
                        {
                            //expand our return buffer
                            if (modBuffer == null)
                            {
                                modBuffer = new byte[numberOfBytesRead];
                            }
                            else
                            {
                                // The result grows by each chunk read, and bufferoffset marks
                                // where the next chunk starts, so chunks stay in arrival order.
                                Array.Resize(ref modBuffer, modBuffer.Length + numberOfBytesRead);
                            }
                            Array.Copy(receiveBuffer, 0, modBuffer, bufferoffset, numberOfBytesRead);
                            bufferoffset += numberOfBytesRead; //update location so we copy new data in next position.

                        }
                    }
                    else
                    {
                        Thread.Sleep(50);//wait 1/20 (MAX) of a second for more data.
                        timeWaitedForData += 50;
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(Data.Enum.LoggingType.AllPublic, "Error in BluetoothSerialDevice.ReceiveBytes", ex, true);
                // A failed read drops everything received so far and returns an empty array.
                modBuffer = new byte[0];
            }

            // If no data arrived at all, modBuffer is still null, so callers get an empty array
            // instead.
            if(modBuffer == null)
            {
                modBuffer = new byte[0];
            }    
            return modBuffer;
        }
        /// <summary>
        /// Waits at most timeout ms for a single read. On timeout the read keeps running in the
        /// background, and the next call waits on it instead of starting another, so whatever it
        /// later receives is returned then.
        /// </summary>
        public byte[] ReceiveBytesAsync(int timeout)
        {
            byte[] buffer;
            try
            {
                System.Threading.Tasks.Task<byte[]> TaskRead = pendingRead ?? ReadAsync(socket); //Call our asynchronous function, or take up the one a timeout left running.
                TaskRead.Wait(timeout);                                    //Wait on our buffer for the designated threshold.
                // A finished task is dropped here so that its bytes are returned only once and the
                // next call starts a fresh read.
                pendingRead = TaskRead.IsCompleted ? null : TaskRead;

                if (TaskRead.IsCompleted)                                      //If the asynchronous function completed, do the following.
                {
                    // ReadAsync catches its own errors and returns an empty array, so Result here
                    // holds either data or zero bytes rather than throwing.
                    int numBytes = TaskRead.Result.Length;
                    if (numBytes > 0)
                    {
                        buffer = new byte[numBytes];
                        Array.Copy(TaskRead.Result, buffer, numBytes);
                    }
                    else
                    {
                        buffer = new byte[0];
                    }
                }
                else                                                            //If the asynchronous function has not yet completed, do the following.
                {
                    buffer = new byte[0];
                }
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(Data.Enum.LoggingType.AllPublic, "Error in BluetoothSerialDevice.ReceiveBytesAsync", ex, true);
                buffer = new byte[0];
            }
            return buffer;
        }

        private static async System.Threading.Tasks.Task<byte[]> ReadAsync(Android.Bluetooth.BluetoothSocket socket)
        {
            byte[] receiveBuffer = new byte[200];
            byte[] buffer;
            try
            {
                // Each read returns at most 200 bytes, however many are waiting.
                int numBytes = await socket.InputStream.ReadAsync(receiveBuffer, 0, 200);
                buffer = new byte[numBytes];
                Array.Copy(receiveBuffer, buffer, numBytes);
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(Data.Enum.LoggingType.AllPublic, "Error in BluetoothSerialDevice.Receive", ex, true);
                buffer = new byte[0];
            }
            return buffer;
        }

        public bool Open()
        {
            bool open = false;

            try
            {
                open = ConnectBluetoothDevice();
                if (open == true)
                {
                    // isOpen is set only on a successful connect. It is cleared only by a Close
                    // that gets as far as closing the socket.
                    isOpen = true;
                }
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(Data.Enum.LoggingType.AllPublic, "Error connecting to bluetooth device", ex, false);
            }
            return open;
        }
        public bool IsOpen
        {
            get
            {
                return isOpen;
            }
        }
        /// <summary>
        /// Reads and sets the input stream's timeout directly, so it needs an opened socket.
        /// </summary>
        public int ReadTimeout
        {
            get
            {
                return socket.InputStream.ReadTimeout;
            }
            set
            {
                socket.InputStream.ReadTimeout = value;
            }
        }

        public void Close()
        {
            // Close does nothing when the socket is missing or is neither connected nor forced,
            // and isOpen then stays as it was.
            if (socket != null && ((!forcedBT && socket.IsConnected) || forcedBT))
            {
                try
                {
                    byte[] buffer = new byte[1024];

                    // Incoming bytes are read and discarded in 1 KB chunks, with a one-second read
                    // timeout and 200 ms pauses, until none are reported as available.
                    try
                    {
                        //wait for all bytes to read out.. 
                        while (forcedBT == false && System.IO.AndroidExtensions.IsDataAvailable(socket.InputStream))
                        {
                            socket.InputStream.ReadTimeout = 1000;
                            socket.InputStream.Read(buffer, 0, 1024);
                            System.Threading.Thread.Sleep(200);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.SetupLogging().Debug(Data.Enum.LoggingType.Debug, "Issue waiting on InputStream to empty - may not be supported", ex, true);
                    }

                    //wait for all bytes to send out..
                    try
                    {
                        // Each wait step sits in its own try block. A stream that does not support
                        // the availability check only skips that step, and closing still goes
                        // ahead.
                        while (forcedBT == false && System.IO.AndroidExtensions.IsDataAvailable(socket.OutputStream))
                        {
                            System.Threading.Thread.Sleep(200);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.SetupLogging().Debug(Data.Enum.LoggingType.Debug, "Issue waiting on OutputStream to empty - may not be supported", ex, true);
                    }

                    try
                    {
                        socket.OutputStream.Flush();
                    }
                    catch (Exception ex)
                    {
                        Logging.SetupLogging().Debug(Data.Enum.LoggingType.Debug, "Issue waiting on OutputStream to Flush - may not be supported", ex, true);
                    }
                    System.Threading.Thread.Sleep(200); //hack ...wait a short while more (2/10th of a second)
                    socket.Close();
                    // Clearing pendingRead stops ReceiveBytesAsync from waiting, after a reopen,
                    // on a read from the closed socket.
                    pendingRead = null;
                    isOpen = false;
                }
                catch (Exception ex)
                {
                    Logging.SetupLogging().Error(Data.Enum.LoggingType.Debug, "Error closing BT Device!", ex, true);
                }
            }
        }

        #region Connection
        /// <summary>
        /// Tries the insecure RFCOMM socket first, and falls back to the secure one if that throws.
        /// Both use the Serial Port Profile UUID. A null device returns false with no socket.
        /// </summary>
        private bool ConnectBluetoothDevice()
        {
            // Starts true when a device exists, so that a successful insecure connect can leave it
            // unchanged. It then records whether either attempt connected.
            bool connected = device != null;
            if (device != null)
            {
                try
                {
                    socket = device.CreateInsecureRfcommSocketToServiceRecord(
                                UUID.FromString("00001101-0000-1000-8000-00805F9B34FB")); //Standard UUID

                    // Once the secure option is known to work, the insecure socket is created but
                    // never connected, and the code below replaces it.
                    if (useSecondaryPrintOption == false)
                    {
                        try
                        {
                            socket.Connect();

                            if (socket.IsConnected == false)
                            {
                                forcedBT = true;
                            }

                        }
                        catch (Exception ex)
                        {
                            connected = false;
                        }
                    }

                    // Reached when the insecure connect threw or the static option is already set.
                    // connected is forced back to true so that this second attempt alone decides
                    // the result.
                    if (connected == false || useSecondaryPrintOption == true)
                    {
                        connected = true;//reset it to try again.
                        socket = device.CreateRfcommSocketToServiceRecord(
                                UUID.FromString("00001101-0000-1000-8000-00805F9B34FB")); //Standard UUID
                        try
                        {
                            socket.Connect();
                            // Only a successful secure connect sets the static option, and it then
                            // holds for every later instance.
                            useSecondaryPrintOption = true;
                            if (socket.IsConnected == false)
                            {
                                forcedBT = true;
                            }
                        }
                        catch (Java.IO.IOException)
                        {
                            connected = false;
                        }
                        catch (Exception ex)
                        {
                            connected = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.SetupLogging().Error(Data.Enum.LoggingType.AllPublic, "Error in BluetoothSerialDevice.ConnectBluetoothDevice", ex, false);
                    connected = false;
                }
            }
            return connected;
        }
        #endregion

        /// <summary>
        /// Falls back to "Unknown" when there is no device or the platform call throws.
        /// </summary>
        public string Name
        {
            get
            {
                string name = "Unknown";
                try
                {
                    if (device != null)
                    {
                        name = device.Name;
                    }
                }
                catch(Exception ex)
                {
                    Logging.SetupLogging().Error(Data.Enum.LoggingType.AllPublic, "Error in property BluetoothSerialDevice.Name.Get", ex, true);
                }
                return name;
            }
        }
        public object BTDevice {
            get
            {
                return device;
            }
        }

        /// <summary>
        /// Lets callers see that the link is in use without relying on IsConnected checks.
        /// </summary>
        public bool ForcedBT {
            get
            {
                return forcedBT;
            }
        }
    }
}
