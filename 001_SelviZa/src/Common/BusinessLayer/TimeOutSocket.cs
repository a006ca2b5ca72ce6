/*
 * Opens a TCP connection with a timeout, can be cancelled through a BackgroundWorker, and reports
 * progress text along the way. Connect takes a static lock so only one attempt runs at a time,
 * starts an asynchronous connect, and waits on an event in five-second slices. CallBackMethod
 * finishes the connect and records the outcome in the shared static fields before it sets the
 * event. Connect then hands the client to the caller and clears the static field before it
 * releases the lock; any failure ends in a null result.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Data;
using SelviZa.Data.Enum;
using SelviZa.Utilities;

namespace SelviZa.Common.BusinessLayer
{
  internal class TimeOutSocket
  {

    /// <summary>
    /// This holds the exception captured by the callback, so Connect can log and rethrow it on its
    /// own thread.
    /// </summary>
    private static Exception socketException;
    private static BackgroundWorker CommunicationsBackgroundWorker;

    /// <summary>
    /// Connect
    /// </summary>
    /// <param name="parentForm">SelviZaActivity</param>
    /// <param name="remoteEndPoint">IPEndpoint</param>
    /// <param name="timeoutInSeconds">Int32</param>
    /// <param name="bgwWorker">BackGroundWorker</param>
    /// <returns>TcpClient</returns>
    public static TcpClient Connect(SelviZaActivity parentForm, IPEndPoint remoteEndPoint, int timeoutInSeconds, BackgroundWorker bgwWorker)
    {
      bool gotLock = false;
      TcpClient result = null;
      try
      {
        staticClient = new TcpClient(remoteEndPoint.AddressFamily);
        int timeout = 0;
        Logger.Debug(LoggingType.Communication, "In Connect(), attempting to lock");
        // Each try waits 100 ms and adds 100 to the counter, so Connect gives up after about 60
        // seconds and returns null.
        while ((gotLock = Monitor.TryEnter(SocketLock, 100)) == false && timeout < 60000)
        {
          timeout = timeout + 100;
        }
        if (gotLock == true)
        {
          Logger.Debug(LoggingType.Communication, "In Connect(), lock aquired");
          int timeoutInMilliseconds = timeoutInSeconds * 1000;
          int timerIntervalInMilliseconds = 5000;
          int totalWaited = 0;
          int timerMultiplier = 0;
          string host;
          int port;

          host = Convert.ToString(remoteEndPoint.Address);
          port = remoteEndPoint.Port;
          isConnectionSuccessful = false;
          try
          {
            if (bgwWorker != null)
            {
              bgwWorker.ReportProgress(0, new StatusData(String.Format(parentForm.GetString(Resource.String.ConnectingToServer), remoteEndPoint.Address), true));
            }
            socketException = null;
            CommunicationsBackgroundWorker = bgwWorker;
            staticClient.BeginConnect(host, port, new AsyncCallback(CallBackMethod), staticClient);
            // The loop ends on success, timeout or cancellation. totalWaited grows only when a
            // slice times out, so the timeout rounds up to whole slices. For example, 12 seconds
            // ends after three slices, at 15000 ms.
            while (isConnectionSuccessful == false && (totalWaited < timeoutInMilliseconds && (bgwWorker == null || (bgwWorker != null && bgwWorker.CancellationPending == false))))
            {
              timerMultiplier++;
              // Resetting before each wait stops an earlier signal from ending the next slice at
              // once. Success is still seen through isConnectionSuccessful in the loop condition.
              TimeoutObject.Reset();
              if (TimeoutObject.WaitOne(timerIntervalInMilliseconds, false) == false)
              {
                totalWaited += timerIntervalInMilliseconds;
              }
              if (bgwWorker != null && isConnectionSuccessful == false)
              {
                bgwWorker.ReportProgress(0, new StatusData(String.Format(parentForm.GetString(Resource.String.ConnectingToServerWaitingIteration), timerMultiplier), true));
              }
            }
            if (isConnectionSuccessful == false)
            {
              staticClient.Close();
              if (socketException != null)
              {
                Logger.Error(LoggingType.Communication, "Error connecting to server", socketException);
                if (bgwWorker != null)
                {
                  bgwWorker.ReportProgress(0, new StatusData(String.Format(parentForm.GetString(Resource.String.ErrorConnectingToHandheldServer), socketException.Message), true));
                }
                // The inner catch below catches this rethrow and only logs it, so the caller still
                // gets null rather than an exception.
                throw socketException;
              }
              else
              {
                Logger.Debug(LoggingType.Communication, "In Connect(), timeout connecting to server");
                if (bgwWorker != null)
                {
                  bgwWorker.ReportProgress(0, new StatusData(parentForm.GetString(Resource.String.NotConnected), true));
                }
              }
            }
            else
            {
              // After the callback reports success, this waits up to 250 × 20 ms = 5 s for
              // Connected to become true.
              for (int waitTime = 0; staticClient.Connected == false && waitTime < 250; waitTime++)
              {
                Thread.Sleep(20);
              }
            }
          }
          catch (Exception ex)
          {
            Logger.Error(LoggingType.Communication, "Error connecting to server!", ex);
          }
          if (isConnectionSuccessful == false)
          {
            // Clearing the client here makes the finally block return null.
            staticClient = null;
          }
        }
      }
      catch (Exception exc)
      {
        Logger.Debug(LoggingType.Communication, "In Connect(), Error", exc);
      }
      finally
      {
        if (gotLock == true)
        {
          Logger.Debug(LoggingType.Communication, "In Connect(), freeing lock");
          // The client is taken out of the static field while the lock is still held, so the next
          // Connect starts with no leftover client.
          result = staticClient;
          staticClient = null;
          Monitor.Exit(SocketLock);
          gotLock = false;
        }
        else
        {
          // When the lock was never acquired, the client created earlier is discarded and the
          // result stays null.
          staticClient = null;
        }
      }
      return result;
    }

    /// <summary>
    /// CallBackMethod
    /// </summary>
    /// <param name="asyncresult">IAsyncResult</param>
    private static void CallBackMethod(IAsyncResult asyncresult)
    {
      try
      {
        Logger.Debug(LoggingType.Communication, "In CallBackMethod(), Getting TcpClient");
        isConnectionSuccessful = false;
        // This runs when the asynchronous connect completes. The client comes back through
        // AsyncState, the state object passed to BeginConnect.
        staticClient = asyncresult.AsyncState as TcpClient;
        if (staticClient != null && staticClient.Client != null)
        {
          Logger.Debug(LoggingType.Communication, "In CallBackMethod(), Got TcpClient");
          // EndConnect throws when the connect failed; that exception is handled by the catch
          // blocks below.
          staticClient.EndConnect(asyncresult);
          isConnectionSuccessful = true;
          int waitTime = 0;
          Logger.Debug(LoggingType.Communication, "In CallBackMethod(), Checking connection");
          // This waits up to 50 × 100 ms = 5 s for the socket to report Connected before success
          // is withdrawn.
          while (staticClient.Connected == false && waitTime < 50)
          {
            Thread.Sleep(100);
            waitTime++;
          }
          if (staticClient.Connected == true)
          {
            Logger.Debug(LoggingType.Communication, "In CallBackMethod(), Connected!");
          }
          else
          {
            Logger.Debug(LoggingType.Communication, "In CallBackMethod(), Not Connected");
            isConnectionSuccessful = false;
          }
        }
      }
      catch (SocketException socketEx)
      {
        // Error codes from 10050 to 10065 are logged with validError set to false; all other codes
        // are logged with it set to true.
        bool validError = !(socketEx.ErrorCode >= 10050 && socketEx.ErrorCode <= 10065);
        isConnectionSuccessful = false;
        socketException = socketEx;
        Logger.Error(LoggingType.Communication, "SocketException in CallBackMethod", socketEx, validError);
      }
      catch (ObjectDisposedException odExc)
      {
        // socketException is left unset here, so Connect treats this case as a timeout and does
        // not rethrow.
        Logger.Error(LoggingType.Communication, "ObjectDisposedException in CallBackMethod", odExc);
      }
      catch (Exception exc)
      {
        Logger.Error(LoggingType.Communication, "Error in CallBackMethod", exc);
        isConnectionSuccessful = false;
        socketException = exc;
      }
      finally
      {
        // The event is set on every path, so Connect's current wait ends early whatever the
        // outcome.
        TimeoutObject.Set();
      }
    }

    /// <summary>
    /// Written by the callback and read by Connect's loop on another thread; it is reset at the
    /// start of each attempt.
    /// </summary>
    private static bool isConnectionSuccessful = false;
    /// <summary>
    /// A signal from the callback ends Connect's current five-second wait.
    /// </summary>
    private static ManualResetEvent TimeoutObject = new ManualResetEvent(false);
    private static ILogging Logger = Logging.SetupLogging();
    /// <summary>
    /// This lock makes connection attempts run one at a time, because all the fields above are
    /// static and shared.
    /// </summary>
    private static object SocketLock = new object();
    /// <summary>
    /// This client is shared by Connect and the callback, and is meaningful only while SocketLock
    /// is held.
    /// </summary>
    private static TcpClient staticClient = null;

  }
}
