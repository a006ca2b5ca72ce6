/*
 * Implements the serial link interface without a device. Every sent buffer, or the requested slice
 * of it, goes to the debug log as ASCII text. Open and Close only log marker lines, and IsOpen is
 * always true. Every receive method returns an empty string or an empty array, so a caller waiting
 * for a reply never gets data.
 */
using System;
using SelviZa.Common.BusinessLayer.Interface;

public class ConsolePrinter : ISerialCommunications
{
    private ILogging Log = Logging.SetupLogging();

    public string ConnectMethod => "1";

    public ConsolePrinter()
    {

    }

    public bool Send(byte[] dataToSend)
    {
        // ASCIIEncoding turns bytes above 127 into '?', so binary printer commands appear altered
        // in the log even though Send reports success.
        Log.Debug(SelviZa.Data.Enum.LoggingType.Debug, (new System.Text.ASCIIEncoding()).GetString(dataToSend), true);
        return true;
    }

    public bool Send(byte[] dataToSend, int offset, int numberOfBytes)
    {
        Log.Debug(SelviZa.Data.Enum.LoggingType.Debug, (new System.Text.ASCIIEncoding()).GetString(dataToSend, offset, numberOfBytes), true);
        return true;
    }

    public string Receive()
    {
        return "";
    }
    public byte[] ReceiveBytes()
    {
        return new byte[] { };
    }

    public byte[] ReceiveBytesAsync(int timeout)
    {
        return new byte[] { };
    }

    public string Receive(int bytesToReceive)
    {
        return "";
    }

    public bool Open()
    {
        Log.Debug(SelviZa.Data.Enum.LoggingType.Error, "***Opened Printer***", true);
        return true;
    }

    public bool IsOpen => true;

    public void Close()
    {
        Log.Debug(SelviZa.Data.Enum.LoggingType.Error, "***Closed Printer***", true);
    }

    public byte[] ReceiveBytes(int timeOut)
    {
        return new byte[] { };
    }

    public string Name => "Console Printer";
}
