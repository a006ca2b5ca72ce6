/*
 * Defines a byte link with Open, Close and IsOpen, Send for a whole buffer or a slice from an
 * offset, and Receive as text or bytes, optionally with a timeout.
 */
using Android.Bluetooth;

namespace SelviZa.Common.BusinessLayer.Interface
{
    public interface ISerialCommunications
    {
        string Name { get; }
        string ConnectMethod { get; }
        bool Send(byte[] dataToSend);
        bool Send(byte[] dataToSend, int offset, int numberOfBytes);
        string Receive();
        byte[] ReceiveBytes();
        byte[] ReceiveBytes(int timeOut);
        byte[] ReceiveBytesAsync(int timeout);
        bool IsOpen {get;}
        bool Open();
        void Close();
    }
}
