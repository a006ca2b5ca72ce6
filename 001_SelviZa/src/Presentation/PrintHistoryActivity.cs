/*
 * Hosts a history print job for a PrintHistoryReport passed in the Parent extra. OnCreate creates
 * the report's printer and sets the label to the connect-printer message. That text change starts
 * a BackgroundWorker: its DoWork calls report.Print, and its completion finishes the activity. The
 * cancel button cancels the report, sets Result.Canceled and finishes. A declined or failed
 * printer reload reported through OnActivityResult does the same.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using System.ComponentModel;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Data.Enum;


namespace SelviZa.Presentation
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class PrintHistoryActivity : SelviZaActivity
	{
		#region Members

		private PrintHistoryReport report;
        BackgroundWorker worker;

        ILogging logging = Logging.SetupLogging();
		#endregion

		#region Methods

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Set our view from the "PrintHistory" layout resource
			SetContentView(Resource.Layout.PrintHistory);

			Button btnCancelPrinting = FindViewById<Button>(Resource.Id.btnCancelPrinting);
			TextView lblPrintingMessage = FindViewById<TextView>(Resource.Id.lblPrintingMessage);

			// Set Events
			btnCancelPrinting.Click += new EventHandler(btnCancelPrinting_Click);
			lblPrintingMessage.TextChanged += new EventHandler<Android.Text.TextChangedEventArgs>(lblPrintingMessage_TextChanged);

			// The report's writeObject and readObject carry only customerStopID, so the printer
			// must be created here on the deserialized copy.
			report = (PrintHistoryReport)Intent.GetSerializableExtra("Parent");
			if ((report != null) && (report.CreatePrinter(this)))
			{
				FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text = this.Resources.GetString(Resource.String.PleaseConnectPrinterMessage);
			}
			else
			{
				// Closes at once, with no result set, when no report arrived or the printer is not
				// ready.
				Finish();
			}
		}

		protected override void OnStart()
		{
			base.OnStart();
		}

		private void lblPrintingMessage_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
		{
			TextView lblPrintingMessage = FindViewById<TextView>(Resource.Id.lblPrintingMessage);

			// Only this exact message starts printing; setting the label to any other text starts
			// no worker.
			if (lblPrintingMessage.Text == this.Resources.GetString(Resource.String.PleaseConnectPrinterMessage))
			{
				try
				{
					worker = new BackgroundWorker();

					worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
					worker.WorkerReportsProgress = true;
					worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);

					worker.DoWork += new DoWorkEventHandler(worker_DoWork);
					worker.RunWorkerAsync();
				}
				catch (Exception ex)
				{
                    logging.Error(LoggingType.Print, "Error starting background worker for printing history report!", ex);
				}
			}
		}

		/// <summary>
		/// Runs off the UI thread, so the blocking printer work inside Print does not freeze the
		/// screen.
		/// </summary>
		private void worker_DoWork(object sender, DoWorkEventArgs e)
		{
            SelviZa.Common.DataLayer.Preferences.Load(true);

			report.Print(this);
		}

		private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
		}

		void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Fires whether or not printing succeeded, so the screen always closes after a run.
			Finish();
		}

		private void btnCancelPrinting_Click(object sender, EventArgs e)
		{
			CancelPrinting();
		}

		private void CancelPrinting()
		{
			report.CancelPrinting();
			SetResult(Result.Canceled);
			Finish();
		}

		protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			switch (requestCode)
			{
				case Resource.Id.btnCancelPrinting:
					if (resultCode == Result.Ok)
					{
						bool retry = report.LoadPrinter(this);
						if (retry)
						{
							// Setting the connect message again raises TextChanged, which starts a
							// fresh worker for another print attempt.
							FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text = this.Resources.GetString(Resource.String.PleaseConnectPrinterMessage);
						}
						else
						{
							CancelPrinting();
						}
					}
					else
					{
						CancelPrinting();
					}
					break;
			}
		}

		#endregion
	}
}
