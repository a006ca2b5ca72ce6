/*
 * Runs one background sync pass between the handheld and the server, and handles the files and
 * driver decisions that pass brings in. Process allows only one pass at a time through the running
 * counter. A pass uploads queued transactions and stops, downloads messages and orders into
 * folders, imports order, load-order, inventory and remove-stop files into the local database,
 * applies server route sequences and sends queued responses. Steps that need a driver decision
 * raise a UI event and poll waitToContinue; the RMLive callback methods store the answer in static
 * fields and clear that flag from another thread. Responses are written to the transaction
 * database first, then sent and deleted by SendRMLiveResponses.
 */
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Environment = System.Environment;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Data;
using SelviZa.Data.Enum;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SelviZa.Utilities
{
    /// <summary>
    /// Every member is static, so the fields below are shared by all callers and by the single
    /// background task that Process lets run at a time. The callbacks write these fields from the
    /// UI side while the worker reads them.
    /// </summary>
    public static class RMLive
    {
        static object rmLiveLock = new object();
        static ILogging Log = Logging.SetupLogging();
        /// <summary>
        /// 0 when idle and 1 while a Process task is queued or running. Process sets it with
        /// Interlocked.CompareExchange. The task's finally block resets it to 0, and so does
        /// Process's outer catch when creating or starting the task fails.
        /// </summary>
        static int running = 0;

        // Driver response
        static bool orderAccepted = false;
        /// <summary>
        /// Together with orderAccepted above, this holds the driver's answer to the pending order.
        /// RMLiveOrderResponse writes both. GetOrderResponse resets them before raising
        /// OrderReceived and reads them after the wait. On a rejection the reason code becomes the
        /// Data of the queued Reject response.
        /// </summary>
        static string orderRejectReasonCode = "";
        /// <summary>
        /// Set by RMLiveOrderETA and copied into the Data of an ETA response by GetOrderResponse,
        /// which clears it again so the next accepted order does not reuse an old ETA.
        /// </summary>
        static string orderETA = "";

        // Message response
        static string replyMessageHeaderKey = "";
        /// <summary>
        /// Reply text and initials stored by RMLiveMessageReply. DisplayMessages joins them with
        /// the detail key and read time into the Data of a Message response, then clears them after
        /// every message.
        /// </summary>
        static string replyMessageInitials = "";
        static string replyMessage = "";

        // Message read
        static string messageDetailKey = "";
        /// <summary>
        /// Set with messageDetailKey by RMLiveMessageMarkAsRead. A Message response is queued only
        /// when both are set, and DisplayMessages clears both after each message, so one
        /// mark-as-read never carries over to the next message.
        /// </summary>
        static DateTime? messageReadTime = null;
        /// <summary>
        /// True while the order being imported has the sequence placeholder "....". Each import
        /// resets it to false before parsing, and the value is copied to ScheduledStop.ForcedStop
        /// when the stop is built.
        /// </summary>
        static bool isForcedStop;

        // Optimization response
        static string optimizationInitials = "";
        /// <summary>
        /// The optimization result stored by RMLiveOptimizationResult. DisplayMessages queues an
        /// Optimization response whenever the initials are non-blank and the status is not None,
        /// then resets the initials and status.
        /// </summary>
        static string optimizationFileStem = "";
        static OptimizationStatus optimizationStatus = OptimizationStatus.None;
        /// <summary>
        /// These fields hold the objects built for the order file being imported. Each import
        /// method replaces them before parsing, and they are filled before GetOrderResponse raises
        /// OrderReceived. The public getters below therefore describe the pending order while the
        /// driver decides.
        /// </summary>
        static ScheduledStop scheduledStop;
        static DeliveryOrder deliveryOrder;
        static CustomerStop customerStop;
        static Customer customer;
        /// <summary>
        /// Deposits read from an RMA customer file. The list is recreated at the start of each RMA
        /// import and emptied in the finally block after a new order is saved, so deposits are not
        /// inserted twice.
        /// </summary>
        static List<CustomerDeposit> customerDeposits;
        /// <summary>
        /// Product lines of the pending order. Each line keeps DeliveryOrderID 0 until the order
        /// row is inserted, and then the new order id is copied into every line before InsertAll.
        /// </summary>
        public static List<DeliveryOrderDetail> DeliveryOrderDetails;
        /// <summary>
        /// Set together with cmcMessageTemplate by RMLiveSendMessage. Process sends the message
        /// once both values are non-blank and then clears both, whether the send worked or not.
        /// </summary>
        static string cmcMessageRouteId = "";
        static string cmcMessageTemplate = "";

        /// <summary>
        /// Equipment lines of the pending order, built from the order file. They are linked to the
        /// order id after the insert, the same way as DeliveryOrderDetails.
        /// </summary>
        public static List<DeliveryOrderEquipment> DeliverOrderEquipmentList;

        /// <summary>
        /// Handshake flag between the worker thread and the UI. A waiting step sets it to true,
        /// raises an event and polls it every 100 ms. Continue, or one of the response callbacks,
        /// sets it back to false to release the worker.
        /// </summary>
        static bool waitToContinue = false;
        /// <summary>
        /// When true, Process uploads the full stop sequence on its next pass. UploadRouteSequence
        /// sets it back to false only after a successful upload, so a failed upload is retried next
        /// time.
        /// </summary>
        public static bool UploadSequence = false;

        #region Exposed Public Data

        public static Customer Customer
        {
            get
            {
                return customer;
            }
        }

        public static CustomerStop CustomerStop
        {
            get
            {
                return customerStop;
            }
        }

        public static DeliveryOrder DeliveryOrder
        {
            get
            {
                return deliveryOrder;
            }
        }

        public static ScheduledStop ScheduledStop
        {
            get
            {
                return scheduledStop;
            }
        }

        /// <summary>
        /// Reflects the order most recently parsed by an import method, not a stored value, so it
        /// only describes the pending order while that order is being handled.
        /// </summary>
        public static bool IsForcedStop
        {
            get
            {
                return isForcedStop;
            }
        }

        #endregion Exposed Public Data

        #region Pubulic Methods

        /// <summary>
        /// True when no Process task is queued or running. The value can change right after it is
        /// read, so Process does its own CompareExchange instead of relying on this check.
        /// </summary>
        public static bool IsAvailable()
        {
            return running == 0;
        }

        /// <summary>
        /// Writes a debug entry formatted as "type - message". With addToLog set to false the call
        /// does nothing.
        /// </summary>
        public static void Debugging(string type, string message, bool addToLog = true)
        {
            if (addToLog)
            {
                Log.Debug(message: type + " - " + message);
            }
        }

        /// <summary>
        /// Releases whichever worker step is polling waitToContinue. RMLiveMessageReply and
        /// RMLiveMessageMarkAsRead do not clear the flag, so after either of them the UI still
        /// needs to call this to let DisplayMessages move on.
        /// </summary>
        public static void Continue()
        {
            waitToContinue = false;
        }

        /// <summary>
        /// Stores the driver's accept or reject decision and releases the first wait in
        /// GetOrderResponse. The values are written before the flag is cleared, so once the
        /// worker's loop ends it reads the new decision.
        /// </summary>
        public static void RMLiveOrderResponse(bool acceptOrder, string rejectReasonCode)
        {
            orderAccepted = acceptOrder;
            orderRejectReasonCode = rejectReasonCode;
            waitToContinue = false;
        }

        /// <summary>
        /// Stores a reply for the message DisplayMessages is currently showing. It leaves
        /// waitToContinue set, so the reply is only picked up after Continue or another releasing
        /// call. Without a mark-as-read during the same wait, the reply is cleared without being
        /// queued.
        /// </summary>
        public static void RMLiveMessageReply(string headerKey, string employeeInitials, string reply)
        {
            replyMessageInitials = employeeInitials;
            replyMessage = reply;
            replyMessageHeaderKey = headerKey;
        }

        /// <summary>
        /// Records which message detail was read and stamps it with DateHelper.CurrentTime. After
        /// the wait ends, DisplayMessages turns this pair, plus any stored reply, into a queued
        /// Message response.
        /// </summary>
        public static void RMLiveMessageMarkAsRead(string detailKey)
        {
            messageDetailKey = detailKey;
            messageReadTime = DateHelper.CurrentTime;
        }

        /// <summary>
        /// Stores an optimization outcome and releases the current wait. DisplayMessages queues it
        /// as an Optimization response after the message file being shown.
        /// </summary>
        public static void RMLiveOptimizationResult(string employeeInitials, string fileStem, OptimizationStatus status)
        {
            optimizationInitials = employeeInitials;
            optimizationFileStem = fileStem;
            optimizationStatus = status;
            waitToContinue = false;
        }

        /// <summary>
        /// Stores the ETA text and releases the second wait in GetOrderResponse. That wait is
        /// reached only for accepted orders when the handheld class settings enable ETA input.
        /// </summary>
        public static void RMLiveOrderETA(string eta)
        {
            orderETA = eta;
            waitToContinue = false;
        }

        /// <summary>
        /// Only stores the values. The message is sent by the next Process pass once both the route
        /// id and the template are non-blank.
        /// </summary>
        public static void RMLiveSendMessage(string routeId, string template)
        {
            cmcMessageRouteId = routeId;
            cmcMessageTemplate = template;
        }

        /// <summary>
        /// Process the RM Live "events" in a background thread
        /// </summary>
        public static void Process(bool inventoryUploadOnly = false, bool processDriverLogin = false, bool refreshLoadOrders = false)
        {
            // Process returns as soon as the task has started. All results reach the driver
            // through notifications and service events, not through a return value.
            Debugging("RMLive", "Begin Process");
            try
            {
                // CompareExchange swaps 0 to 1 only when no pass is active, so two calls at the
                // same moment start at most one task. The losing call only logs that the sync is
                // busy.
                if (Interlocked.CompareExchange(ref running, 1, 0) == 0)
                {
                    // The work runs on its own task so the caller returns right after Start. The
                    // polling waits in the import and message steps then block only this worker.
                    var task = new Task(() =>
                   {
                       try
                       {
                           Debugging("RMLive", "DoWork");

                           // Preferences are reloaded and the service is told to disable the
                           // button before any network work. The finally block turns the button
                           // back on however the task ends.
                           Preferences.Load(true);
                           MangoServices.Current.RMLiveService.ButtonStateChanged(false);

                           // Queued transaction and inventory files are uploaded first. The
                           // resulting status is only reported near the end, after every download
                           // and import step has run.
                           UploadStatus status = UploadRMLiveTransactions();
                           // A pause ends the pass here, and again before the display and import
                           // steps. Returning still goes through finally, which re-enables the
                           // button and resets running.
                           if (MangoServices.Current.RMLiveService.Paused) return;

                           // A driver-login pass uploads transactions and sends login details
                           // only. It skips all downloads, imports and notifications.
                           if (processDriverLogin)
                           {
                               new MobileAdvancedCommunications().SendLoginInformation();
                               return;
                           }

                           // Off-route stops and, when flagged, the full sequence go up before any
                           // download or import changes the local stop table.
                           UploadOffRouteScheduledStops();

                           if (UploadSequence)
                           {
                               UploadRouteSequence();
                           }

                           // The RMLiveMessage.sta and RMLiveOrder.sta stamps are written only
                           // when the matching download reports that something arrived.
                           bool messages = CheckMessages();
                           if (messages)
                           {
                               LogLastMessage();
                           }

                           bool orders = false;
                           // Order downloads are skipped when the branch uses the Axon module.
                           // Files already in the order folder are still imported later by
                           // ProcessOrders.
                           if (!DataAccess.BranchSettings.AxonModule)
                           {
                               orders = CheckOrders();
                               if (orders)
                               {
                                   LogLastOrder();
                               }
                           }

                           // Load orders are refreshed only on request. The service is told that
                           // load orders were processed once the refresh returns, whatever its
                           // result.
                           if (refreshLoadOrders)
                           {
                               CheckLoadOrders();
                               MangoServices.Current.RMLiveService.LoadOrdersProcessed();
                           }

                           if (MangoServices.Current.RMLiveService.Paused) return;

                           // The order of the steps matters: messages are shown, then remove-stop
                           // files, then order, load-order and inventory files, then the server
                           // sequence, and finally the queued responses are sent. Answers the
                           // driver gives during this pass therefore go out in the same pass.
                           bool messagesDisplayed = DisplayMessages();
                           bool removedCustomers = false;
                           bool ordersProcessed = false;
                           if (ProcessRemoveCustomer())
                           {
                               removedCustomers = true;
                               MangoServices.Current.RMLiveService.RemoveCustomersProcessed();
                           }
                           if (ProcessOrders())
                           {
                               ordersProcessed = true;
                               MangoServices.Current.RMLiveService.OrdersProcessed();
                           }
                           ProcessRouteSequence();
                           SendRMLiveResponses();

                           // The message is sent only when both values are present. A notification
                           // reports whether it was queued, and both fields are cleared either way
                           // so it is not resent.
                           if (!string.IsNullOrWhiteSpace(cmcMessageRouteId) && !string.IsNullOrWhiteSpace(cmcMessageTemplate))
                           {
                               if (new MobileAdvancedCommunications().SendCMCMessage(cmcMessageRouteId, cmcMessageTemplate))
                                   Notifications.Show("Message Added to Queue", NotificationLength.Short);
                               else
                                   Notifications.Show("Failed to add Message to Queue!", NotificationLength.Short);

                               cmcMessageRouteId = "";
                               cmcMessageTemplate = "";
                           }

                           // None means nothing was waiting to upload, so no notification is shown
                           // for it.
                           switch (status)
                           {
                               case UploadStatus.Success:
                                   Debugging("RMLive", "Successfully Transferred!!!");
                                   // In this method, inventoryUploadOnly only changes the
                                   // notification wording and suppresses the no-news notice below.
                                   // The steps that run are the same either way.
                                   Notifications.Show((inventoryUploadOnly ? "Inventory was " : "Invoices and payments were ") + "successfully transferred!", NotificationLength.Short);
                                   break;
                               case UploadStatus.Failed:
                                   Debugging("RMLive", "Failed To Transfer!");
                                   Notifications.Show("Failed to transfer " + (inventoryUploadOnly ? "inventory" : "invoices and payments") + "!", NotificationLength.Short);
                                   break;
                               default:
                                   Debugging("RMLive", "Status = NONE - No transfer occurred!");
                                   break;
                           }

                           // The no-news notice needs every download and import step to report
                           // nothing. A successful upload on its own does not suppress it.
                           if (!inventoryUploadOnly && !messages && !messagesDisplayed && !orders && !ordersProcessed && !removedCustomers)
                           {
                               Debugging("RMLive", "No New Orders Or Messages");
                               Notifications.Show("No new orders or messages from server!", NotificationLength.Short);
                           }
                       }
                       catch (Exception ex)
                       {
                           // Exceptions are logged and not rethrown, so the finally block
                           // re-enables the button and frees the running guard for the next pass.
                           Log.Error(message: "Error in TASK for RMLive - Process", ex: ex);
                       }
                       finally
                       {
                           MangoServices.Current.RMLiveService.ButtonStateChanged(true);
                           Interlocked.Exchange(ref running, 0);
                       }
                   });
                    task.Start();
                }
                else
                {
                    Debugging("RMLive", "Busy for checking messages");
                }
            }
            catch(Exception ex)
            {
                // Catches failures while creating or starting the task. Resetting the guard here
                // lets a later call start a new pass.
                Log.Error(message: "Error in RMLive-Process", ex: ex);
                Interlocked.Exchange(ref running, 0);
            }
        }

        /// <summary>
        /// Upload routes sequence
        /// </summary>
        /// <returns></returns>
        public static bool UploadRouteSequence()
        {
            // Sends the sequence of every stop in the local table, not only changed ones, and
            // returns whether the upload call reported success.
            bool success = false;
            MobileAdvancedCommunications mac = new MobileAdvancedCommunications();

            List<RouteSequence> sequenceList = new List<RouteSequence>();
            using (MangoDatabase dataDatabase = new MangoDatabase(DataAccess.DataDatabaseFilePath, MangoDatabase.DatabaseType.Data))
            {
                // Each stop becomes one RouteSequence carrying its calendar id, its calendar type
                // as an int, its route, its sequence number and its ticket number.
                List<ScheduledStop> scheduledStopsToSort = dataDatabase.Table<ScheduledStop>().ToList();
                foreach (ScheduledStop item in scheduledStopsToSort)
                {
                    sequenceList.Add(new RouteSequence()
                    {
                        CalendarId = item.CalendarId,
                        CalendarType = (int)item.CalendarType,
                        RouteId = item.RouteId,
                        SequenceNumber = item.SequenceNumber,
                        TicketNumber = item.TicketNumber
                    });
                }
            }

            // The upload runs after the using block has closed the data database, so no connection
            // is held open during the network call.
            success = mac.UploadRouteSequence(sequenceList);

            // Only a successful upload clears UploadSequence and stamps LastSequenceCheck in
            // today's route settings. After a failure the flag stays true and the next Process
            // pass tries again.
            if (success)
            {
                UploadSequence = false;
                DataAccess.TodaysRouteSettings.LastSequenceCheck = DateHelper.CurrentTime;
                DataAccess.Database.Update(DataAccess.TodaysRouteSettings);
            }

            return success;
        }
       
        /// <summary>
        /// Upload the ad hoc stops to sync people on the stops go to stops
        /// </summary>
        public static void UploadOffRouteScheduledStops()
        {
            // Uploads ad hoc stops not yet sent, and marks as transferred only those whose
            // calendar ids come back in the result list.
            using (MangoDatabase dataDatabase = new MangoDatabase(DataAccess.DataDatabaseFilePath, MangoDatabase.DatabaseType.Data))
            {
                // The Any check avoids creating the communication object and touching the route
                // settings when there is nothing to send.
                if (dataDatabase.Table<ScheduledStop>().Any(d => d.OffRouteScheduled && !d.Transfered))
                {
                    List<ScheduledStop> offRouteScheduledStops = dataDatabase.Table<ScheduledStop>().Where(d => d.OffRouteScheduled && !d.Transfered).ToList();

                    MobileAdvancedCommunications mac = new MobileAdvancedCommunications();
                    List<string> completedUploads = mac.UploadOffRouteScheduledStops(offRouteScheduledStops);
                    // Stops whose calendar id is missing from completedUploads keep Transfered
                    // false, so they are sent again on the next pass.
                    foreach (ScheduledStop item in offRouteScheduledStops)
                    {
                        if (completedUploads.Contains(item.CalendarId))
                        {
                            item.Transfered = true;
                            dataDatabase.Update(item);
                        }
                    }

                    //update the last upload time so signin work properly
                    DataAccess.TodaysRouteSettings.LastSequenceCheck = DateHelper.CurrentTime;
                    // LastSequenceCheck is stamped whenever an upload was attempted, even if no
                    // stop was confirmed.
                    DataAccess.Database.Update(DataAccess.TodaysRouteSettings);
                }
            }
        }
        
        #endregion Pubulic Methods

        #region Logging Methods

        /// <summary>
        /// Returns the text of RMLiveSync.sta, which LogLastCommunication writes in yyyy-MM-dd
        /// HH:mm:ss form. Returns "Not Synched" when the file is missing or cannot be read.
        /// </summary>
        internal static string GetLastSync()
        {
            string lastLogin = "Not Synched";
            try
            {
                if (File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RMLiveSync.sta")))
                {
                    lastLogin = File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RMLiveSync.sta"));
                }
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(LoggingType.Data, "Error reading last RMLive sync", ex);
            }
            return lastLogin;
        }

        /// <summary>
        /// Get the time of the last RMLive sync to the desk top
        /// </summary>
        /// <returns></returns>
        internal static List<KeyValuePair<string,string>> GetRMLiveStatuses()
        {
            // Builds up to five label/value pairs from the .sta stamp files, using "None" for each
            // file that does not exist. A single try covers all five reads, so a read error keeps
            // the entries added before it and drops the rest.
            List<KeyValuePair<string, string>> statusList = new List<KeyValuePair<string, string>>();
            
            try
            {
                statusList.Add(new KeyValuePair<string, string>("Last RMLive Communication", File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RMLiveSync.sta")) ? File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RMLiveSync.sta")) : "None"));
                statusList.Add(new KeyValuePair<string, string>("Last RMLive Upload", File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RMLiveUpload.sta")) ? File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RMLiveUpload.sta")) : "None"));
                statusList.Add(new KeyValuePair<string, string>("Last RMLive Order", File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RMLiveOrder.sta")) ? File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RMLiveOrder.sta")) : "None"));
                statusList.Add(new KeyValuePair<string, string>("Last RMLive Message", File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RMLiveMessage.sta")) ? File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RMLiveMessage.sta")) : "None"));
                statusList.Add(new KeyValuePair<string, string>("Last RMLive Load Order", File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RMLiveLO.sta")) ? File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RMLiveLO.sta")) : "None"));
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(LoggingType.Data, "Error reading last RMLive sync", ex);
            }
            
            return statusList;
        }

        /// <summary>
        /// Last RMLive message
        /// </summary>
        private static void LogLastMessage()
        {
            // Each Log* method overwrites one stamp file in the MyDocuments folder with the
            // current time. Write errors are logged and ignored, so a failed stamp never stops a
            // sync step. This one is called by Process when a message download reports new
            // messages.
            try
            {
                File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RMLiveMessage.sta"), DateHelper.CurrentTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(LoggingType.Data, "Error logging last RMLive messages", ex);
            }
        }

        /// <summary>
        /// Last RMLive load order
        /// </summary>
        private static void LogLastLoadOrder()
        {
            // Writes RMLiveLO.sta, which GetRMLiveStatuses shows as the last load order time.
            try
            {
                File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RMLiveLO.sta"), DateHelper.CurrentTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(LoggingType.Data, "Error logging last RMLive load order", ex);
            }
        }

        /// <summary>
        /// Last RMLive order
        /// </summary>
        private static void LogLastOrder()
        {
            // Writes RMLiveOrder.sta. Process calls this when CheckOrders reports downloaded
            // orders.
            try
            {
                File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RMLiveOrder.sta"), DateHelper.CurrentTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(LoggingType.Data, "Error logging last RMLive order", ex);
            }
        }

        /// <summary>
        /// Last RMLive Upload
        /// </summary>
        private static void LogLastUpload()
        {
            // Writes RMLiveUpload.sta. UploadRMLiveTransactions calls this only after the upload
            // reports a positive count.
            try
            {
                File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RMLiveUpload.sta"), DateHelper.CurrentTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(LoggingType.Data, "Error logging last RMLive upload", ex);
            }
        }

        /// <summary>
        /// Last RMLive communication
        /// </summary>
        internal static void LogLastCommunication()
        {
            // Writes RMLiveSync.sta, the file read by both GetLastSync and GetRMLiveStatuses.
            try
            {
                File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RMLiveSync.sta"), DateHelper.CurrentTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(LoggingType.Data, "Error logging last RMLive communication", ex);
            }
        }

        #endregion Logging Methods
        
        /// <summary>
        /// Opens the RMLive database of the given type, disposes the connection straight away and
        /// returns only the SQLite file path it reported.
        /// </summary>
        internal static string CreateDatabase(RMLiveDatabaseType type)
        {
            string databasePath = "";
            using (MangoDatabase rmLiveDatabase = MangoDatabase.GetRMLiveDatabase(type))
            {
                databasePath = rmLiveDatabase.SQliteDatabasePath;
            }

            return databasePath;
        }

        #region Local Helper Methods– Process Downlaod


        /// <summary>
        /// Get order response from driver and process the response
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static bool GetOrderResponse(string fileName, string deliveryOrderNumber)
        {
            // Blocks the worker until the driver accepts or rejects the order named by fileName,
            // and returns true for accept. A rejection queues a Reject response with the reason
            // code. An acceptance with ETA input enabled waits again and queues an ETA response.
            // The Accept response itself is queued later by ProcessOrders, once the import has
            // committed.
            Debugging("RMLive", "GetOrderResponse");

            using (MangoDatabase dataDatabase = new MangoDatabase(DataAccess.DataDatabaseFilePath, MangoDatabase.DatabaseType.Data))
            {
                using (MangoDatabase transactionDatabase = new MangoDatabase(DataAccess.TransactionDatabaseFilePath, MangoDatabase.DatabaseType.Transaction))
                {
                    //now wait for user to choose
                    orderAccepted = false;
                    // The previous decision is cleared first, so a release that comes without a
                    // new decision reads as a rejection with an empty reason code.
                    orderRejectReasonCode = "";

                    waitToContinue = true;
                    int x = 0;
                    // OrderReceived is given the file name without its extension. The static order
                    // objects are already filled at this point.
                    MangoServices.Current.RMLiveService.OrderReceived(Path.GetFileNameWithoutExtension(fileName));
                    while (waitToContinue)
                    {   // Give user up to 5 minutes to respond.
                        // x counts 100 ms sleeps, so 3000 ticks give 300 seconds. The exception
                        // leaves both connections through their using blocks and propagates
                        // through the import methods, which lets ProcessOrder keep the file for a
                        // later pass.
                        if (x >= 3000)
                        {
                            throw new TimeoutException();
                        }

                        Thread.Sleep(100);
                        x++;
                    }

                    if (orderAccepted == false)
                    {
                        TransactionRMLiveResponse response = new TransactionRMLiveResponse();
                        response.Attempts = 0;
                        response.Data = orderRejectReasonCode;
                        response.Date = DateHelper.CurrentTime;
                        response.FileName = fileName;
                        response.RMLiveResponse = RMLiveResponse.Reject;
                        response.DeliveryOrderNumber = deliveryOrderNumber;

                        transactionDatabase.Insert(response);
                    }
                    else if (DataAccess.HandheldClassSettings.ETAInput != ETAInputType.None)
                    {
                        // The ETA prompt reuses the same flag. RMLiveOrderETA stores the text and
                        // clears the flag, and this loop polls every 100 ms until that happens.
                        waitToContinue = true;
                        MangoServices.Current.RMLiveService.InputETA();

                        while (waitToContinue)
                        {
                            Thread.Sleep(100);
                        }

                        TransactionRMLiveResponse response = new TransactionRMLiveResponse();
                        response.Attempts = 0;
                        response.Data = orderETA;
                        response.Date = DateHelper.CurrentTime;
                        response.FileName = fileName;
                        response.RMLiveResponse = RMLiveResponse.ETA;
                        response.DeliveryOrderNumber = deliveryOrderNumber;

                        transactionDatabase.Insert(response);

                        // Cleared after the insert so the next order does not pick up this ETA.
                        orderETA = "";
                    }
                }
            }

            Debugging("RMLive", "GetOrderResponse - " + (orderAccepted ? " ACCEPTED" : "DECLINED"));
            return orderAccepted;
        }

        /// <summary>
        /// Process an order file and its customer file, then delete both files
        /// </summary>
        /// <param name="orderFile"></param>
        /// <param name="orderNumber"></param>
        /// <returns></returns>
        private static bool ProcessOrder(string orderFile, ref string orderNumber)
        {
            // Imports one order file with the importer that matches today's route format, then
            // deletes the order file and its customer file. Returns true only when the import
            // committed.
            Debugging("RMLive", "ProcessOrder");
            bool imported = false;

            // The customer file shares the order file's directory and name with a .cst extension;
            // for example, 0042.ord pairs with 0042.cst.
            string customerFile = Path.Combine(Path.GetDirectoryName(orderFile), Path.GetFileNameWithoutExtension(orderFile) + ".cst");

            using (MangoDatabase dataDatabase = new MangoDatabase(DataAccess.DataDatabaseFilePath, MangoDatabase.DatabaseType.Data))
            {
                try
                {
                    // IsMango routes read the JSON layout handled by ProcessOrderMango. Other
                    // routes read the serialized RMA stop handled by ProcessOrderRMA. Both fill
                    // orderNumber through an out parameter, so it is reset to empty before parsing
                    // starts.
                    if (DataAccess.TodaysRouteSettings.IsMango)
                    {
                        imported = ProcessOrderMango(dataDatabase, orderFile, out orderNumber);
                    }
                    else
                    {
                        imported = ProcessOrderRMA(dataDatabase, orderFile, out orderNumber);
                    }
                }
                catch (TimeoutException)
                {
                    // On a driver timeout the method returns before the deletes. Both files stay
                    // in the order folder, and ProcessOrders picks them up again on the next pass.
                    // Other errors are logged and fall through to the deletes.
                    Log.Error(ex: null, message: "Order Resonse Timeout!");
                    return false;
                }
                catch (Exception ex)
                {
                    Log.Error(ex: ex, message: "Error in ProcessOrder!");
                }
            }

            // After any attempt other than a timeout, both files are deleted whether or not the
            // import succeeded, so a file that fails to parse is not retried.
            if (File.Exists(orderFile))
            {
                try
                {
                    File.Delete(orderFile);
                }
                catch (Exception ex)
                {
                    Log.Error(ex: ex, message: "Error deleting order file [" + orderFile + "].");
                }
            }

            if (File.Exists(customerFile))
            {
                try
                {
                    File.Delete(customerFile);
                }
                catch (Exception ex)
                {
                    Log.Error(ex: ex, message: "Error deleting customerFile file [" + customerFile + "].");
                }
            }

            return imported;
        }

        /// <summary>
        /// Imports one JSON order file into the data database. It parses the order and finds or
        /// builds the customer and stop. It then either replaces an order already on the route
        /// (AsModified) or asks the driver and adds a new order and stop. Returns true only when a
        /// transaction commits. A TimeoutException from the driver wait is rethrown; other errors
        /// are logged and give false.
        /// </summary>
        private static bool ProcessOrderMango(MangoDatabase dataDatabase, string orderFile, out string orderNumber)
        {
            bool imported = false;

            orderNumber = "";
            string customerFile = Path.Combine(Path.GetDirectoryName(orderFile), Path.GetFileNameWithoutExtension(orderFile) + ".cst");
            string orderJson = File.ReadAllText(orderFile);

            try
            {
                JObject o = JObject.Parse(orderJson);

                if (o != null)
                {
                    // The static order objects are replaced before any field is read, so values
                    // from a previous file are not carried over. Customer and stop start as null
                    // so the lookups below decide them.
                    scheduledStop = new ScheduledStop();
                    deliveryOrder = new DeliveryOrder();
                    customerStop = null;
                    customer = null;
                    DeliveryOrderDetails = new List<DeliveryOrderDetail>();
                    DeliverOrderEquipmentList = new System.Collections.Generic.List<DeliveryOrderEquipment>();

                    //ID's
                    long customerID = (long)o["CustomerID"];
                    // The long and bool casts on JToken throw when a field is missing, which the
                    // outer catch logs as a parse error. String casts give null for missing
                    // fields.
                    string accountNumber = (string)o["AccountNumber"];
                    long routeId = (long)o["RouteID"];
                    string customerName = (string)o["CustomerName"];
                    string address1 = (string)o["CustomerAddress1"];
                    string address2 = (string)o["CustomerAddress2"];
                    string cityStateZip = (string)o["CustomerCityStateZIP"];
                    string purchaseOrderNumber = (string)o["PurchaseOrder"];
                    string deliveryOrderNumber = (string)o["DeliveryOrderNumber"];
                    // overridePO is true whenever the order carries a non-blank delivery order
                    // number.
                    bool overridePO = !string.IsNullOrWhiteSpace(deliveryOrderNumber);//hide po number on handheld
                    string sequence = (string)o["OrderSequence"];
                    string dynamicHeaderCode = (string)o["DynamicHeaderCode"];
                    string calendarId = (string)o["CalendarID"];
                    bool highPriorityOverride = (bool)o["HighPriorityOverride"];
                    string message = (string)o["Message"];

                    bool asModified = false;
                    string drivermessage = "";

                    // DriverMessage is read only for modified orders. It is passed to
                    // MessageReceived after the update commits.
                    if ((o["AsModified"] != null) && ((bool)o["AsModified"]))
                    {
                        asModified = true;
                        drivermessage = o["DriverMessage"].ToString();
                    }

                    orderNumber = deliveryOrderNumber;
                    isForcedStop = false;

                    // The sequence "...." marks a forced stop. Its sequence is taken from a
                    // neighbour named in the purchase order field as "before|after" calendar ids.
                    // With a before id whose stop is 0041 the new stop gets 0042. With only an
                    // after id whose stop is 0007 it gets 0006. If no named stop is found it stays
                    // 0000.
                    if (sequence == "....")
                    {
                        isForcedStop = true;
                        sequence = "0000";

                        if (purchaseOrderNumber.Contains("|"))
                        {
                            string[] forcedStopCalendarIds = purchaseOrderNumber.Split('|');
                            string forcedStopBeforeCalendarId = forcedStopCalendarIds[0].Trim();
                            string forcedStopAfterCalendarId = forcedStopCalendarIds[1].Trim();

                            if (!string.IsNullOrEmpty(forcedStopBeforeCalendarId) || !string.IsNullOrEmpty(forcedStopAfterCalendarId))
                            {
                                if (!string.IsNullOrEmpty(forcedStopBeforeCalendarId))
                                {
                                    ScheduledStop existingStopOtherStop = dataDatabase.Find<ScheduledStop>(find => find.CalendarId == forcedStopBeforeCalendarId);
                                    if (existingStopOtherStop != null)
                                    {
                                        // Convert.ToInt32 needs a numeric sequence. PadLeft keeps
                                        // four digits so that string comparisons of sequences
                                        // still order correctly; for example, 9 plus 1 becomes
                                        // "0010", not "10".
                                        sequence = (Convert.ToInt32(existingStopOtherStop.SequenceNumber) + 1).ToString().PadLeft(4, '0');
                                    }
                                }
                                else
                                {
                                    ScheduledStop existingStopOtherStop = dataDatabase.Find<ScheduledStop>(find => find.CalendarId == forcedStopAfterCalendarId);
                                    if (existingStopOtherStop != null)
                                    {
                                        sequence = (Convert.ToInt32(existingStopOtherStop.SequenceNumber) - 1).ToString().PadLeft(4, '0');
                                    }
                                }
                            }
                        }
                        //THIS IS FOLDED INTO THE ORDER REASONS
                        purchaseOrderNumber = "";
                        // For forced stops the message field carries a number. When it parses, for
                        // example " 12345 ", it becomes the stop's invoice number. The purchase
                        // order and the message are both cleared whether or not the field held a
                        // pipe.
                        long invoiceNumber = 0;
                        if (long.TryParse(message.Trim(), out invoiceNumber))
                        {
                            scheduledStop.InvoiceNumber = invoiceNumber;
                        }

                        message = "";
                    }

                    //Parse Equipment objects
                    if (o["Equipment"].Count() > 0)
                    {
                        // Each entry must match an existing equipment serial number and a service
                        // or fault code. Entries that fail either lookup are logged and left out;
                        // they do not fail the order.
                        foreach (JObject equipmentObject in o["Equipment"])
                        {
                            //ID's
                            string serialNumber = (string)equipmentObject["SerialNumber"];
                            int transactionType = (int)equipmentObject["TransactionType"];
                            string serviceFault = (string)equipmentObject["EquipmentFaultCode"];

                            //Double check the equimpent serial number is a valid one
                            Equipment equipment = dataDatabase.Find<Equipment>(find => find.SerialNumber.Equals(serialNumber));
                            if (equipment != null)
                            {
                                bool addEquipment = true;
                                DeliveryOrderEquipment deliveryEquipment = new DeliveryOrderEquipment();
                                deliveryEquipment.EquipmentID = equipment.ID;
                                deliveryEquipment.DeliveryOrderID = 0;
                                // The int from the file is cast straight to EquipmentOrderType,
                                // and that type decides which code table is searched below.
                                deliveryEquipment.Type = (EquipmentOrderType)transactionType;

                                //Associate delivery to a fault ID or a service ID depending on transaction type 
                                if (deliveryEquipment.Type == EquipmentOrderType.Service)
                                {
                                    // Service entries look up the code in EquipmentService; every
                                    // other type looks it up in EquipmentFault.
                                    EquipmentService service = dataDatabase.Find<EquipmentService>(find => find.Code.Equals(serviceFault));
                                    if (service != null)
                                    {
                                        deliveryEquipment.EquipmentServiceID = service.ID;
                                    }
                                    else
                                    {
                                        addEquipment = false;
                                        Log.Error(ex: null, message: "Error trying to find EquipmentService [" + serviceFault + "]");
                                    }
                                }
                                else
                                {
                                    EquipmentFault fault = dataDatabase.Find<EquipmentFault>(find => find.Code.Equals(serviceFault));
                                    if (fault != null)
                                    {
                                        deliveryEquipment.EquipmentFaultID = fault.ID;
                                    }
                                    else
                                    {
                                        addEquipment = false;
                                        Log.Error(ex: null, message: "Error trying to find EquipmentFault [" + serviceFault + "]");
                                    }
                                }

                                if (addEquipment)
                                {
                                    DeliverOrderEquipmentList.Add(deliveryEquipment);
                                }

                            }
                            else
                            {
                                Log.Error(ex: null, message: "Error trying to find Equipment [" + serialNumber + "]");
                            }
                        }
                    }

                    // Name and address from the order take priority. The stop's values are used
                    // further down only when Name or Address1 is blank.
                    deliveryOrder.Name = customerName;
                    deliveryOrder.Address1 = address1;
                    deliveryOrder.Address2 = address2;
                    deliveryOrder.CityStateZIP = cityStateZip;


                    //Find correct customer stop, or create it
                    try
                    {
                        // Each lookup has its own try, so a failing stop lookup still lets the
                        // customer lookup run. Either failure leaves that value null.
                        customerStop = dataDatabase.Find<CustomerStop>(data => data.RouteId.Equals(routeId));
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex: ex, message: "Error trying to find CustomerStop [" + routeId + "]");
                    }

                    try
                    {
                        customer = dataDatabase.Find<Customer>(customerID);//Supposing that the customerid is same as that in the customer object
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex: ex, message: "Error trying to find Customer [" + accountNumber + "]");
                    }

                    // needToSave marks a customer and stop built from the .cst file, which must be
                    // inserted with their ids before the order. When no stop matches and there is
                    // no .cst file, customerStop stays null and the order is not imported.
                    var needToSave = false;
                    if (customerStop == null)
                    {
                        if (File.Exists(customerFile))
                        {
                            needToSave = true;

                            string customerJson = File.ReadAllText(customerFile);
                            JObject data = JObject.Parse(customerJson);

                            if (data != null)
                            {
                                // CustomerDeliveryLocationID becomes the new stop's ID.
                                // InsertWithId later keeps that value, so the order and scheduled
                                // stop link to it.
                                long customerStopID = (long)data["CustomerDeliveryLocationID"];
                                string accountNum = (string)data["AccountNumber"];
                                long route = (long)data["RouteID"];
                                string customerStopName = (string)data["StopName"];
                                string customerStopAddress = (string)data["StopAddress"];
                                string customerStopAddress2 = "";
                                string customerStopCity = (string)data["StopCity"];
                                string customerStopState = (string)data["StopState"];
                                string customerStopPostalCode = (string)data["StopPostalCode"];
                                bool customerStopSignatureRequired = (bool)data["SignatureRequired"];
                                // DeliveryNoteCopies counts as a copy requirement only when it
                                // equals exactly 1; 0 and 2 both give false.
                                bool customerStopCopyRequired = (int)data["DeliveryNoteCopies"] == 1;
                                bool customerStopPrintRemitStub = (bool)data["PrintRemittanceStub"];
                                string customerStopAdditionalAccount = (string)data["AdditionalAccount"];
                                string route2 = (string)data["RouteCode"];
                                bool customerSuppressBalanceOnHandheldDeliverNote = (bool)data["SuppressBalanceOnHandheldDeliveryNote"];

                                var allowQuantityDiscountPricing = false;
                                var priceLevel = 0;

                                bool customerStopUseAlternateInvoice = (bool)data["UseAlternateInvoiceLabel"];
                                string customerTypeCode = (string)data["CustomerSubSegmentCode"];
                                decimal customerBalance = (decimal)data["CustomerBalance"];
                                decimal creditLimit = (decimal)data["CreditLimit"];
                                string salesTaxCode = (string)data["SalesTaxAuthority"];
                                string creditClassCode = (string)data["CustomerCreditClassCode"];

                                // A customer already found by id is kept. One is created from the
                                // stop data only when the lookup gave null, and it uses the JSON
                                // CustomerID as its id.
                                if (customer == null)
                                {
                                    customer = new Customer();
                                    customer.ID = customerID;
                                    customer.AccountNumber = accountNum;
                                    customer.Address1 = customerStopAddress;
                                    customer.Address2 = customerStopAddress2;
                                    customer.Balance = customerBalance;
                                    customer.BalanceForward = customerBalance;
                                    customer.BalanceHigh = 0;
                                    customer.BillingCycle = "";
                                    customer.BranchId = DataAccess.BranchSettings.Code;
                                    customer.BusinessLicense = "";
                                    customer.City = customerStopCity;
                                    customer.ContactName = "";
                                    customer.ContactPhone = "";
                                    customer.CorporateBilled = false;
                                    // A credit class or customer type code with no matching row
                                    // leaves that id null; it does not fail the import.
                                    var creditClass = dataDatabase.Find<CreditClass>(data1 => data1.Code.Equals(creditClassCode));
                                    customer.CreditClassID = (creditClass != null) ? creditClass.ID : (long?)null;
                                    customer.CreditHoldReleaseDate = null;
                                    customer.CreditLimit = creditLimit;
                                    customer.CustomerTermsCode = "";
                                    var customerType = dataDatabase.Find<CustomerType>(data1 => data1.Code.Equals(customerTypeCode));
                                    customer.CustomerTypeID = (customerType != null) ? customerType.ID : (long?)null;
                                    customer.Deposit = 0;
                                    customer.EmailAddress = "";
                                    customer.FaxNumber = "";
                                    customer.HoldServiceOverride = false;
                                    customer.LastPaymentAmount = 0;
                                    customer.LastPaymentDate = null;
                                    customer.LastStatementDate = null;
                                    customer.LastTransactionDate = null;
                                    customer.LegalName = "";
                                    customer.MasterAccountNumber = "";
                                    customer.MasterAccountType = 0;
                                    customer.Name = customerStopName;
                                    customer.Note = "";
                                    customer.Phone = "";
                                    customer.PhoneExtension = "";
                                    customer.PromotionalPriceGroupCode = "";
                                    customer.PurchaseOrderAvailable = 0;
                                    customer.PurchaseOrderDate = null;
                                    customer.PurchaseOrderLimit = 0;
                                    customer.PurchaseOrderNumber = "";
                                    customer.RefundCustomer = false;
                                    customer.RentCalendar = 1;
                                    customer.ReturnedCheckAmount = 0;
                                    customer.ReturnedCheckDate = null;
                                    customer.ReturnedCheckNumber = "";
                                    customer.ReturnedCheckPaid = false;
                                    customer.SalesRepresentativeEmployeeID1 = null;
                                    customer.SalesRepresentativeEmployeeID2 = null;
                                    customer.SalesRepresentativeEmployeeID3 = null;
                                    customer.SocialSecurity = "";
                                    customer.StartDate = DateHelper.CurrentTime;
                                    customer.StartReason = "RMLive";
                                    customer.State = customerStopState;
                                    customer.StatementBilledEquipment = false;
                                    customer.StatementCode = "";
                                    customer.StatusCode = "";
                                    customer.UseCustomerPurchaseOrderNumber = false;
                                    customer.WorkPhone = "";
                                    customer.WorkPhoneExtension = "";
                                    customer.ZIP = customerStopPostalCode;
                                }

                                // The new stop gets the server's route id as its RouteId and links
                                // to the customer through the JSON CustomerID, not through the
                                // looked-up customer object.
                                customerStop = new CustomerStop();
                                customerStop.ID = customerStopID;
                                customerStop.RouteId = route.ToString();
                                customerStop.CustomerID = customerID;
                                customerStop.AdditionalAccountNumber = customerStopAdditionalAccount;
                                customerStop.Address1 = customerStopAddress;
                                customerStop.Address2 = customerStopAddress2;
                                customerStop.AlertMessage = "";
                                customerStop.City = customerStopCity;
                                customerStop.ContactName = "";
                                customerStop.ContactPhone = "";
                                customerStop.CyclenderExchangeConsignment = false;
                                customerStop.CyclinderExchange = false;
                                customerStop.DayLabel = "";
                                customerStop.DiscountPercentageOverride = 0;
                                customerStop.DriverDirections = "";
                                customerStop.DynamicHeaderCode = dynamicHeaderCode;
                                customerStop.EmailAddress = "";
                                customerStop.ForceQuantityOnHand = false;
                                customerStop.IgnoreDiscountPercentage = true;
                                customerStop.InvoiceCopies = customerStopCopyRequired ? 1 : 0; //this is for duplicate invoices as well, old one need for backwardlist compatabilty
                                customerStop.InvoiceMessage = "";
                                customerStop.KeyNumber = "";
                                customerStop.LastReading = 0;
                                customerStop.LastReadingDate = null;
                                customerStop.Latitude = "";
                                customerStop.Longitude = "";
                                customerStop.MapCode = "";
                                customerStop.MobilePhone = "";
                                customerStop.Name = customerStopName;
                                customerStop.NextDeliveryDate = null;
                                customerStop.OneTimeBeginDate = null;
                                customerStop.OneTimeEndDate = null;
                                customerStop.OneTimeMessage = "";
                                customerStop.OpenHours = "";
                                customerStop.PackagePlanID = null;
                                customerStop.PackagePlanLastBilledDate = null;
                                customerStop.Phone = "";
                                customerStop.PhoneExtension = "";
                                customerStop.PriceListID = null;
                                customerStop.PrintRemittanceStub = customerStopPrintRemitStub;
                                customerStop.PrintUnitReference = false;
                                customerStop.PromotionalPriceListID = null;
                                customerStop.PurchaseOrderAvailable1 = 0;
                                customerStop.PurchaseOrderAvailable2 = 0;
                                customerStop.PurchaseOrderAvailable3 = 0;
                                customerStop.PurchaseOrderExpiration1 = null;
                                customerStop.PurchaseOrderExpiration2 = null;
                                customerStop.PurchaseOrderExpiration3 = null;
                                customerStop.PurchaseOrderLimit1 = 0;
                                customerStop.PurchaseOrderLimit2 = 0;
                                customerStop.PurchaseOrderLimit3 = 0;
                                customerStop.PurchaseOrderNumber1 = "";
                                customerStop.PurchaseOrderNumber2 = "";
                                customerStop.PurchaseOrderNumber3 = "";
                                customerStop.PurchaseOrderProductClassID1 = null;
                                customerStop.PurchaseOrderProductClassID2 = null;
                                customerStop.PurchaseOrderProductClassID3 = null;
                                customerStop.RequirePurchaseOrder = false;

                                // An unmatched route code gives a null RouteMasterID, while an
                                // unmatched sales tax code gives 0.
                                var routeCodeMaster = dataDatabase.Find<RouteMaster>(data1 => data1.Code.Equals(route2));
                                customerStop.RouteMasterID = (routeCodeMaster != null) ? routeCodeMaster.ID : (long?)null;

                                var salesTaxObject = dataDatabase.Find<SalesTaxCode>(data1 => data1.Code.Equals(salesTaxCode));
                                customerStop.SalesTaxId = (salesTaxObject != null) ? salesTaxObject.ID : 0;
                                customerStop.SignatureRequired = customerStopSignatureRequired;
                                customerStop.SiteInstructions = "";
                                customerStop.State = customerStopState;
                                customerStop.SuppressBalances = customerSuppressBalanceOnHandheldDeliverNote;
                                // Price and total suppression come from the handheld class
                                // settings, not from the customer file.
                                customerStop.SuppressPrices = DataAccess.HandheldClassSettings.HidePrices;
                                customerStop.SuppressTotals = DataAccess.HandheldClassSettings.SuppressTotals;
                                customerStop.UseAlternateInvoiceLabel = customerStopUseAlternateInvoice;
                                customerStop.UsePriceList = false;
                                customerStop.WorkPhone = "";
                                customerStop.WorkPhoneExtension = "";
                                customerStop.ZIP = customerStopPostalCode;
                            }
                        }
                    }
                    else
                    {
                        // With an existing stop, the customer is loaded by the stop's CustomerID,
                        // which replaces the result of the id lookup above.
                        customer = dataDatabase.Find<Customer>(customerStop.CustomerID);//Supposing that the customerid is same as that in the customer object
                    }

                    // Both objects are needed. Without them nothing is written, the method returns
                    // false, and ProcessOrder still deletes the file.
                    if (customer != null && customerStop != null)
                    {
                        if (string.IsNullOrWhiteSpace(deliveryOrder.Address1))
                        {
                            deliveryOrder.Address1 = customerStop.Address1;
                            deliveryOrder.Address2 = customerStop.Address2;
                            // The city line is built as "City, State  ZIP", with two spaces before
                            // the ZIP.
                            deliveryOrder.CityStateZIP = customerStop.City + ", " + customerStop.State + "  " + customerStop.ZIP;
                        }

                        deliveryOrder.Contact = "";
                        deliveryOrder.DeliveryMessage = message;

                        var dynamicHeader = dataDatabase.Find<DynamicHeader>(data => data.Code.Equals(dynamicHeaderCode));
                        deliveryOrder.DynamicHeaderID = (dynamicHeader != null) ? dynamicHeader.ID : (long?)null;//Scaffold, association depends on dynamic header code

                        deliveryOrder.InvoiceMessage = "";

                        if (string.IsNullOrWhiteSpace(deliveryOrder.Name))
                        {
                            deliveryOrder.Name = customerStop.Name;
                        }
                        deliveryOrder.Number = deliveryOrderNumber;
                        deliveryOrder.PhoneNumbers = "";

                        deliveryOrder.OverridePurchaseOrder = overridePO;
                        deliveryOrder.PurchaseOrderNumber = purchaseOrderNumber;
                        deliveryOrder.HighPriorityOverride = highPriorityOverride;

                        // Product codes with no match are kept with ProductID 0. Gratis codes with
                        // no match give a null GratisReasonID.
                        if (o["Products"].Count() > 0)
                        {
                            foreach (JObject product in o["Products"])
                            {
                                DeliveryOrderDetail detail = new DeliveryOrderDetail();
                                detail.DeliveryOrderID = 0;

                                string productCode = (string)product["Code"];
                                var productObject = dataDatabase.Find<Product>(d => d.Code.Equals(productCode));
                                detail.ProductID = (productObject != null) ? productObject.ID : 0;
                                string gratisReasonCode = (string)product["GratisReasonCode"];
                                var gratisReasonObject = dataDatabase.Find<GratisReason>(d => d.Code.Equals(gratisReasonCode));
                                detail.GratisReasonID = (gratisReasonObject != null) ? gratisReasonObject.ID : (long?)null;
                                detail.Price = (decimal)product["Price"]; 
                                detail.Quantity = (decimal)product["Quantity"];
                                
                                DeliveryOrderDetails.Add(detail);

                            }
                        }

                        scheduledStop.SequenceNumber = sequence;
                        scheduledStop.ForcedStop = isForcedStop;

                        // A modified order replaces the order with the same number already on the
                        // route and keeps that order's scheduled stop. The driver is not asked
                        // again. If that stop has been serviced, nothing is changed.
                        if (asModified)
                        {
                            // The old order is found by its number, and its scheduled stop by the
                            // old order's id.
                            var order = dataDatabase.Find<DeliveryOrder>(d => d.Number == deliveryOrder.Number);
                            var existingStop = dataDatabase.Find<ScheduledStop>(d => d.DeliveryOrderID == order.ID);

                            //update the order as the driver has seen it already
                            if (!existingStop.Serviced)
                            {
                                bool success = false;
                                // The delete, insert, repoint and detail replacement share one
                                // transaction, so any failure rolls back to the old order.
                                dataDatabase.BeginTransaction();

                                try
                                {
                                    dataDatabase.Delete(order);

                                    deliveryOrder.CustomerStopID = customerStop.ID;
                                    dataDatabase.Insert(deliveryOrder);

                                    // The stop is repointed to the new order, using the id that
                                    // Insert gave deliveryOrder.
                                    existingStop.DeliveryOrderID = deliveryOrder.ID;
                                    dataDatabase.Update(existingStop);

                                    // Old detail lines are found by the old order's id. Equipment
                                    // lines are not replaced on this path.
                                    List<DeliveryOrderDetail> detailsToRemove = dataDatabase.Table<DeliveryOrderDetail>().Where(d => d.DeliveryOrderID == order.ID).ToList();
                                    foreach (DeliveryOrderDetail item in detailsToRemove)
                                    {
                                        dataDatabase.Delete(item);
                                    }

                                    //now add to the delivery order 
                                    DeliveryOrderDetails.ForEach(data => data.DeliveryOrderID = deliveryOrder.ID);

                                    dataDatabase.InsertAll(DeliveryOrderDetails);

                                    success = true;
                                }
                                catch (Exception ex)
                                {
                                    Log.Error(ex: ex, message: "Error updating order on route! [" + deliveryOrderNumber + "]");
                                }

                                if (success)
                                {
                                    Log.Debug(message: "***UPDATED*** ORD");
                                    dataDatabase.Commit();
                                    imported = true;
                                    MangoServices.Current.RMLiveService.MessageReceived(drivermessage);
                                }
                                else
                                {
                                    Log.Debug(message: "***ROLLED BACK*** ORD");
                                    dataDatabase.Rollback();
                                }
                            }
                            //else - no longer have customers at this stop - just move on
                        }
                        else
                        {
                            // New orders wait for the driver. On a rejection nothing is written
                            // and the method returns false, so ProcessOrders does not queue an
                            // Accept for this file.
                            bool successfullyRecieved = GetOrderResponse(orderFile, deliveryOrderNumber);

                            if (successfullyRecieved)
                            {
                                bool success = false;

                                try
                                {
                                    dataDatabase.BeginTransaction();

                                    if (needToSave)
                                    {
                                        // InsertWithId keeps the ids taken from the files, so the
                                        // order and scheduled stop link to the server's customer
                                        // and stop ids.
                                        dataDatabase.InsertWithId(customer);//CanBeNull
                                        dataDatabase.InsertWithId(customerStop);//NotNull
                                    }

                                    if (customer.ID > 0 && customerStop.ID > 0)
                                    {
                                        deliveryOrder.CustomerStopID = customerStop.ID;
                                        dataDatabase.Insert(deliveryOrder);

                                        // Details and equipment are inserted only after the order
                                        // insert has produced an id for them to link to.
                                        if (deliveryOrder.ID > 0)
                                        {
                                            DeliveryOrderDetails.ForEach(data => data.DeliveryOrderID = deliveryOrder.ID);
                                            dataDatabase.InsertAll(DeliveryOrderDetails);

                                            DeliverOrderEquipmentList.ForEach(data => data.DeliveryOrderID = deliveryOrder.ID);
                                            dataDatabase.InsertAll(DeliverOrderEquipmentList);

                                            //determine sequence
                                            List<ScheduledStop> scheduledStopsToSort;
                                            if (DataAccess.TodaysRouteSettings.IsMango)
                                            {
                                                // Rows with the same calendar id and the Special
                                                // type are left out of the list. The table wipe
                                                // below then removes any earlier copy of this
                                                // order's stop for good.
                                                scheduledStopsToSort = dataDatabase.Table<ScheduledStop>().Where(find => find.CalendarId != calendarId || find.CalendarType != CalendarType.Special).ToList();//Know what this is probably to ensure that the same order doesn't get added twice - now you need to be careful that VPI doesn't send dupolicate orders
                                            }
                                            else
                                            {
                                                scheduledStopsToSort = dataDatabase.Table<ScheduledStop>().Where(find => find.CalendarId != calendarId).ToList();//Know what this is probably to ensure that the same order doesn't get added twice
                                            }

                                            // The new stop is always a Special stop dated today,
                                            // and it records the order file name so that later
                                            // steps can refer to it.
                                            scheduledStop.CalendarId = calendarId;
                                            scheduledStop.CalendarType = CalendarType.Special;
                                            scheduledStop.DayLabel = "";
                                            scheduledStop.DeliveryOrderID = deliveryOrder.ID;
                                            scheduledStop.RouteId = customerStop.RouteId;
                                            scheduledStop.TicketNumber = deliveryOrderNumber;
                                            scheduledStop.CustomerStopID = customerStop.ID;
                                            scheduledStop.RMLiveFileName = Path.GetFileName(orderFile);
                                            scheduledStop.DeliveryDate = DateHelper.CurrentTime.Date;

                                            int newStopPosition = -1;
                                            bool addAfterOtherIndex = false;

                                            // Scans the stops in table order. newStopPosition
                                            // tracks the last stop with today's date, and the scan
                                            // stops at the first same-date stop whose sequence
                                            // sorts after the new one, or at the first
                                            // different-date stop after a match. Sequences compare
                                            // as strings. With 0010, 0020, 0030 and a new 0015,
                                            // the scan stops at index 1 and the stop is inserted
                                            // there.
                                            for (int i = 0; i < scheduledStopsToSort.Count && addAfterOtherIndex == false; i++)
                                            {
                                                if (scheduledStopsToSort[i].DeliveryDate.Equals(scheduledStop.DeliveryDate))
                                                {
                                                    newStopPosition = i;

                                                    //If the sequence is greater than this stop, then we need to add after this stop
                                                    if (scheduledStopsToSort[i].SequenceNumber.CompareTo(scheduledStop.SequenceNumber) > 0)
                                                    {
                                                        addAfterOtherIndex = true;
                                                    }
                                                }
                                                else if (newStopPosition >= 0)
                                                {
                                                    addAfterOtherIndex = true;
                                                }
                                            }

                                            // The stop is appended when no same-date stop was
                                            // found or when the match is the last element. With
                                            // 0010, 0020, 0030 and a new 0040, the position is 2
                                            // and 2+1 is not below 3, so it goes to the end.
                                            if (newStopPosition > -1 && newStopPosition + 1 < scheduledStopsToSort.Count)
                                            {
                                                scheduledStopsToSort.Insert(newStopPosition, scheduledStop);
                                            }
                                            else
                                            {
                                                scheduledStopsToSort.Add(scheduledStop);
                                            }


                                            //Wipe scheduled stop and replace with new sorted stops
                                            dataDatabase.DeleteAll<ScheduledStop>();
                                            // The table was just emptied, so re-inserting the list
                                            // makes row order follow it. Both calls run inside the
                                            // transaction, so a failure restores the previous
                                            // stops on rollback.
                                            dataDatabase.InsertAll(scheduledStopsToSort);

                                            success = true;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.Error(ex: ex, message: "Error adding order to route! [" + deliveryOrderNumber + "]");
                                }

                                if (success)
                                {
                                    Log.Debug(message: "Saved new ORD");
                                    dataDatabase.Commit();
                                    imported = true;
                                }
                                else
                                {
                                    Log.Debug(message: "***ROLLED BACK*** ORD");
                                    dataDatabase.Rollback();
                                }
                            }
                        }
                    }
                }
            }
            catch (TimeoutException)
            {
                // Rethrown so ProcessOrder can tell a driver timeout apart from a parse failure
                // and keep the file.
                throw;
            }
            catch (Exception ex)
            {
                Log.Error(ex: ex, message: "Error parsing order file:" + orderFile);
            }
            return imported;
        }



        /// <summary>
        /// Imports one RMA order file (a UTF-16 JSON MangoLiveStopRMA) plus an optional customer
        /// file. Compared with the Mango path, unknown product codes are skipped, new customers and
        /// stops get ids from the database, and an existing stop with the same calendar id is
        /// reused instead of adding one. Returns true when a write commits. A TimeoutException from
        /// the driver wait is not caught here.
        /// </summary>
        private static bool ProcessOrderRMA(MangoDatabase dataDatabase, string orderFile, out string orderNumber)
        {
            orderNumber = "";
            bool imported = false;

            string customerFile = Path.Combine(Path.GetDirectoryName(orderFile), Path.GetFileNameWithoutExtension(orderFile) + ".cst");

            string routeID = "";
            string purchaseOrderNumber = "";
            string deliveryOrderNumber = "";
            bool overridePO = false;
            int numberLines = 0;
            int count = 0;
            string sequence = "";
            long orderReasons = 0;
            string dynamicHeaderCode = "";
            string calendarId = "";
            bool highPriorityOverride = false;
            string message = "";
            string invoiceMessage = "";
            string orderSalesRep = "";
            List<DefaultProduct> defaultProductList = new List<DefaultProduct>();
            List<Equipment> equipmentList = new List<Equipment>();
            List<DefaultProductQuantityDiscount> defaultProductQuantityDiscountList = new List<DefaultProductQuantityDiscount>();
            customerDeposits = new List<CustomerDeposit>();
            string[] orders = new string[count];
            bool asModified = false;

            SelviZa.Data.Data.MangoLiveStopRMA liveStop = null;
            try
            {
                // Encoding.Unicode reads the file as UTF-16 little-endian. GuidConverter is
                // registered for the Guid values in the stop.
                string rmLiveJson = File.ReadAllText(orderFile, System.Text.Encoding.Unicode);
                liveStop = JsonConvert.DeserializeObject<SelviZa.Data.Data.MangoLiveStopRMA>(rmLiveJson, new JsonSerializerSettings() { Converters = { new GuidConverter() } });
            }
            catch (Exception ex)
            {
                Log.Error(ex: ex, message: "Error Deserializing Order Data");
            }

            // A file that fails to deserialize leaves liveStop null. The method then returns
            // false, and ProcessOrder still deletes the file.
            if (liveStop != null)
            {
                long productID;

                scheduledStop = new ScheduledStop();
                deliveryOrder = new DeliveryOrder();
                customerStop = null;
                customer = null;
                DeliveryOrderDetails = new List<DeliveryOrderDetail>();
                DeliverOrderEquipmentList = new List<DeliveryOrderEquipment>();

                routeID = liveStop.RouteId;
                purchaseOrderNumber = liveStop.PurchaseOrderNumber;
                deliveryOrderNumber = liveStop.DeliveryOrderNumber;
                overridePO = liveStop.OverridePO;
                sequence = liveStop.Sequence;
                orderReasons = liveStop.OrderReasons;
                // RMA stops carry no dynamic header code, so the header lookup further down
                // searches for an empty code.
                dynamicHeaderCode = "";
                calendarId = liveStop.CalendarId;
                highPriorityOverride = liveStop.HighPriority;
                message = liveStop.Message;
                invoiceMessage = liveStop.InvoiceMessage;
                orderSalesRep = liveStop.OrderSalesRep;
                asModified = liveStop.AsModified;

                orderNumber = deliveryOrderNumber;

                isForcedStop = false;

                // Same forced-stop rule as the Mango path, with two differences: the purchase
                // order is cleared only when it held a pipe, and the message is kept.
                if (sequence == "....")
                {
                    isForcedStop = true;
                    sequence = "0000";

                    if (purchaseOrderNumber.Contains("|"))
                    {
                        string[] forcedStopCalendarIds = purchaseOrderNumber.Split('|');
                        string forcedStopBeforeCalendarId = forcedStopCalendarIds[0].Trim();
                        string forcedStopAfterCalendarId = forcedStopCalendarIds[1].Trim();

                        if (!string.IsNullOrEmpty(forcedStopBeforeCalendarId) || !string.IsNullOrEmpty(forcedStopAfterCalendarId))
                        {
                            if (!string.IsNullOrEmpty(forcedStopBeforeCalendarId))
                            {
                                ScheduledStop existingStopOtherStop = dataDatabase.Find<ScheduledStop>(find => find.CalendarId == forcedStopBeforeCalendarId);
                                if (existingStopOtherStop != null)
                                {
                                    sequence = (Convert.ToInt32(existingStopOtherStop.SequenceNumber) + 1).ToString().PadLeft(4, '0');
                                }
                            }
                            else
                            {
                                ScheduledStop existingStopOtherStop = dataDatabase.Find<ScheduledStop>(find => find.CalendarId == forcedStopAfterCalendarId);
                                if (existingStopOtherStop != null)
                                {
                                    sequence = (Convert.ToInt32(existingStopOtherStop.SequenceNumber) - 1).ToString().PadLeft(4, '0');
                                }
                            }
                        }
                        //THIS IS FOLDED INTO THE ORDER REASONS
                        purchaseOrderNumber = ""; 
                    }
                }

                long invoiceNumber = 0;

                // With UseDeliveryTicketNumberAsInvoiceNumber on, a numeric ticket such as
                // "500123" becomes invoice number 500123. Otherwise, or when the ticket is not
                // numeric, the invoice number from the file is used.
                if (DataAccess.BranchSettings.UseDeliveryTicketNumberAsInvoiceNumber && long.TryParse(deliveryOrderNumber, out invoiceNumber))
                {
                    scheduledStop.InvoiceNumber = invoiceNumber;
                }
                else
                {
                    scheduledStop.InvoiceNumber = liveStop.InvoiceNumber;
                }

                // Each code maps to the first product id found for it, so duplicate codes do not
                // make ToDictionary throw. The query reads DataAccess.Database, not the
                // dataDatabase connection passed in.
                Dictionary<string, long> products = DataAccess.Database.Table<SelviZa.Common.DataLayer.Data.Product>().ToList().GroupBy(d => d.Code).ToDictionary(d => d.Key, d => d.First().ID);//Avoid collection modification exception - enumerate once

                // Order lines whose product code is not on the handheld are dropped, unlike the
                // Mango path, which keeps them with id 0.
                foreach (SelviZa.Data.Data.MangoLiveProductRMA liveProduct in liveStop.Products)
                {
                    if (products.TryGetValue(liveProduct.ProductCode, out productID))
                    {
                        DeliveryOrderDetail detail = new DeliveryOrderDetail();

                        var gratisReason = dataDatabase.Find<GratisReason>(data => data.Code.Equals(liveProduct.GratisCode));

                        detail.DeliveryOrderID = 0;
                        detail.GratisReasonID = (gratisReason != null) ? gratisReason.ID : (long?)null;
                        detail.FixedPrice = liveProduct.FixedPrice;
                        detail.FillUp = liveProduct.FillUp;

                        detail.Price = liveProduct.Price;
                        detail.Quantity = liveProduct.Quantity;
                        detail.ProductID = productID;
                        detail.GUID = liveProduct.GUID;

                        DeliveryOrderDetails.Add(detail);
                    }
                }

                // No serial lookup happens here. The serial stays on the line and is turned into
                // an EquipmentID only when a new order is saved.
                foreach (SelviZa.Data.Data.MangoLiveEquipmentRMA liveEquipment in liveStop.Equipment)
                {
                    int transactionType = liveEquipment.TransactionType;
                    string serviceFault = liveEquipment.ServiceFault;
                    bool addEquipment = true;

                    DeliveryOrderEquipment deliveryEquipment = new DeliveryOrderEquipment();
                    deliveryEquipment.DeliveryOrderID = 0;
                    deliveryEquipment.Type = (EquipmentOrderType)transactionType;

                    //Associate delivery to a fault ID or a service ID depending on transaction type 
                    if (deliveryEquipment.Type == EquipmentOrderType.Service)
                    {
                        EquipmentService service = dataDatabase.Find<EquipmentService>(find => find.Code.Equals(serviceFault));
                        if (service != null)
                        {
                            deliveryEquipment.EquipmentServiceID = service.ID;
                        }
                        else
                        {
                            addEquipment = false;
                            Log.Error(ex: null, message: "Error trying to find EquipmentService [" + serviceFault + "]");
                        }
                    }
                    else
                    {
                        EquipmentFault fault = dataDatabase.Find<EquipmentFault>(find => find.Code.Equals(serviceFault));
                        if (fault != null)
                        {
                            deliveryEquipment.EquipmentFaultID = fault.ID;
                        }
                        else
                        {
                            // An unknown fault code drops the line, except for Install entries,
                            // which are kept without a fault id.
                            addEquipment = deliveryEquipment.Type == EquipmentOrderType.Install;
                            Log.Error(ex: null, message: "Error trying to find EquipmentFault [" + serviceFault + "]");
                        }
                    }


                    if (addEquipment)
                    {
                        // Blank type, style or product codes give null ids, and so do codes with
                        // no match.
                        deliveryEquipment.EquipmentTypeID = string.IsNullOrWhiteSpace(liveEquipment.EquipmentType) ? null : DataAccess.Database.Find<EquipmentType>(d => d.Code == liveEquipment.EquipmentType)?.ID;
                        deliveryEquipment.EquipmentStyleID = string.IsNullOrWhiteSpace(liveEquipment.EquipmentStyle) ? null : DataAccess.Database.Find<EquipmentStyle>(d => d.Code == liveEquipment.EquipmentStyle)?.ID;
                        deliveryEquipment.ProductID = products.TryGetValue(liveEquipment.ProductCode, out productID) ? productID : (long?)null;

                        deliveryEquipment.SerialNumber = liveEquipment.EquipmentSerialNumber;

                        deliveryEquipment.Location = liveEquipment.Location;
                        deliveryEquipment.PeriodCode = liveEquipment.PeriodCode;
                        deliveryEquipment.PeriodRate = liveEquipment.PeriodRate;
                        deliveryEquipment.Quantity = liveEquipment.Quantity;
                        deliveryEquipment.NewEquipment = liveEquipment.NewEquipment;


                        DeliverOrderEquipmentList.Add(deliveryEquipment);
                    }
                }


                // Contact, map and scheduling fields come straight from the order file. The stop's
                // address replaces the file's address later only when Address1 is blank.
                deliveryOrder.Name = liveStop.CustomerName;
                deliveryOrder.Address1 = liveStop.Address1;
                deliveryOrder.Address2 = liveStop.Address2;
                deliveryOrder.CityStateZIP = liveStop.CityStateZip;
                deliveryOrder.Latitude = liveStop.Latitude;
                deliveryOrder.Longitude = liveStop.Longitude;
                deliveryOrder.ScheduleType = liveStop.ScheduleType;
                deliveryOrder.PromiseTime = liveStop.PromiseDate;
                deliveryOrder.RequireSignature = liveStop.RequireSignature;
                deliveryOrder.RequirePhoto = liveStop.RequirePhoto;
                deliveryOrder.PhoneNumbers = liveStop.PhoneNumber;

                //Find correct customer stop, or create it
                try
                {
                    customerStop = dataDatabase.Find<CustomerStop>(data => data.RouteId.Equals(routeID));
                }
                catch (Exception ex)
                {
                    Log.Error(ex: ex, message: "Error trying to find CustomerStop [" + routeID + "]");
                }

                try
                {
                    // The account number is the first six characters of the route id; for example,
                    // route "123456A" gives "123456". The new customer built below uses the same
                    // rule.
                    string accountNumber = routeID.Substring(0, 6);
                    customer = dataDatabase.Find<Customer>(data => data.AccountNumber.Equals(accountNumber));
                }
                catch (Exception ex)
                {
                    Log.Error(ex: ex, message: "Error trying to find Customer [" + routeID.Substring(0, 6) + "]");
                }

                if (customerStop == null)
                {
                    if (File.Exists(customerFile))
                    {
                        SelviZa.Data.Data.MangoLiveCustomerRMA liveCustomer = null;
                        try
                        {
                            // The customer file is UTF-16 like the order file. If it fails to
                            // deserialize, the defaults below are kept and a stop is still built
                            // from them.
                            string rmLiveJson = File.ReadAllText(customerFile, System.Text.Encoding.Unicode);
                            liveCustomer = JsonConvert.DeserializeObject<SelviZa.Data.Data.MangoLiveCustomerRMA>(rmLiveJson);
                        }
                        catch (Exception ex)
                        {
                            Log.Error(ex: ex, message: "Error Deserializing Customer Data");
                        }

                        string route2 = "";
                        string customerStopName = "";
                        string customerStopAddress = "";
                        string customerStopAddress2 = "";
                        string customerStopCity = "";
                        string customerStopState = "";
                        string customerStopZip = "";
                        bool customerStopSignatureRequired = false;
                        int customerStopInvoiceCopies = 0;
                        bool customerStopPrintRemitStub = false;
                        string customerStopAdditionalAccount = "";
                        string route = "";
                        bool customerStopSuppressBalances = false;
                        var allowQuantityDiscountPricing = false;
                        bool customerStopUseAlternateInvoice = false;
                        var priceLevel = 0;
                        string customerTypeCode = "";
                        decimal customerBalance = 0;
                        decimal creditLimit = 0;
                        string salesTaxCode = "";
                        string creditClassCode = "";
                        string creditCardServiceFee = "";
                        int floor = 0;
                        string latitude = "";
                        string longitude = "";

                        var liveCustomerDefaultProducts = new List<SelviZa.Data.Data.MangoLiveDefaultProduct>();
                        var liveCustomerDepositCodes = new List<SelviZa.Data.Data.MangoLiveCustomerDepositCodeRMA>();
                        var liveCustomerEquipment = new List<SelviZa.Data.Data.MangoLiveCustomerEquipment>();

                        if (liveCustomer != null)
                        {
                            route2 = liveCustomer.RouteId;
                            customerStopName = liveCustomer.CustomerName;
                            customerStopAddress = liveCustomer.Address1;
                            customerStopAddress2 = liveCustomer.Address2;
                            customerStopCity = liveCustomer.City;
                            customerStopState = liveCustomer.State;
                            customerStopZip = liveCustomer.PostalCode;
                            customerStopSignatureRequired = liveCustomer.RequireSignature;
                            customerStopInvoiceCopies = liveCustomer.InvoiceCopies;
                            customerStopPrintRemitStub = liveCustomer.PrintRemittanceStub;
                            customerStopAdditionalAccount = liveCustomer.AdditionalAccountNumber;
                            route = liveCustomer.DeliveryRoute;
                            // BlockBalances in the handheld settings forces balances to be hidden,
                            // whatever the customer file says.
                            customerStopSuppressBalances = DataAccess.HandheldClassSettings.BlockBalances ? true : liveCustomer.SuppressBalances;
                            allowQuantityDiscountPricing = liveCustomer.AllowQuantityDiscountPricing;
                            customerStopUseAlternateInvoice = liveCustomer.UseAlternateInvoiceLabel;
                            priceLevel = liveCustomer.PriceLevel;
                            customerTypeCode = liveCustomer.CustomerType;
                            customerBalance = liveCustomer.AccountBalace;
                            creditLimit = liveCustomer.CreditLimit;
                            salesTaxCode = liveCustomer.SalesTaxId;
                            creditClassCode = liveCustomer.CreditClassId;
                            creditCardServiceFee = liveCustomer.CreditCardServiceFee;
                            floor = liveCustomer.Floor;
                            latitude = liveCustomer.Latitude;
                            longitude = liveCustomer.Longitude;
                            liveCustomerDepositCodes = liveCustomer.DepositCodes;
                            liveCustomerDefaultProducts = liveCustomer.DefaultProducts;
                            liveCustomerEquipment = liveCustomer.Equipment;
                        }

                        // The customer and stop built here keep ID 0. The save step checks for 0
                        // to decide that they still have to be inserted.
                        customerStop = new CustomerStop();

                        if (customer == null)
                        {
                            customer = new Customer();
                            customer.AccountNumber = routeID.Substring(0, 6);
                            customer.Address1 = customerStopAddress;
                            customer.Address2 = customerStopAddress2;
                            customer.Balance = customerBalance;
                            customer.BalanceForward = customerBalance;
                            customer.BalanceHigh = 0;
                            customer.BillingCycle = "";
                            customer.BranchId = DataAccess.BranchSettings.Code;
                            customer.BusinessLicense = "";
                            customer.City = customerStopCity;
                            customer.ContactName = "";
                            customer.ContactPhone = "";
                            customer.CorporateBilled = false;
                            var creditClass = dataDatabase.Find<CreditClass>(data => data.Code.Equals(creditClassCode));
                            customer.CreditClassID = (creditClass != null) ? creditClass.ID : (long?)null;
                            customer.CreditHoldReleaseDate = null;
                            customer.CreditLimit = creditLimit;
                            customer.CustomerTermsCode = "";
                            var customerType = dataDatabase.Find<CustomerType>(data => data.Code.Equals(customerTypeCode));
                            customer.CustomerTypeID = (customerType != null) ? customerType.ID : (long?)null;
                            customer.Deposit = 0;
                            customer.EmailAddress = "";
                            customer.FaxNumber = "";
                            customer.HoldServiceOverride = false;
                            customer.ID = 0;

                            customer.LastPaymentAmount = 0;
                            customer.LastPaymentDate = null;
                            customer.LastStatementDate = null;
                            customer.LastTransactionDate = null;
                            customer.LegalName = "";
                            customer.MasterAccountNumber = "";
                            customer.MasterAccountType = 0;
                            customer.Name = customerStopName;
                            customer.Note = "";
                            customer.Phone = "";
                            customer.PhoneExtension = "";
                            customer.PromotionalPriceGroupCode = "";
                            customer.PurchaseOrderAvailable = 0;
                            customer.PurchaseOrderDate = null;
                            customer.PurchaseOrderLimit = 0;
                            customer.PurchaseOrderNumber = "";
                            customer.RefundCustomer = false;
                            customer.RentCalendar = 1;
                            customer.ReturnedCheckAmount = 0;
                            customer.ReturnedCheckDate = null;
                            customer.ReturnedCheckNumber = "";
                            customer.ReturnedCheckPaid = false;
                            customer.SalesRepresentativeEmployeeID1 = null;
                            customer.SalesRepresentativeEmployeeID2 = null;
                            customer.SalesRepresentativeEmployeeID3 = null;
                            customer.SocialSecurity = "";
                            customer.StartDate = DateHelper.CurrentTime;
                            customer.StartReason = "RMLive";
                            customer.State = customerStopState;
                            customer.StatementBilledEquipment = false;
                            customer.StatementCode = "";
                            customer.StatusCode = "";
                            customer.UseCustomerPurchaseOrderNumber = false;
                            customer.WorkPhone = "";
                            customer.WorkPhoneExtension = "";
                            customer.ZIP = customerStopZip;
                            customer.CreditCardServiceFee = creditCardServiceFee;
                        }

                        customerStop.AdditionalAccountNumber = customerStopAdditionalAccount;
                        customerStop.Address1 = customerStopAddress;
                        customerStop.Address2 = customerStopAddress2;
                        customerStop.AlertMessage = "";
                        customerStop.City = customerStopCity;
                        customerStop.ContactName = "";
                        customerStop.ContactPhone = "";
                        customerStop.FaxNumber = "";
                        customerStop.CyclenderExchangeConsignment = false;
                        customerStop.CyclinderExchange = false;
                        customerStop.DayLabel = "";
                        customerStop.DiscountPercentageOverride = 0;
                        customerStop.DriverDirections = "";
                        customerStop.DynamicHeaderCode = dynamicHeaderCode;
                        customerStop.EmailAddress = "";
                        customerStop.ForceQuantityOnHand = false;
                        customerStop.ID = 0;
                        customerStop.IgnoreDiscountPercentage = true;
                        customerStop.InvoiceCopies = customerStopInvoiceCopies; //this is for duplicate invoices as well, old one need for backwardlist compatabilty
                        customerStop.InvoiceMessage = "";
                        customerStop.KeyNumber = "";
                        customerStop.LastReading = 0;
                        customerStop.LastReadingDate = null;
                        customerStop.MapCode = "";
                        customerStop.MobilePhone = "";
                        customerStop.Name = customerStopName;
                        customerStop.NextDeliveryDate = null;
                        customerStop.OneTimeBeginDate = null;
                        customerStop.OneTimeEndDate = null;
                        customerStop.OneTimeMessage = "";
                        customerStop.OpenHours = "";
                        customerStop.PackagePlanID = null;
                        customerStop.PackagePlanLastBilledDate = null;
                        customerStop.Phone = "";
                        customerStop.PhoneExtension = "";
                        customerStop.PriceListID = null;
                        customerStop.PrintRemittanceStub = customerStopPrintRemitStub;
                        customerStop.PrintUnitReference = false;
                        customerStop.PromotionalPriceListID = null;
                        customerStop.PurchaseOrderAvailable1 = 0;
                        customerStop.PurchaseOrderAvailable2 = 0;
                        customerStop.PurchaseOrderAvailable3 = 0;
                        customerStop.PurchaseOrderExpiration1 = null;
                        customerStop.PurchaseOrderExpiration2 = null;
                        customerStop.PurchaseOrderExpiration3 = null;
                        customerStop.PurchaseOrderLimit1 = 0;
                        customerStop.PurchaseOrderLimit2 = 0;
                        customerStop.PurchaseOrderLimit3 = 0;
                        customerStop.PurchaseOrderNumber1 = "";
                        customerStop.PurchaseOrderNumber2 = "";
                        customerStop.PurchaseOrderNumber3 = "";
                        customerStop.PurchaseOrderProductClassID1 = null;
                        customerStop.PurchaseOrderProductClassID2 = null;
                        customerStop.PurchaseOrderProductClassID3 = null;
                        customerStop.RequirePurchaseOrder = false;
                        customerStop.RouteId = routeID;
                        var routeCodeMaster = dataDatabase.Find<RouteMaster>(data => data.Code.Equals(route));
                        customerStop.RouteMasterID = (routeCodeMaster != null) ? routeCodeMaster.ID : (long?)null;
                        var salesTaxObject = dataDatabase.Find<SalesTaxCode>(data => data.Code.Equals(salesTaxCode));
                        customerStop.SalesTaxId = (salesTaxObject != null) ? salesTaxObject.ID : 0;
                        customerStop.SignatureRequired = customerStopSignatureRequired;
                        customerStop.SiteInstructions = "";
                        customerStop.State = customerStopState;
                        customerStop.SuppressBalances = customerStopSuppressBalances;
                        customerStop.SuppressPrices = DataAccess.HandheldClassSettings.HidePrices;
                        customerStop.SuppressTotals = DataAccess.HandheldClassSettings.SuppressTotals;
                        customerStop.UseAlternateInvoiceLabel = customerStopUseAlternateInvoice;
                        customerStop.UsePriceList = false;
                        customerStop.WorkPhone = "";
                        customerStop.WorkPhoneExtension = "";
                        customerStop.ZIP = customerStopZip;
                        customerStop.Latitude = latitude;
                        customerStop.Longitude = longitude;
                        customerStop.Floor = floor;

                        // Default products are numbered 1, 2, 3 in file order, counting only those
                        // whose product code matched. The pre-increment gives the first one Order
                        // 1.
                        var defaultProductIndex = 0;
                        foreach (SelviZa.Data.Data.MangoLiveDefaultProduct dp in liveCustomerDefaultProducts)
                        {
                            if (products.TryGetValue(dp.ProductCode, out productID))
                            {
                                defaultProductList.Add(new DefaultProduct()
                                {
                                    ProductID = productID,
                                    Price = dp.Price,
                                    Quantity = dp.Quantity,
                                    QuantityPricing = dp.QuantityPricing,
                                    PrePayBalance = dp.PrePayBalance,
                                    RetainLevelPricing = dp.RetainLevelPricing,
                                    CostPlusAmount = dp.CostPlusAmount,
                                    CostPlusType = dp.CostPlusPercent ? CostPlusType.Percentage : CostPlusType.Amount,
                                    CostPlusPricing = dp.CostPlusPricing,
                                    FreeProductBalance = dp.FreeProductBalance,
                                    Order = ++defaultProductIndex
                                });

                                // Each quantity price tier becomes its own discount row for that
                                // product. The stop id is filled in when the new stop is inserted.
                                if (dp.QuantityPrice.Any())
                                {
                                    defaultProductQuantityDiscountList.AddRange(dp.QuantityPrice.Select(d => new DefaultProductQuantityDiscount()
                                    {
                                        ProductID = productID,
                                        Price = d.Price,
                                        QuantityTo = d.QuantityTo
                                    }));
                                }
                            }
                        }

                        // A deposit is kept only when both its deposit type code and its product
                        // code match local rows.
                        foreach (SelviZa.Data.Data.MangoLiveCustomerDepositCodeRMA deposit in liveCustomerDepositCodes)
                        {
                            var depositTypeID = DataAccess.Database.Find<DepositType>(d => d.Code == deposit.DepositCode)?.ID;
                            if (depositTypeID != null && products.TryGetValue(deposit.ProductCode, out productID))
                            {
                                customerDeposits.Add(new CustomerDeposit()
                                {
                                    DepositTypeID = depositTypeID.Value,
                                    ProductID = productID,
                                    Quantity = (decimal)deposit.Quantity
                                });
                            }
                        }

                        // Equipment from the customer file is built in memory. It is linked to the
                        // stop and saved only when a new stop is inserted in the save step.
                        foreach (SelviZa.Data.Data.MangoLiveCustomerEquipment customerEquipment in liveCustomerEquipment)
                        {
                            Equipment equipment = new Equipment();
                            equipment.SerialNumber = customerEquipment.SerialNumber;
                            equipment.SerialNumber2 = customerEquipment.SerialNumber2;
                            equipment.EquipmentLocationCode = customerEquipment.EquipmentLocationCode;
                            equipment.Location = customerEquipment.Location;
                            // Rent, full, empty, weight and cycle product codes that do not match
                            // a product give null ids.
                            equipment.RentProductID1 = products.TryGetValue(customerEquipment.RentProduct1, out productID) ? productID : (long?)null;
                            equipment.RentProductID2 = products.TryGetValue(customerEquipment.RentProduct2, out productID) ? productID : (long?)null;
                            equipment.RentProductID3 = products.TryGetValue(customerEquipment.RentProduct3, out productID) ? productID : (long?)null;
                            equipment.RentPeriodCode1 = customerEquipment.RentPeriodCode1;
                            equipment.RentPeriodCode2 = customerEquipment.RentPeriodCode2;
                            equipment.RentPeriodCode3 = customerEquipment.RentPeriodCode3;
                            equipment.RentRate1 = customerEquipment.RentRate1;
                            equipment.RentRate2 = customerEquipment.RentRate2;
                            equipment.RentRate3 = customerEquipment.RentRate3;
                            equipment.TankType = customerEquipment.TankType;
                            equipment.Status = customerEquipment.Status;

                            equipment.Owned = customerEquipment.Owned;
                            equipment.EquipmentTypeID = string.IsNullOrWhiteSpace(customerEquipment.EquipmentType) ? null : DataAccess.Database.Find<EquipmentType>(d => d.Code == customerEquipment.EquipmentType)?.ID;
                            equipment.EquipmentStyleID = string.IsNullOrWhiteSpace(customerEquipment.EquipmentStyle) ? null : DataAccess.Database.Find<EquipmentStyle>(d => d.Code == customerEquipment.EquipmentStyle)?.ID;
                            equipment.FullProductID = products.TryGetValue(customerEquipment.FullProduct, out productID) ? productID : (long?)null;
                            equipment.EmptyProductID = products.TryGetValue(customerEquipment.EmptyProduct, out productID) ? productID : (long?)null;
                            equipment.WeightProductID = products.TryGetValue(customerEquipment.WeightProduct, out productID) ? productID : (long?)null;
                            equipment.Capacity = customerEquipment.Capacity;
                            equipment.InstallDate = customerEquipment.InstallDate;
                            equipment.UninstallDate = customerEquipment.UninstallDate;
                            equipment.WarrantyDate = customerEquipment.WarrantyDate;
                            equipment.RentStartDate1 = customerEquipment.RentStartDate1;
                            equipment.RentStartDate2 = customerEquipment.RentStartDate2;
                            equipment.RentStartDate3 = customerEquipment.RentStartDate3;
                            equipment.RentLastDate1 = customerEquipment.RentLastDate1;
                            equipment.RentLastDate2 = customerEquipment.RentLastDate2;
                            equipment.RentLastDate3 = customerEquipment.RentLastDate3;
                            equipment.RentStopDate1 = customerEquipment.RentStopDate1;
                            equipment.RentStopDate2 = customerEquipment.RentStopDate2;
                            equipment.RentStopDate3 = customerEquipment.RentStopDate3;
                            equipment.RentPendingDate1 = customerEquipment.RentPendingDate1;
                            equipment.RentPendingDate2 = customerEquipment.RentPendingDate2;
                            equipment.RentPendingDate3 = customerEquipment.RentPendingDate3;
                            equipment.RentGroup1 = customerEquipment.RentGroup1;
                            equipment.RentGroup2 = customerEquipment.RentGroup2;
                            equipment.RentGroup3 = customerEquipment.RentGroup3;
                            equipment.Model = customerEquipment.Model;
                            equipment.LastChangeDate = customerEquipment.LastChangeDate;
                            equipment.BranchId = customerEquipment.BranchId;
                            equipment.FirstInstalledDate = customerEquipment.FirstInstalledDate;
                            equipment.StatusDate = customerEquipment.StatusDate;
                            equipment.ManufacturerID = string.IsNullOrWhiteSpace(customerEquipment.Manufacturer) ? null : DataAccess.Database.Find<Manufacturer>(d => d.Code == customerEquipment.Manufacturer)?.ID;
                            equipment.PurchasedDate = customerEquipment.PurchasedDate;
                            equipment.PurchasedCost = customerEquipment.PurchasedCost;
                            equipment.Finance = customerEquipment.Finance;
                            equipment.ActiveLease = customerEquipment.ActiveLease;
                            equipment.ManufacturedDate = customerEquipment.ManufacturedDate;
                            equipment.SoldPrice = customerEquipment.SoldPrice;
                            equipment.SoldDate = customerEquipment.SoldDate;
                            equipment.SoldAs = customerEquipment.SoldAs;
                            equipment.DepositAmount = customerEquipment.DepositAmount;
                            equipment.ContractId = string.IsNullOrWhiteSpace(customerEquipment.ContractId) ? null : DataAccess.Database.Find<CustomerContract>(d => d.ContractId == customerEquipment.ContractId)?.ID;
                            equipment.RentDay1 = customerEquipment.RentDay1;
                            equipment.RentDay2 = customerEquipment.RentDay2;
                            equipment.RentDay3 = customerEquipment.RentDay3;
                            equipment.RentYearlyRevenue1 = customerEquipment.RentYearlyRevenue1;
                            equipment.RentYearlyRevenue2 = customerEquipment.RentYearlyRevenue2;
                            equipment.RentYearlyRevenue3 = customerEquipment.RentYearlyRevenue3;
                            equipment.RentTotalRevenue1 = customerEquipment.RentTotalRevenue1;
                            equipment.RentTotalRevenue2 = customerEquipment.RentTotalRevenue2;
                            equipment.RentTotalRevenue3 = customerEquipment.RentTotalRevenue3;
                            equipment.BinLocation = customerEquipment.BinLocation;
                            equipment.AssetCode = customerEquipment.AssetCode;
                            equipment.CycleProductID = products.TryGetValue(customerEquipment.CycleProduct, out productID) ? productID : (long?)null;
                            equipment.LastCycleCount = customerEquipment.LastCycleCount;
                            equipment.CyclesLastReadDate = customerEquipment.CyclesLastReadDate;
                            equipment.CycleRollover = customerEquipment.CycleRollover;
                            equipment.FreeCycles = customerEquipment.FreeCycles;
                            equipment.CycleUseMultiplier = customerEquipment.CycleUseMultiplier;
                            equipment.CycleMultiplier = customerEquipment.CycleMultiplier;
                            // Meter and manifold links are resolved by serial number against
                            // equipment already stored on the handheld. Blank serials give null.
                            equipment.MeterID = string.IsNullOrWhiteSpace(customerEquipment.MeterSerialNumber) ? null : DataAccess.Database.Find<Equipment>(d => d.SerialNumber == customerEquipment.MeterSerialNumber)?.ID;
                            equipment.ManifoldTankID = string.IsNullOrWhiteSpace(customerEquipment.ManifoldSerialNumber) ? null : DataAccess.Database.Find<Equipment>(d => d.SerialNumber == customerEquipment.ManifoldSerialNumber)?.ID;
                            equipment.PercentFull = customerEquipment.PercentFull;
                            equipment.PercentFullRecordDate = customerEquipment.PercentFullRecordDate;
                            equipment.AlarmLow = customerEquipment.AlarmLow;
                            equipment.AlarmCritical = customerEquipment.AlarmCritical;

                            equipmentList.Add(equipment);
                        }
                    }
                }
                else
                {
                    // With an existing stop, the customer is loaded by the stop's CustomerID,
                    // which replaces the account-number lookup above.
                    customer = dataDatabase.Find<Customer>(customerStop.CustomerID);//Supposing that the customerid is same as that in the customer object
                }

                if (customer != null && customerStop != null)
                {
                    if (string.IsNullOrWhiteSpace(deliveryOrder.Address1))
                    {
                        deliveryOrder.Address1 = customerStop.Address1;
                        deliveryOrder.Address2 = customerStop.Address2;
                        deliveryOrder.CityStateZIP = customerStop.City + ", " + customerStop.State + "  " + customerStop.ZIP;
                    }

                    deliveryOrder.Contact = "";
                    deliveryOrder.DeliveryMessage = message;

                    var dynamicHeader = dataDatabase.Find<DynamicHeader>(data => data.Code.Equals(dynamicHeaderCode));
                    deliveryOrder.DynamicHeaderID = (dynamicHeader != null) ? dynamicHeader.ID : (long?)null;//Scaffold, association depends on dynamic header code

                    deliveryOrder.InvoiceMessage = invoiceMessage;

                    deliveryOrder.OrderSalesRep = orderSalesRep;

                    if (string.IsNullOrWhiteSpace(deliveryOrder.Name))
                    {
                        deliveryOrder.Name = customerStop.Name;
                    }

                    deliveryOrder.Number = deliveryOrderNumber;
                    deliveryOrder.SetDeliveryOrderReasons(orderReasons);

                    deliveryOrder.OverridePurchaseOrder = overridePO;
                    deliveryOrder.PurchaseOrderNumber = purchaseOrderNumber;
                    deliveryOrder.HighPriorityOverride = highPriorityOverride;

                    foreach (string orderLine in orders)
                    {
                        DeliveryOrderDetail detail = new DeliveryOrderDetail();
                        string productCode = orderLine.Substring(0, 5).Trim();

                        if (products.TryGetValue(productCode, out productID))
                        {
                            string gratisReasonCode = orderLine.Substring(31, 1).Trim();
                            bool fixedPrice = orderLine.Substring(32, 1) == "1";

                            var gratisReason = dataDatabase.Find<GratisReason>(data => data.Code.Equals(gratisReasonCode));
                            detail.DeliveryOrderID = 0;
                            detail.GratisReasonID = (gratisReason != null) ? gratisReason.ID : (long?)null;
                            detail.FixedPrice = fixedPrice;

                            try
                            {
                                detail.Price = Convert.ToDecimal(orderLine.Substring(18, 13));
                            }
                            catch
                            {
                                detail.Price = 0;
                            }

                            detail.ProductID = productID;

                            try
                            {
                                detail.Quantity = Convert.ToDecimal(orderLine.Substring(5, 13));
                            }
                            catch
                            {
                                detail.Quantity = 0;
                            }

                            DeliveryOrderDetails.Add(detail);
                        }
                    }

                    scheduledStop.SequenceNumber = sequence;
                    scheduledStop.ForcedStop = isForcedStop;

                    DeliveryOrder order = null;

                    // For modified orders the existing order is looked up by its number. If none
                    // is found, the file is handled like a new one and goes through the
                    // calendar-id check below.
                    if (asModified)
                    {
                        order = dataDatabase.Find<DeliveryOrder>(d => d.Number == deliveryOrder.Number);
                    }

                    if (order != null)
                    {
                        var existingStop = dataDatabase.Find<ScheduledStop>(d => d.DeliveryOrderID == order.ID);

                        //update the order as the driver has seen it already
                        if (!existingStop.Serviced)
                        {
                            bool success = false;
                            dataDatabase.BeginTransaction();

                            try
                            {
                                dataDatabase.Delete(order);

                                deliveryOrder.CustomerStopID = customerStop.ID;
                                dataDatabase.Insert(deliveryOrder);

                                // CurrentLevel from the file updates the stop only when the file
                                // provides a value.
                                if (liveStop.CurrentLevel.HasValue)
                                {
                                    customerStop.CurrentLevel = liveStop.CurrentLevel.Value;
                                    dataDatabase.Update(customerStop);
                                }

                                existingStop.DeliveryOrderID = deliveryOrder.ID;
                                // Clearing Deleted undoes an earlier soft delete by
                                // ProcessRemoveCustomer, so the updated order shows on the route
                                // again.
                                existingStop.Deleted = false;
                                dataDatabase.Update(existingStop);

                                List<DeliveryOrderDetail> detailsToRemove = dataDatabase.Table<DeliveryOrderDetail>().Where(d => d.DeliveryOrderID == order.ID).ToList();
                                foreach (DeliveryOrderDetail item in detailsToRemove)
                                {
                                    dataDatabase.Delete(item);
                                }

                                //now add to the delivery order 
                                DeliveryOrderDetails.ForEach(data => data.DeliveryOrderID = deliveryOrder.ID);

                                dataDatabase.InsertAll(DeliveryOrderDetails);

                                success = true;
                            }
                            catch (Exception ex)
                            {
                                Log.Error(ex: ex, message: "Error updating order on route! [" + deliveryOrderNumber + "]");
                            }

                            if (success)
                            {
                                Log.Debug(message: "***UPDATED*** ORD");
                                dataDatabase.Commit();
                                imported = true;

                                MangoServices.Current.RMLiveService.MessageReceived("Details changed on Order " + order.Number + " for Customer " + customer.Name);
                            }
                            else
                            {
                                Log.Debug(message: "***ROLLED BACK*** ORD");
                                dataDatabase.Rollback();
                            }
                        }
                        //else - no longer have customers at this stop - just move on
                    }
                    else
                    {
                        ScheduledStop existingStop = null;
                        if (liveStop != null)
                        {
                            // An unserviced stop with the same calendar id receives the new order
                            // without asking the driver. A serviced one is left untouched and
                            // nothing is imported.
                            existingStop = dataDatabase.Find<ScheduledStop>(d => d.CalendarId == liveStop.CalendarId);
                        }

                        if (existingStop != null)
                        {
                            if (!existingStop.Serviced)
                            {
                                bool success = false;
                                dataDatabase.BeginTransaction();

                                try
                                {
                                    if (liveStop.CurrentLevel.HasValue)
                                    {
                                        customerStop.CurrentLevel = liveStop.CurrentLevel.Value;
                                        dataDatabase.Update(customerStop);
                                    }

                                    deliveryOrder.CustomerStopID = customerStop.ID;
                                    dataDatabase.Insert(deliveryOrder);

                                    existingStop.Deleted = false;
                                    existingStop.DeliveryOrderID = deliveryOrder.ID;
                                    existingStop.TicketNumber = deliveryOrder.Number;
                                    // The reused stop becomes a Special stop pointing at the new
                                    // order and ticket number, and it is undeleted.
                                    existingStop.CalendarType = CalendarType.Special;
                                    dataDatabase.Update(existingStop);

                                    List<DeliveryOrderDetail> detailsToRemove = dataDatabase.Table<DeliveryOrderDetail>().Where(d => d.DeliveryOrderID == deliveryOrder.ID).ToList();
                                    foreach (DeliveryOrderDetail item in detailsToRemove)
                                    {
                                        dataDatabase.Delete(item);
                                    }

                                    //now add to the delivery order 
                                    DeliveryOrderDetails.ForEach(data => data.DeliveryOrderID = deliveryOrder.ID);

                                    dataDatabase.InsertAll(DeliveryOrderDetails);

                                    success = true;
                                }
                                catch (Exception ex)
                                {
                                    Log.Error(ex: ex, message: "Error updating order on route! [" + deliveryOrderNumber + "]");
                                }

                                if (success)
                                {
                                    Log.Debug(message: "***UPDATED*** ORD");
                                    dataDatabase.Commit();
                                    imported = true;

                                    MangoServices.Current.RMLiveService.MessageReceived("Details changed on Order " + deliveryOrder.Number + " for Customer " + customer.Name);
                                }
                                else
                                {
                                    Log.Debug(message: "***ROLLED BACK*** ORD");
                                    dataDatabase.Rollback();
                                }
                            }
                        }
                        else
                        {
                            // Only stops that are actually new go through the driver prompt. A
                            // TimeoutException from it is not caught in this method and reaches
                            // ProcessOrder.
                            bool successfullyRecieved = GetOrderResponse(orderFile, deliveryOrderNumber);

                            if (successfullyRecieved)
                            {
                                bool success = false;

                                try
                                {
                                    dataDatabase.BeginTransaction();

                                    // A customer built from the file has ID 0 and is inserted
                                    // here. A customer found by account number is reused as it is.
                                    if (customer.ID == 0)
                                    {
                                        dataDatabase.Insert(customer);
                                    }

                                    if (customer.ID > 0)
                                    {
                                        // A new stop, with its default products, discount tiers
                                        // and equipment, is committed on its own, and a fresh
                                        // transaction is opened. These rows therefore stay saved
                                        // even if the order insert below is rolled back.
                                        if (customerStop.ID == 0)
                                        {
                                            customerStop.CustomerID = customer.ID;
                                            dataDatabase.Insert(customerStop);

                                            // Default Products
                                            defaultProductList.ForEach(data => data.CustomerStopID = customerStop.ID);
                                            defaultProductQuantityDiscountList.ForEach(data => data.CustomerStopID = customerStop.ID);
                                            equipmentList.ForEach(d => d.CustomerStopID = customerStop.ID);


                                            dataDatabase.InsertAll(defaultProductList);
                                            dataDatabase.InsertAll(defaultProductQuantityDiscountList);
                                            dataDatabase.InsertAll(equipmentList);

                                            dataDatabase.Commit();

                                            dataDatabase.BeginTransaction();
                                        }

                                        if (customerStop.ID > 0)
                                        {
                                            if (liveStop.CurrentLevel.HasValue)
                                            {
                                                customerStop.CurrentLevel = liveStop.CurrentLevel.Value;
                                                dataDatabase.Update(customerStop);
                                            }

                                            deliveryOrder.CustomerStopID = customerStop.ID;
                                            dataDatabase.Insert(deliveryOrder);

                                            //Add customer deposits
                                            if (customerDeposits.Any())
                                            {
                                                customerDeposits.ForEach(d => d.CustomerStopID = customerStop.ID);
                                                dataDatabase.InsertAll(customerDeposits);
                                            }

                                            if (deliveryOrder.ID > 0)
                                            {
                                                DeliveryOrderDetails.ForEach(data => data.DeliveryOrderID = deliveryOrder.ID);
                                                dataDatabase.InsertAll(DeliveryOrderDetails);

                                                DeliverOrderEquipmentList.ForEach(data => data.DeliveryOrderID = deliveryOrder.ID);
                                                // Serials are resolved against DataAccess.Database.
                                                // Lines with a blank or unknown serial keep a null
                                                // EquipmentID.
                                                DeliverOrderEquipmentList.ForEach(data => data.EquipmentID = string.IsNullOrWhiteSpace(data.SerialNumber) ? null : DataAccess.Database.Find<Equipment>(d => d.SerialNumber == data.SerialNumber)?.ID);
                                                dataDatabase.InsertAll(DeliverOrderEquipmentList);

                                                // The new Special stop is dated today and inserted
                                                // as one row; the stop table is not rebuilt on this
                                                // path.
                                                scheduledStop.CalendarId = calendarId;
                                                scheduledStop.CalendarType = CalendarType.Special;
                                                scheduledStop.DayLabel = "";
                                                scheduledStop.DeliveryOrderID = deliveryOrder.ID;
                                                scheduledStop.RouteId = customerStop.RouteId;
                                                scheduledStop.TicketNumber = deliveryOrderNumber;
                                                scheduledStop.CustomerStopID = customerStop.ID;
                                                scheduledStop.RMLiveFileName = Path.GetFileName(orderFile);
                                                scheduledStop.DeliveryDate = DateHelper.CurrentTime.Date;

                                                dataDatabase.Insert(scheduledStop);

                                                success = true;
                                            }
                                        }
                                    }

                                }
                                catch (Exception ex)
                                {
                                    Log.Error(ex: ex, message: "Error adding order to route! [" + deliveryOrderNumber + "]");
                                }
                                finally
                                {
                                    // Deposits are cleared whether the save worked or not, so they
                                    // cannot be inserted again for a later order.
                                    customerDeposits = new List<CustomerDeposit>();
                                }

                                if (success)
                                {
                                    Log.Debug(message: "Saved new ORD");
                                    dataDatabase.Commit();
                                    imported = true;
                                }
                                else
                                {
                                    Log.Debug(message: "***ROLLED BACK*** ORD");
                                    dataDatabase.Rollback();
                                }
                            }
                        }
                    }
                }
            }

            return imported;
        }


        /// <summary>
        /// Imports every order file, then every load-order file, then every inventory file waiting
        /// in the order folder. Returns true when any of them was imported.
        /// </summary>
        private static bool ProcessOrders()
        {
            bool processed = false;
            Debugging("RMLive", "ProcessOrders");

            using (MangoDatabase dataDatabase = new MangoDatabase(DataAccess.DataDatabaseFilePath, MangoDatabase.DatabaseType.Data))
            {
                using (MangoDatabase transactionDatabase = new MangoDatabase(DataAccess.TransactionDatabaseFilePath, MangoDatabase.DatabaseType.Transaction))
                {
                    if (Directory.Exists(DataAccess.OrderPath))
                    {
                        // Lower- and upper-case extensions are searched separately. Where the file
                        // system ignores case, both searches can return the same file; the
                        // File.Exists checks below skip the second copy once the first pass has
                        // deleted it.
                        string[] ordFiles = Directory.GetFiles(DataAccess.OrderPath, "*.ord");
                        string[] OrdFiles = Directory.GetFiles(DataAccess.OrderPath, "*.ORD");
                        string[] lodFiles = Directory.GetFiles(DataAccess.OrderPath, "*.lod");
                        string[] LodFiles = Directory.GetFiles(DataAccess.OrderPath, "*.LOD");
                        string[] invFiles = Directory.GetFiles(DataAccess.OrderPath, "*.inv");
                        string[] InvFiles = Directory.GetFiles(DataAccess.OrderPath, "*.INV");

                        List<string> orderFiles = new List<string>();
                        List<string> loadOrderFiles = new List<string>();
                        List<string> inventoryFiles = new List<string>();

                        orderFiles.AddRange(ordFiles);
                        orderFiles.AddRange(OrdFiles);
                        loadOrderFiles.AddRange(lodFiles);
                        loadOrderFiles.AddRange(LodFiles);
                        inventoryFiles.AddRange(invFiles);
                        inventoryFiles.AddRange(InvFiles);
                        //Process order files
                        foreach (string orderFile in orderFiles)
                        {
                            if (File.Exists(orderFile))
                            {
                                string orderNumber = "";
                                // An Accept response is queued only for imported orders, with the
                                // full file path as FileName. Rejections and ETAs were already
                                // queued by GetOrderResponse during the import.
                                if (ProcessOrder(orderFile, ref orderNumber))
                                {
                                    TransactionRMLiveResponse response = new TransactionRMLiveResponse();
                                    response.Attempts = 0;
                                    response.Data = "";
                                    response.Date = DateHelper.CurrentTime;
                                    response.FileName = orderFile;
                                    response.RMLiveResponse = RMLiveResponse.Accept;
                                    response.DeliveryOrderNumber = orderNumber;
                                    transactionDatabase.Insert(response);
                                    processed = true;
                                }
                            }
                        }

                        //Process load order files
                        foreach (string loadOrderFile in loadOrderFiles)
                        {
                            if (File.Exists(loadOrderFile))
                            {
                                if (ProcessLoadOrder(loadOrderFile))
                                {
                                    processed = true;
                                }
                            }
                        }

                        //Process inventory files
                        //always use the product file first
                        inventoryFiles.Sort();
                        foreach (string inventoryFile in inventoryFiles)
                        {
                            if (File.Exists(inventoryFile))
                            {
                                if (ProcessInventory(inventoryFile))
                                {
                                    processed = true;
                                }
                            }
                        }



                    }
                }
            }

            return processed;
        }

        /// <summary>
        /// Load a load order
        /// </summary>
        /// <param name="loadOrderFile"></param>
        /// <returns></returns>
        internal static bool ProcessLoadOrder(string loadOrderFile)
        {
            // Imports one fixed-width UTF-16 load order file in a single transaction and deletes
            // the file afterwards, whatever the outcome. The first line of the file is the header
            // and each later line is a product.
            bool success = false;
            Debugging("RMLive", "ProcessLoadOrder");

            using (MangoDatabase dataDatabase = new MangoDatabase(DataAccess.DataDatabaseFilePath, MangoDatabase.DatabaseType.Data))
            {
                if (File.Exists(loadOrderFile))
                {
                    string[] loadOrderData = File.ReadAllLines(loadOrderFile, System.Text.Encoding.Unicode);

                    // A file with only a header, or an empty one, is not imported but is still
                    // deleted below.
                    if (loadOrderData.Count() > 1)
                    {
                        dataDatabase.BeginTransaction();
                        try
                        {
                            // Header layout: characters 0-9 are the order number, 10-13 the year,
                            // 14-15 the month, 16-17 the day and 18-27 the truck code.
                            string truckCode = loadOrderData[0].Substring(18, 10).Trim();
                            Truck truck = dataDatabase.Find<Truck>(find => find.Code == truckCode);
                            // An unknown truck, or an order number already loaded, leaves success
                            // false. The transaction is rolled back and the file is still deleted.
                            if (truck != null)
                            {
                                string orderNumber = loadOrderData[0].Substring(0, 10);
                                if (dataDatabase.Find<LoadOrder>(find => find.OrderNumber == orderNumber) == null)
                                {
                                    LoadOrder loadOrder = new LoadOrder();
                                    loadOrder.OrderNumber = orderNumber;
                                    loadOrder.Date = new DateTime(Convert.ToInt32(loadOrderData[0].Substring(10, 4)), Convert.ToInt32(loadOrderData[0].Substring(14, 2)), Convert.ToInt32(loadOrderData[0].Substring(16, 2)));
                                    loadOrder.TruckID = truck.ID;
                                    loadOrder.LoadReceived = LoadReceivedType.No;
                                    loadOrder.Route = DataAccess.TodaysRouteSettings.RouteCode;
                                    dataDatabase.Insert(loadOrder);

                                    bool loadOrderDetailImported = true;

                                    //import load order detail
                                    for (int i = 1; i < loadOrderData.Count(); i++)
                                    {
                                        // Detail layout: characters 0-4 are the product code and
                                        // 5-10 the quantity. Every line goes to bay 1 with nothing
                                        // received yet.
                                        string productCode = loadOrderData[i].Substring(0, 5).Trim();
                                        Product product = dataDatabase.Find<Product>(find => find.Code == productCode);
                                        if (product != null)
                                        {
                                            LoadOrderDetail loadOrderDetail = new LoadOrderDetail();
                                            loadOrderDetail.BayNumber = 1;
                                            loadOrderDetail.OrderNumber = loadOrder.OrderNumber;
                                            loadOrderDetail.ProductCode = productCode;
                                            loadOrderDetail.ProductID = product.ID;
                                            loadOrderDetail.Quantity = Convert.ToDecimal(loadOrderData[i].Substring(5, 6));
                                            loadOrderDetail.ReceivedQuantity = 0;
                                            dataDatabase.Insert(loadOrderDetail);
                                        }
                                        else
                                        {
                                            Log.Error(ex: null, message: "Error finding product for load order real time file: " + loadOrderFile + " on product" + productCode);
                                            // One unknown product stops the loop and rolls back
                                            // the whole load order, header included.
                                            loadOrderDetailImported = false;
                                            break;
                                        }
                                    }

                                    success = loadOrderDetailImported;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            success = false;
                            Log.Error(ex: ex, message: "Error importing load order real time file: " + loadOrderFile);
                        }

                        if (success)
                        {
                            dataDatabase.Commit();
                        }
                        else
                        {
                            dataDatabase.Rollback();
                        }
                    }

                    try
                    {
                        File.Delete(loadOrderFile);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex: ex, message: "Error deleting load order real time file: " + loadOrderFile);
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Load real time inventory file
        /// </summary>
        /// <param name="inventoryFile"></param>
        /// <returns></returns>
        private static bool ProcessInventory(string inventoryFile)
        {
            // Applies one inventory file and then deletes it. A file named PRODUCT.INV in any
            // letter case holds a UTF-16 JSON array of Code/Quantity objects that sets
            // Product.WarehouseQuantity. Any other file is fixed-width, one product and warehouse
            // per line, and inserts or updates WarehouseInventory rows in one transaction.
            bool success = false;
            Debugging("RMLive", "ProcessInventory");

            using (MangoDatabase dataDatabase = new MangoDatabase(DataAccess.DataDatabaseFilePath, MangoDatabase.DatabaseType.Data))
            {
                if (File.Exists(inventoryFile))
                {
                    if (Path.GetFileName(inventoryFile).ToUpper().Equals("PRODUCT.INV"))
                    {
                        try
                        {
                            string products = File.ReadAllText(inventoryFile, System.Text.Encoding.Unicode);
                            JArray p = JArray.Parse(products);

                            if (p != null)
                            {
                                if (p.Count > 0)
                                {
                                    // Products are updated one row at a time without a
                                    // transaction, so an error part-way keeps the updates already
                                    // made. Unknown codes and quantities that do not parse are
                                    // skipped.
                                    foreach (var item in p.Children())
                                    {
                                        JObject o = JObject.Parse(item.ToString());

                                        string productCode = o["Code"].ToString();
                                        string productQuantity = o["Quantity"].ToString();

                                        Product product = dataDatabase.Find<Product>(find => find.Code == productCode);
                                        if (product != null)
                                        {
                                            decimal quantity;
                                            if (decimal.TryParse(productQuantity, out quantity))
                                            {
                                                product.WarehouseQuantity = quantity;

                                                dataDatabase.Update(product);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            success = false;
                            Log.Error(ex: ex, message: "Error importing inventory real time file: " + inventoryFile);
                        }
                    }
                    else
                    {
                        string[] inventory = File.ReadAllLines(inventoryFile, System.Text.Encoding.Unicode);

                        if (inventory.Count() > 0)
                        {
                            dataDatabase.BeginTransaction();
                            try
                            {
                                bool successfulImport = true;
                                for (int i = 0; i < inventory.Count(); i++)
                                {
                                    // Line layout: characters 0-4 are the product code, 5-14 the
                                    // warehouse id and 15-24 the quantity. Both codes are
                                    // upper-cased before lookup.
                                    string productCode = inventory[i].Substring(0, 5).Trim().ToUpper();
                                    Product product = dataDatabase.Find<Product>(find => find.Code == productCode);

                                    string warehouseCode = inventory[i].Substring(5, 10).Trim().ToUpper();
                                    Warehouse warehouse = dataDatabase.Find<Warehouse>(find => find.WarehouseId == warehouseCode);

                                    if (product != null && warehouse != null)
                                    {
                                        WarehouseInventory warehouseInventory = dataDatabase.Find<WarehouseInventory>(find => find.ProductID == product.ID && find.WarehouseID == warehouse.ID);

                                        bool newInventory = warehouseInventory == null;
                                        if (newInventory)
                                        {
                                            warehouseInventory = new WarehouseInventory();
                                            warehouseInventory.ProductID = product.ID;
                                            warehouseInventory.WarehouseID = warehouse.ID;
                                        }

                                        // Convert.ToDecimal throws on a bad quantity, which rolls
                                        // back the whole file.
                                        warehouseInventory.Quantity = Convert.ToDecimal(inventory[i].Substring(15, 10));

                                        // New rows are inserted and existing rows are updated.
                                        if (newInventory)
                                        {
                                            dataDatabase.Insert(warehouseInventory);
                                        }
                                        else
                                        {
                                            dataDatabase.Update(warehouseInventory);
                                        }
                                    }
                                    else
                                    {
                                        // Lines with an unknown product or warehouse are logged
                                        // and skipped without failing the file.
                                        if (product == null)
                                        {
                                            Debugging("RMLive", "Missing product code " + productCode + " in: " + inventoryFile);
                                        }

                                        if (warehouse == null)
                                        {
                                            Debugging("RMLive", "Missing warehouse code " + warehouseCode + " in: " + inventoryFile);
                                        }
                                    }
                                }

                                success = successfulImport;
                            }
                            catch (Exception ex)
                            {
                                success = false;
                                Log.Error(ex: ex, message: "Error importing inventory real time file: " + inventoryFile);
                            }

                            if (success)
                            {
                                dataDatabase.Commit();
                            }
                            else
                            {
                                dataDatabase.Rollback();
                            }
                        }
                    }
                    try
                    {
                        File.Delete(inventoryFile);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex: ex, message: "Error deleting inventory real time file: " + inventoryFile);
                    }
                }
            }

            return success;

        }

        /// <summary>
        /// Remove a customer from route
        /// </summary>
        /// <param name="removeStopFile"></param>
        /// <returns></returns>
        private static bool ProcessRemoveCustomer(string removeStopFile)
        {
            // Soft-deletes the scheduled stop named in a remove-stop file, tells the driver, then
            // deletes every file in the order folder with the same name. Returns true only when a
            // stop was marked deleted and committed.
            bool success = false;
            Debugging("RMLive", "ProcessRemoveCustomer");

            using (MangoDatabase dataDatabase = new MangoDatabase(DataAccess.DataDatabaseFilePath, MangoDatabase.DatabaseType.Data))
            {
                if (File.Exists(removeStopFile))
                {
                    string calID = File.ReadAllText(removeStopFile, System.Text.Encoding.Unicode);

                    if (calID != null && calID.Length > 0)
                    {
                        dataDatabase.BeginTransaction();
                        try
                        {
                            ScheduledStop stop = null;
                            // On IsMango routes the file holds either JSON with CalendarID and
                            // CalendarType, or a plain delivery order number. Other routes hold a
                            // bare calendar id.
                            if (DataAccess.TodaysRouteSettings.IsMango)
                            {
                                JObject o;
                                try
                                {
                                    o = JObject.Parse(calID);
                                }
                                catch
                                {
                                    o = null;
                                }

                                if (o != null)
                                {
                                    string calendarId = (string)o["CalendarID"];
                                    string calendarType = (string)o["CalendarType"];

                                    // "-8" selects a Special stop. "-2" and any other value select
                                    // a Standard stop with that calendar id.
                                    switch (calendarType)
                                    {
                                        //Special
                                        case "-8":
                                            stop = dataDatabase.Find<ScheduledStop>(find => find.CalendarId == calendarId && find.CalendarType == CalendarType.Special);
                                            break;
                                        //Standard
                                        case "-2":
                                        default:
                                            stop = dataDatabase.Find<ScheduledStop>(find => find.CalendarId == calendarId && find.CalendarType == CalendarType.Standard);
                                            break;
                                    }
                                }
                                else
                                {
                                    // Text that is not JSON is treated as a delivery order number,
                                    // and the stop is found through that order's id.
                                    DeliveryOrder order = dataDatabase.Table<DeliveryOrder>().Where(d => d.Number == calID).FirstOrDefault();
                                    if (order != null)
                                    {
                                        stop = dataDatabase.Find<ScheduledStop>(find => find.DeliveryOrderID != null && find.DeliveryOrderID == order.ID);
                                    }
                                }
                            }
                            else
                            {
                                /*
                                  certain instances will block the deletion of the file, which means it will get called multiple times so we need to check the shceduledstop table for the delivery order id
                                  to get the message for the delivery order - to eliminate the duplication of the modal
                                  reached a point where if we don't find the stop, lets just delete the file
                                 */
                                stop = dataDatabase.Find<ScheduledStop>(find => find.CalendarId == calID);
                            }

                            if (stop != null)
                            {
                                var customerStopTemp = CustomerStop.Get(stop.CustomerStopID);
                                MangoServices.Current.RMLiveService.MessageBox("Delivery for " + customerStopTemp.AccountNumber + " - " + customerStopTemp.Name + " has been removed.");

                                // The stop is flagged instead of removed, so a later order for the
                                // same calendar id can reuse it by clearing Deleted.
                                stop.Deleted = true;

                                dataDatabase.Update(stop);
                                success = true;
                            }
                            else
                            {
                                Debugging("RMLive", "Can't find stop for " + calID + " in: " + removeStopFile);
                            }
                        }
                        catch (Exception ex)
                        {
                            success = false;
                            Log.Error(ex: ex, message: "Error importing remove stop file: " + removeStopFile);
                        }

                        if (success)
                        {
                            dataDatabase.Commit();
                        }
                        else
                        {
                            dataDatabase.Rollback();
                        }
                    }

                    try
                    {
                        // Deleting by name with any extension removes the remove-stop file
                        // together with any order or customer file of the same name; for example,
                        // name X removes X.rcs, X.ord and X.cst.
                        string[] files = Directory.GetFiles(DataAccess.OrderPath, Path.GetFileNameWithoutExtension(removeStopFile) + ".*");
                        foreach (string file in files)
                        {
                            File.Delete(file);//delete all rms files - all the associated one in the order folder having the same name - but different extensiones
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex: ex, message: "Error deleting remove stop file: " + removeStopFile);
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// None means there was nothing to upload. Process shows a notification only for Success
        /// and Failed.
        /// </summary>
        private enum UploadStatus { None, Success, Failed };

        /// <summary>
        /// Uploads pending RMLive files in one call and reports None, Success or Failed for Process
        /// to announce.
        /// </summary>
        private static UploadStatus UploadRMLiveTransactions()
        {
            UploadStatus vpiStatus = UploadStatus.None;
            Debugging("RMLive", "Upload Transactions");

            List<string> files = MangoDatabase.RMLiveFilesList();
            // Counts files whose names start with "T" or "I". The upload runs only if at least one
            // exists, and the whole list, including files with other prefixes, is then passed to
            // UploadRMLive.
            int transactionCount = files.Where(d => Path.GetFileName(d).Substring(0, 1).Equals("T")).Count();
            int inventoryCount = files.Where(d => Path.GetFileName(d).Substring(0, 1).Equals("I")).Count();

            if (transactionCount > 0 || inventoryCount > 0)
            {
                Debugging("RMLive", "Transfer Data - " + transactionCount.ToString() + " Transaction files");
                Debugging("RMLive", "Transfer Data - " + inventoryCount.ToString() + " Inventory files");

                MobileAdvancedCommunications mac = new MobileAdvancedCommunications();
                string fileName = "";
                // UploadRMLive must report a positive count for the upload to count as a success
                // and stamp RMLiveUpload.sta. Zero or less gives Failed.
                if (mac.UploadRMLive(ref fileName, files) > 0)//To ensure that we dont  delete files when sending
                {
                    LogLastUpload();
                    vpiStatus = UploadStatus.Success;
                }
                else
                {
                    vpiStatus = UploadStatus.Failed;
                }
            }

            Debugging("RMLive", "Transfer Data - " + (vpiStatus == UploadStatus.Failed ? "FAIELD STATUS" : ((vpiStatus == UploadStatus.None ? "NO STATUS" : "SUCCESS STATUS"))));
            return vpiStatus;
        }

        #endregion Local Helper Methods - Process Download
        
        #region Local Helper Methods – Process Messages & Upload Reponses

        /// <summary>
        /// Sends every queued response in the transaction database, with one call per response
        /// type. Each row is deleted only after its send reports success, so failed rows stay for
        /// later passes.
        /// </summary>
        private static void SendRMLiveResponses()
        {
            bool success = false;

            Debugging("RMLive", "SendRMLiveResponses");

            try
            {
                using (MangoDatabase transactionDatabase = new MangoDatabase(DataAccess.TransactionDatabaseFilePath, MangoDatabase.DatabaseType.Transaction))
                {
                    List<TransactionRMLiveResponse> responses = transactionDatabase.Table<TransactionRMLiveResponse>().ToList();

                    MobileAdvancedCommunications mac = new MobileAdvancedCommunications();
                    // Each response has its own try, so one failing send is logged and the loop
                    // moves on to the next row.
                    foreach (TransactionRMLiveResponse response in responses)
                    {
                        try
                        {
                            switch (response.RMLiveResponse)
                            {
                                case RMLiveResponse.Accept:
                                    success = mac.SendOrderAcceptance(response.FileNameStem, response.DeliveryOrderNumber);
                                    break;

                                case RMLiveResponse.ETA:
                                    success = mac.SendOrderETA(response.FileNameStem, response.Data);
                                    break;

                                case RMLiveResponse.Reject:
                                    success = mac.SendOrderRejection(response.FileNameStem, response.Data);
                                    break;

                                case RMLiveResponse.Message:
                                    // Message data is initials|reply|detailKey|timestamp. Two or
                                    // more parts give the initials and text. Four or more also
                                    // give the key and a read time, parsed exactly as
                                    // yyyyMMddHHmmss; a time that does not parse is sent as null.
                                    string[] data = response.Data.Split('|');
                                    string acceptMessageInitials = "";
                                    string acceptMessageText = "";
                                    string acceptMessageHeaderKey = "";
                                    DateTime? acceptMessageReadTime = null;

                                    if (data != null && data.Length > 1)
                                    {
                                        acceptMessageInitials = data[0];
                                        acceptMessageText = data[1];
                                    }
                                    if (data != null && data.Length > 3)
                                    {
                                        acceptMessageHeaderKey = data[2];
                                        DateTime readTime;
                                        if (DateTime.TryParseExact(data[3].Trim(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out readTime))
                                        {
                                            acceptMessageReadTime = readTime;
                                        }
                                    }
                                    success = mac.SendMessageReply(response.FileNameStem, acceptMessageInitials, acceptMessageText, acceptMessageHeaderKey, acceptMessageReadTime);
                                    break;

                                case RMLiveResponse.Optimization:
                                    // Optimization data is initials|fileStem|status. With fewer
                                    // than three parts, nothing is sent.
                                    data = response.Data.Split('|');
                                    if (data != null && data.Length > 2)
                                    {
                                        success = mac.SendOptimizationStatus(data[0], data[1], data[2]);
                                    }
                                    break;

                                default:
                                    break;
                            }

                            if (success)
                            {
                                transactionDatabase.Delete(response);
                                LogLastResponse(response);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Error(ex: ex, message: "Error sending RMLive Response for File: " + response.FileName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex: ex, message: "Error in SendRMLiveResponses");
            }
        }

        /// <summary>
        /// Last RMLive response of messages
        /// </summary>
        /// <param name="response"></param>
        private static void LogLastResponse(TransactionRMLiveResponse response)
        {
            // Writes the order number and data of a sent response to the debug log. A null
            // response is ignored.
            if (response != null)
            {
                Log.Debug(message: "RMLive Repsonse sent Order: " + response.DeliveryOrderNumber + " Data: " + response.Data);
            }
        }

        #endregion Local Helper Methods - Process Messages & Upload Reponses

        #region Local Helper Methods - Downloading
        /// <summary>
        /// Downloads MDM messages first, then message files into MessagePath. The return value
        /// comes only from the file download.
        /// </summary>
        private static bool CheckMessages()
        {
            var mac = new MobileAdvancedCommunications();

            Debugging("RMLive", "CheckMessages");

            mac.DownloadMDMMessages();//Get them first from the API

            return mac.DownloadMessages(DataAccess.MessagePath);
        }

        /// <summary>
        /// Downloads order files into OrderPath, where ProcessOrders picks them up later in the
        /// same pass.
        /// </summary>
        private static bool CheckOrders()
        {
            var mac = new MobileAdvancedCommunications();
            Debugging("RMLive", "CheckOrders");

            return mac.DownloadOrders(DataAccess.OrderPath);
        }

        /// <summary>
        /// Asks the communication layer to refresh load order data. Process ignores the returned
        /// value.
        /// </summary>
        private static bool CheckLoadOrders()
        {
            var mac = new MobileAdvancedCommunications();
            Debugging("RMLive", "CheckLoadOrders");

            return mac.RefreshLoadOrderData();
        }

        /// <summary>
        /// Shows each .msg file, then each unread employee MDM message, to the driver one at a
        /// time, blocking until the UI clears waitToContinue. After each one it queues a Message
        /// response if the driver marked it read; for files it can also queue an Optimization
        /// response. Returns true when at least one .msg file was handled.
        /// </summary>
        private static bool DisplayMessages()
        {
            bool success = false;
            try
            {
                if (Directory.Exists(DataAccess.MessagePath))
                {
                    string[] messageFiles = Directory.GetFiles(DataAccess.MessagePath, "*.msg");

                    foreach (string messageFile in messageFiles)
                    {
                        if (File.Exists(messageFile))
                        {
                            // Message files are read as UTF-16, like the order files.
                            string message = File.ReadAllText(messageFile, System.Text.Encoding.Unicode);

                            waitToContinue = true;
                            MangoServices.Current.RMLiveService.MessageReceived(message);
                            // The mark-as-read and reply values must be stored before the flag is
                            // cleared, or they are not included for this message.
                            while (waitToContinue)
                            {
                                Thread.Sleep(100);
                            }

                            // Nothing is queued unless RMLiveMessageMarkAsRead was called during
                            // the wait. A reply on its own is cleared by the reset below.
                            if (!string.IsNullOrWhiteSpace(messageDetailKey) && messageReadTime.HasValue)
                            {
                                //Send response when message is read
                                using (MangoDatabase transactionDatabase = new MangoDatabase(DataAccess.TransactionDatabaseFilePath, MangoDatabase.DatabaseType.Transaction))
                                {
                                    TransactionRMLiveResponse response = new TransactionRMLiveResponse();
                                    response.Attempts = 0;
                                    // Stored as initials|reply|detailKey|yyyyMMddHHmmss and split
                                    // by position in SendRMLiveResponses.
                                    response.Data = replyMessageInitials + "|" + replyMessage + "|" + messageDetailKey + "|" + messageReadTime.Value.ToString("yyyyMMddHHmmss");
                                    response.Date = DateHelper.CurrentTime;
                                    response.FileName = messageFile;
                                    response.RMLiveResponse = RMLiveResponse.Message;
                                    transactionDatabase.Insert(response);
                                }
                            }

                            // Reply and read state are reset after every message, so they never
                            // apply to the next one.
                            replyMessage = "";
                            replyMessageInitials = "";
                            messageReadTime = null;
                            messageDetailKey = "";

                            // An optimization result recorded while this file was shown is queued
                            // as initials|fileStem|status, with the status written as its int
                            // value.
                            if (!string.IsNullOrWhiteSpace(optimizationInitials) && optimizationStatus != OptimizationStatus.None)
                            {
                                //Send response when message is optimized
                                using (MangoDatabase transactionDatabase = new MangoDatabase(DataAccess.TransactionDatabaseFilePath, MangoDatabase.DatabaseType.Transaction))
                                {
                                    TransactionRMLiveResponse response = new TransactionRMLiveResponse();
                                    response.Attempts = 0;
                                    response.Data = optimizationInitials + "|" + optimizationFileStem + "|" + (int)optimizationStatus;
                                    response.Date = DateHelper.CurrentTime;
                                    response.FileName = messageFile;
                                    response.RMLiveResponse = RMLiveResponse.Optimization;
                                    transactionDatabase.Insert(response);
                                }
                            }

                            optimizationInitials = "";
                            optimizationStatus = OptimizationStatus.None;

                            try
                            {
                                Log.Info(message: "Deleting message file [" + messageFile + "].");
                                // The file is deleted even when nothing was queued, so each
                                // message is shown once. If the delete fails, the message is shown
                                // again on the next pass.
                                File.Delete(messageFile);
                            }
                            catch (Exception ex)
                            {
                                Log.Error(ex: ex, message: "Error deleting message file [" + messageFile + "].");
                            }

                            success = true;
                        }
                    }



                    // Unread messages sent by an employee are read from DataAccess.Database. This
                    // method does not set ReadTime itself.
                    var messageDetailsToProcess = DataAccess.Database.Table<MDMMessagingDetail>().Where(d => d.ReadTime == null && d.SentBy == MessageSentBy.Employee).ToList();

                    foreach (var messageDetail in messageDetailsToProcess)
                    {
                        waitToContinue = true;
                        MangoServices.Current.RMLiveService.MessageReceived(messageDetail);
                        while (waitToContinue)
                        {
                            Thread.Sleep(100);
                        }

                        if (!string.IsNullOrWhiteSpace(messageDetailKey) && messageReadTime.HasValue)
                        {
                            //Send response when message is read
                            using (MangoDatabase transactionDatabase = new MangoDatabase(DataAccess.TransactionDatabaseFilePath, MangoDatabase.DatabaseType.Transaction))
                            {
                                TransactionRMLiveResponse response = new TransactionRMLiveResponse();
                                response.Attempts = 0;
                                response.Data = replyMessageInitials + "|" + replyMessage + "|" + messageDetailKey + "|" + messageReadTime.Value.ToString("yyyyMMddHHmmss");
                                response.Date = DateHelper.CurrentTime;
                                // For MDM messages the header key goes into FileName in place of a
                                // message file path.
                                response.FileName = messageDetail.HeaderKey;
                                response.RMLiveResponse = RMLiveResponse.Message;
                                transactionDatabase.Insert(response);
                            }
                        }

                        replyMessage = "";
                        replyMessageInitials = "";
                        messageReadTime = null;
                        messageDetailKey = "";
                    }

                }
            }
            catch (Exception ex)
            {
                Log.Error(ex: ex, message: "Error in DisplayMessages!");
            }
            return success;
        }

        /// <summary>
        /// Process the remove customer files in the order folder
        /// </summary>
        /// <returns></returns>
        private static bool ProcessRemoveCustomer()
        {
            // Runs the single-file remove step for every .rcs and .RCS file in the order folder.
            // Returns true if any stop was removed.
            bool success = false;
            try
            {
                if (Directory.Exists(DataAccess.MessagePath))
                {
                    List<string> removeStopFiles = new List<string>(Directory.GetFiles(DataAccess.OrderPath, "*.rcs")); //lower case
                    removeStopFiles.AddRange(Directory.GetFiles(DataAccess.OrderPath, "*.RCS"));//Make sure that we are able to pick the files that we are sending, cross platform issues of file fetching

                    foreach (string removeStopFile in removeStopFiles)
                    {
                        if (File.Exists(removeStopFile) && ProcessRemoveCustomer(removeStopFile))
                        {
                            success = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex: ex, message: "Error in ProcessRemoveCustomer!");
            }

            return success;
        }

        /// <summary>
        /// Process route sequencing
        /// </summary>
        /// <returns></returns>
        private static bool ProcessRouteSequence()
        {
            // Applies the server's stop sequence to the local stops unless live sequence updates
            // are blocked. Returns false only when an exception occurs; a blocked update or an
            // empty list counts as success.
            bool success = true;

            if (!DataAccess.HandheldClassSettings.BlockLiveSequenceUpdates)
            {
                try
                {
                    MobileAdvancedCommunications mac = new MobileAdvancedCommunications();
                    Debugging("RMLive", "ProcessRouteSequence");

                    // The list is keyed by CalendarId. A duplicate id in the server list makes
                    // ToDictionary throw, which is logged and gives false.
                    Dictionary<string, RouteSequence> sequenceList = mac.GetRouteSequence().ToDictionary(d => d.CalendarId, d => d);

                    if (sequenceList.Any())
                    {
                        using (MangoDatabase dataDatabase = new MangoDatabase(DataAccess.DataDatabaseFilePath, MangoDatabase.DatabaseType.Data))
                        {
                            bool updated = false;
                            
                            var stops = dataDatabase.Table<ScheduledStop>().ToList();
                            foreach (ScheduledStop scheduledStop in stops)
                            {
                                RouteSequence sequence;
                                if (sequenceList.TryGetValue(scheduledStop.CalendarId, out sequence))
                                {
                                    // Only sequence-number changes set updated. Calendar types are
                                    // copied too, but they are written only when at least one
                                    // sequence changed.
                                    updated = updated || (scheduledStop.SequenceNumber != sequence.SequenceNumber);
                                    scheduledStop.SequenceNumber = sequence.SequenceNumber;
                                    scheduledStop.CalendarType = (CalendarType)sequence.CalendarType;
                                }
                            }

                            if (updated)
                            {
                                // All stops are written back in one call. The driver is told about
                                // the change, and the service is notified that the sequence was
                                // processed.
                                dataDatabase.UpdateAll(stops);
                                MangoServices.Current.RMLiveService.MessageBox("Route Sequence Changed by Desktop User");
                                MangoServices.Current.RMLiveService.SequenceProcessed();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex: ex, message: "Error in ProcessRouteSequence!");
                    success = false;
                }
            }

            return success;
        }

        #endregion Local Helper Methods - Downloading
    }
}
