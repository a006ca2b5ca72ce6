/*
 * Lets the user draw a note on a signature canvas or type one through a text-input activity, then
 * saves it as a TransactionNote and offers to print it. A drawn note is built from the canvas
 * bitmap in SaveNote. A typed note is built and saved in OnActivityResult when the input activity
 * returns. Both paths insert into the transaction database and also pass an RMLive database when
 * the current invoice names an existing file. The noteSaved and noteDirty flags and the savedNote
 * field are shared by the touch, clear, save, print and back handlers. OnCreate pauses the RMLive
 * service, and Finish resumes it only if that pause reported success.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using SelviZa.SignatureCapture;
using SelviZa.Utilities;
using SQLite;

namespace SelviZa.Presentation
{
	/// <summary>
	/// Lets the driver draw or type a note for a customer stop or for himself, save it and print it.
	/// </summary>
	[Activity(Label = "@string/NotesActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	[SelviZaActivity(TitleResourceId = Resource.String.TitleNotes)]
	public class NotesActivity : SelviZaActivity
	{
		#region Private Variables
		/// <summary>
		/// Drawing surface for image notes; its Touch handler marks the note dirty, and SaveNote
		/// reads its CanvasBitmap.
		/// </summary>
		private SignatureCaptureView signatureCapture;
		private CustomerStop customerStop;
		private ImageButton btnSave;
		private ImageButton btnPrint;
		private ImageButton btnClear;
		private ImageButton btnKeyboardInput;
		private ImageButton btnSurvey;
		/// <summary>
		/// noteSaved and noteDirty together decide whether OnBackPressed asks before leaving: a
		/// touch sets dirty and unsaved, a successful SaveNote sets saved and clean, and Clear only
		/// resets noteSaved.
		/// </summary>
		private bool noteSaved;
		private bool noteDirty;
		/// <summary>
		/// Last note built by SaveNote or the typed-note path; PrintNote does nothing while it is
		/// null, and Clear sets it back to null.
		/// </summary>
		private TransactionNote savedNote;
		/// <summary>
		/// Result of the Pause call in OnCreate, or false when there was no service; Finish resumes
		/// only when this is true.
		/// </summary>
		private bool pauseSucceeded;
		private ILogging logging = Logging.SetupLogging();
		private string noteText = "";
		#endregion

		#region Overrides

		protected override void OnCreate(Bundle bundle)
		{
			long customerStopId = 0L;

			base.OnCreate(bundle);

			SetContentView(Resource.Layout.Notes);

			signatureCapture = FindViewById<SignatureCaptureView>(Resource.Id.signatureCapture);
			signatureCapture.Touch += new EventHandler<View.TouchEventArgs>(signatureCapture_Touch);

			try
			{
				// GetLongExtra returns the 0 default when the extra is absent, and 0 means no stop
				// is loaded, so the note becomes a driver note.
				customerStopId = Intent.GetLongExtra("CustomerStopID", 0L);
			}
			catch
			{
				customerStopId = 0L;
			}

			//Load the customer stop the note belongs to.  Without one the note is a driver note.
			if (customerStopId > 0L)
			{
				customerStop = DataAccess.Database.Find<CustomerStop>(customerStopId);
			}

			btnSave = FindViewById<ImageButton>(Resource.Id.btnSave);
			btnPrint = FindViewById<ImageButton>(Resource.Id.btnPrint);
			btnClear = FindViewById<ImageButton>(Resource.Id.btnClear);
			btnKeyboardInput = FindViewById<ImageButton>(Resource.Id.btnKeyboardInput);
			btnSurvey = FindViewById<ImageButton>(Resource.Id.btnSurvey);

			btnPrint.Visibility = ViewStates.Invisible;
			// The survey button needs both the setting above zero and a loaded stop, because its
			// handler opens surveys for a customer stop.
			btnSurvey.Visibility = DataAccess.HandheldClassSettings.ShowSalesButton_MangoSurvey > 0 && customerStop != null ? ViewStates.Visible : ViewStates.Invisible;

			btnSave.Click += new EventHandler(btnSave_Click);
			btnPrint.Click += new EventHandler(btnPrint_Click);
			btnClear.Click += new EventHandler(btnClear_Click);
			btnKeyboardInput.Click += new EventHandler(btnKeyboardInput_Click);
			btnSurvey.Click += new EventHandler(btnSurvey_Click);

			// The result is kept so Finish resumes only a service this activity actually paused.
			pauseSucceeded = MangoServices.Current.RMLiveService != null ? MangoServices.Current.RMLiveService.Pause() : false;
		}

		public override void Finish()
		{
			if (pauseSucceeded)
			{
				if (MangoServices.Current.RMLiveService != null)
				{
					logging.Debug(LoggingType.Debug, "NotesActivity - Inside - Finish()", true);
					MangoServices.Current.RMLiveService.Resume();
				}
				else if (DataAccess.HandheldClassSettings.RMLiveModule)
				{
					// The service vanished while paused even though the module is enabled, so it
					// cannot be resumed and the case is only logged.
					logging.Debug(LoggingType.Debug, "NotesActivity - ***POTENTIAL ISSUE*** - Finish()", true);
				}
			}

			base.Finish();
		}

		public override void OnBackPressed()
		{
			//Ask before leaving a note that has not been saved.
			if (!noteSaved && noteDirty)
			{
				// The dialog cannot be dismissed by tapping outside; Yes continues the normal back
				// navigation, and No keeps the user on the screen.
				new AlertDialog.Builder(this)
					.SetMessage(Resource.String.MessageNoteNotSaved)
					.SetPositiveButton(Resource.String.Yes, (alertDialogSender, alertDialogEventArgs) =>
					{
						base.OnBackPressed();
					})
					.SetCancelable(false)
					.SetNegativeButton(Resource.String.No, (alertDialogSender, alertDialogEventArgs) =>
					{
					})
					.Create()
					.Show();

				return;
			}

			base.OnBackPressed();
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			// The request code is the keyboard button's resource id, the same value passed to
			// InputStringActivity.GetString, so only that input is handled here.
			if (resultCode == Result.Ok && requestCode == Resource.Id.btnKeyboardInput)
			{
				noteText = data.GetStringExtra("Input");

				// Null or empty input saves nothing and shows no print prompt.
				if (noteText != null && noteText.Length > 0)
				{
					savedNote = new TransactionNote();
					savedNote.Type = NoteType.Text;

					if (customerStop != null)
					{
						savedNote.CustomerStopID = customerStop.ID;
						savedNote.RouteId = customerStop.RouteId;

						// For the stop created by the new-customer wizard, RouteId is replaced by
						// the new customer's account number.
						if (QuickEntryNewCustomer.NewCustomer != null && DataAccess.HandheldClassSettings.UseNewCustomerWizard && customerStop.ID == DataAccess.HandheldClassSettings.NewCustomerStopID)
						{
							savedNote.RouteId = QuickEntryNewCustomer.NewCustomer.AccountNumber;
						}

						// Uses the current invoice header's number, or when it is blank, the next
						// number from GetNextInvoiceNumber(false).
						savedNote.InvoiceNumber = string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber) ? SelviZa.Common.BusinessLayer.Invoice.GetNextInvoiceNumber(false) : QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber;
					}
					else
					{
						// Driver notes have no stop, so the literal invoice number marks them, and
						// CustomerStopID and RouteId keep their defaults.
						savedNote.InvoiceNumber = "DRVRNOTE";
					}

					savedNote.RouteCode = DataAccess.TodaysRouteSettings.RouteCode;
					savedNote.Date = DateHelper.CurrentTime;
					savedNote.Text = noteText;

					MangoDatabase rmLiveDatabase = null;

					// The null-conditional guards the name check against a missing invoice; the
					// RMLive database is opened only when the name is set and the file exists.
					if (!string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.CustomerInvoice?.RMLiveDatabaseName) && File.Exists(QuickEntryInvoice.Instance.CustomerInvoice.RMLiveDatabaseName))
					{
						rmLiveDatabase = new MangoDatabase(QuickEntryInvoice.Instance.CustomerInvoice.RMLiveDatabaseName, MangoDatabase.DatabaseType.RMLive, false);
						rmLiveDatabase.CreateTable<TransactionNote>(CreateFlags.None);
					}

					// Ensures the table exists before the insert.
					DataAccess.TransactionDatabase.CreateTable<TransactionNote>(CreateFlags.None);
					DataAccess.TransactionDatabase.Insert(savedNote, rmLiveDatabase);

					if (rmLiveDatabase != null)
					{
						// The RMLive connection is opened per insert and disposed right after it.
						rmLiveDatabase.Dispose();
					}

					//Ask if the note should be printed.
					new AlertDialog.Builder(this)
						.SetTitle(Resource.String.TitlePrintNote)
						.SetMessage(Resource.String.MessagePrintNote)
						.SetNegativeButton(Resource.String.No, (alertDialogSender, alertDialogEventArgs) =>
						{
						})
						.SetPositiveButton(Resource.String.Yes, (alertDialogSender, alertDialogEventArgs) =>
						{
							PrintTextNote();
						})
						.Create()
						.Show();
				}
			}
		}
		#endregion

		#region Private Methods

		private void btnSurvey_Click(object sender, EventArgs e)
		{
			Intent intent = new Intent(this, typeof(MangoSurveyListActivity));
			// The stop id comes from the current invoice's stop, not from the customerStop field.
			intent.PutExtra("CustomerStopID", QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ID);
			StartActivity(intent);
		}

		private void signatureCapture_Touch(object sender, View.TouchEventArgs e)
		{
			//Drawing on the canvas changes the note.
			noteDirty = true;
			noteSaved = false;
			// Leaving the event unhandled lets the canvas still process the touch and draw.
			e.Handled = false;
		}

		/// <summary>
		/// Prints the typed note.
		/// </summary>
		private void PrintTextNote()
		{
			PrintNote print = new PrintNote();
			print.TextNote = savedNote.Text;
			// A typed note prints with an empty image array in place of a bitmap.
			print.NoteImage = new byte[0];

			if (customerStop == null)
			{
				print.DriverNote = true;
			}
			else
			{
				print.AccountNumber = QuickEntryInvoice.Instance.Customer.AccountNumber;
				print.Name = customerStop.Name;
				print.Address1 = customerStop.Address1;
				print.Address2 = customerStop.Address2;
				print.DriverNote = false;
			}

			print.InitializePrint(this);
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			// noteDirty is left as it was, so going back after a clear can still prompt.
			signatureCapture.ClearCanvas();
			noteSaved = false;
			savedNote = null;
		}

		private void btnKeyboardInput_Click(object sender, EventArgs e)
		{
			// The request code passed here is the one OnActivityResult checks before reading the
			// "Input" extra.
			InputStringActivity.GetString(this, Resource.Id.btnKeyboardInput, Resource.String.LabelEnterNote, 512, false, false, "", true, InputTypes.ClassText);
		}

		/// <summary>
		/// Prints the drawn note.
		/// </summary>
		private void PrintNote()
		{
			// Prints only a note already built, using its stored PNG bytes.
			if (savedNote != null)
			{
				PrintNote print = new PrintNote();
				print.NoteImage = savedNote.Bitmap;

				if (customerStop == null)
				{
					print.DriverNote = true;
				}
				else
				{
					print.AccountNumber = QuickEntryInvoice.Instance.Customer.AccountNumber;
					print.Name = customerStop.Name;
					print.Address1 = customerStop.Address1;
					print.Address2 = customerStop.Address2;
					print.DriverNote = false;
				}

				print.InitializePrint(this);
			}
		}

		private void btnPrint_Click(object sender, EventArgs e)
		{
			// An unsaved drawing is saved first so the printout matches the canvas.
			if (!noteSaved)
			{
				SaveNote();
			}

			this.PrintNote();
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			SaveNote();

			//Ask if the note should be printed.
			new AlertDialog.Builder(this)
				.SetTitle(Resource.String.TitlePrintNote)
				.SetMessage(Resource.String.MessagePrintNote)
				.SetNegativeButton(Resource.String.No, (alertDialogSender, alertDialogEventArgs) =>
				{
				})
				.SetPositiveButton(Resource.String.Yes, (alertDialogSender, alertDialogEventArgs) =>
				{
					this.PrintNote();
				})
				.Create()
				.Show();
		}

		/// <summary>
		/// Saves the drawn note as a scaled PNG image.
		/// </summary>
		private void SaveNote()
		{
			try
			{
				//Scale the drawing to a height of 231 pixels.
				decimal scale = 231m / signatureCapture.CanvasBitmap.Height;
				Bitmap scaledBitmap = Bitmap.CreateScaledBitmap(signatureCapture.CanvasBitmap, (int)(signatureCapture.CanvasBitmap.Width * scale), (int)(signatureCapture.CanvasBitmap.Height * scale), true);

				MemoryStream stream = new MemoryStream();
				// PNG is lossless, so the quality argument has no effect on the stored bytes.
				scaledBitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);

				savedNote = new TransactionNote();
				savedNote.Type = NoteType.Image;

				if (customerStop != null)
				{
					savedNote.CustomerStopID = customerStop.ID;
					savedNote.RouteId = customerStop.RouteId;
					savedNote.InvoiceNumber = string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber) ? SelviZa.Common.BusinessLayer.Invoice.GetNextInvoiceNumber(false) : QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber;
				}
				else
				{
					savedNote.InvoiceNumber = "DRVRNOTE";
				}

				// Applied, as on the typed-note path, only to a note of the new-customer stop.
				if (QuickEntryNewCustomer.NewCustomer != null && DataAccess.HandheldClassSettings.UseNewCustomerWizard && customerStop != null && customerStop.ID == DataAccess.HandheldClassSettings.NewCustomerStopID)
				{
					savedNote.RouteId = QuickEntryNewCustomer.NewCustomer.AccountNumber;
				}

				savedNote.RouteCode = DataAccess.TodaysRouteSettings.RouteCode;
				savedNote.Date = DateHelper.CurrentTime;
				savedNote.Bitmap = stream.ToArray();

				// The scaled bitmap is freed only after its bytes are copied out with ToArray.
				scaledBitmap.Recycle();

				DataAccess.TransactionDatabase.CreateTable<TransactionNote>(CreateFlags.None);

				MangoDatabase rmLiveDatabase = null;

				if (!string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.CustomerInvoice?.RMLiveDatabaseName) && File.Exists(QuickEntryInvoice.Instance.CustomerInvoice.RMLiveDatabaseName))
				{
					rmLiveDatabase = new MangoDatabase(QuickEntryInvoice.Instance.CustomerInvoice.RMLiveDatabaseName, MangoDatabase.DatabaseType.RMLive, false);
				}

				DataAccess.TransactionDatabase.Insert(savedNote, rmLiveDatabase);

				if (rmLiveDatabase != null)
				{
					rmLiveDatabase.Dispose();
				}

				// The flags change only after the insert succeeds; on any exception they stay as
				// they were.
				noteSaved = true;
				noteDirty = false;
			}
			catch (Exception ex)
			{
				// Any failure in scaling, encoding or inserting is shown as a long toast with the
				// message and stack trace.
				Toast.MakeText(this, ex.Message + " | " + ex.StackTrace, ToastLength.Long).Show();
			}
		}
		#endregion
	}
}
