/*
 * Two screens for a driver at a customer stop. The fragment fills a header from the static
 * DriverInstructionsActivity.CustomerStop and DeliveryOrder and lists that stop's propane
 * inspection history; a long press offers to send the pressed entry. The activity captures a
 * signature, shrinks it to 82 pixels high, can require a minimum amount of ink, and stores the PNG
 * bytes. Intent extras choose where the bytes go: route settings, the invoice header, or a survey
 * or creep-test row. It then saves DataAccess.TodaysRouteSettings and finishes with Ok.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;


using SelviZa.Adapter;
using SelviZa.Data;
using SelviZa.Data.Data;
using SelviZa.Data.Enum;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using FlagImagesEnum = SelviZa.Data.Enum.StopFlagImages;


namespace SelviZa.Presentation
{
	/// <summary>
	/// Fragment that shows the current stop's details and its inspection history; it reads the
	/// current stop from DriverInstructionsActivity rather than from arguments.
	/// </summary>
	[Activity ( ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait )]
	public class PropaneInspectionHistoryFragment : Fragment
	{
		ListView lstPropaneInspection;
		/// <summary>
		/// Set by the long-press handler to the pressed row, so it holds the last entry the driver
		/// chose to send.
		/// </summary>
		public PropaneInspectionHistory HistoryData;
		/// <summary>
		/// Created only in OnCreateView when a current stop exists; RefreshList uses it.
		/// </summary>
		private PropaneInspectionHistoryAdapter adapter;
		/// <summary>
		/// Inflates the layout and fills it only when a current stop is set; with no stop, the
		/// layout is returned as inflated with its header still visible.
		/// </summary>
		public override View OnCreateView ( LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState )
		{
			base.OnCreateView ( inflater, container, savedInstanceState );
			View view = inflater.Inflate ( Resource.Layout.DriverView_SecondaryLayout_PropaneInspectionHistory, container, false );
			// Looks the button up in the host activity's layout, not in this fragment's view, and
			// disables it.
			Activity.FindViewById <ImageButton> ( Resource.Id.btnGPSNavigation ).Enabled = false;

			if ( DriverInstructionsActivity.CustomerStop != null )
			{
				// With a current stop, the generic header gives way to the stop panel.
				view.FindViewById <TextView> ( Resource.Id.tvHeader ).Visibility = ViewStates.Gone;

				view.FindViewById <LinearLayout> ( Resource.Id.llCurrentStop ).Visibility = ViewStates.Visible;

				LinearLayout viewStop = view.FindViewById <LinearLayout> ( Resource.Id.llCurrentStop );
				// Inflated with attachToRoot false and then added to llCurrentStop by hand, after
				// its labels are restyled.
				View addStop = inflater.Inflate ( Resource.Layout.ActiveStop_PortraitLandscape, container, false );
				addStop.FindViewById <TextView> ( Resource.Id.tvAccountLabel ).SetTextAppearance ( Resource.Style.LargeButtonTextWhite );
				addStop.FindViewById <TextView> ( Resource.Id.tvStopNumberLabel ).SetTextAppearance ( Resource.Style.LargeButtonTextWhite );
				addStop.FindViewById <TextView> ( Resource.Id.tvCustomerName ).SetTextAppearance ( Resource.Style.LargeButtonTextWhite );
				addStop.FindViewById <TextView> ( Resource.Id.tvCustomerPhone ).SetTextAppearance ( Resource.Style.LargeButtonTextWhite );
				viewStop.AddView ( addStop );

				// Propane Inspection History
				lstPropaneInspection = view.FindViewById <ListView> ( Resource.Id.lvPropaneInspectionHistoryList );
				// Keyed by the stop's ID, so the list only covers this stop.
				adapter = new PropaneInspectionHistoryAdapter ( Activity , DriverInstructionsActivity.CustomerStop.ID );
				lstPropaneInspection.Adapter = adapter;
				lstPropaneInspection.FastScrollEnabled = true;
				lstPropaneInspection.ItemLongClick += lstPropaneInspection_ItemLongClick;

				// Single choice plus the white selector keeps the pressed row highlighted.
				lstPropaneInspection.ChoiceMode = ChoiceMode.Single;
				lstPropaneInspection.SetSelector ( Resource.Drawable.SelectorWhite );

				view.FindViewById <TextView> ( Resource.Id.tvCustomerAccountNumber ).Text = GetString ( Resource.String.AccountNumber ) + " " + DriverInstructionsActivity.CustomerStop.AccountNumber;

				view.FindViewById <TextView> ( Resource.Id.tvStopNumber ).Text = GetString ( Resource.String.StopNumber ) + " " + DriverInstructionsActivity.CustomerStop.StopNumber;

				view.FindViewById <TextView> ( Resource.Id.tvCustomerName ).Text = DriverInstructionsActivity.CustomerStop.Name;

				// Empty address lines are hidden instead of shown blank; the same pattern follows
				// for the alternate phone and the open hours.
				if ( DriverInstructionsActivity.CustomerStop.Address1.Length > 0 )
				{
					view.FindViewById <TextView> ( Resource.Id.tvCustomerAddress1 ).Text = DriverInstructionsActivity.CustomerStop.Address1;
				}

				else
				{
					view.FindViewById <TextView> ( Resource.Id.tvCustomerAddress1 ).Visibility = ViewStates.Gone;
				}

				if ( DriverInstructionsActivity.CustomerStop.Address2.Length > 0 )
				{
					view.FindViewById <TextView> ( Resource.Id.tvCustomerAddress2 ).Text = DriverInstructionsActivity.CustomerStop.Address2;
				}

				else
				{
					view.FindViewById <TextView> ( Resource.Id.tvCustomerAddress2 ).Visibility = ViewStates.Gone;
				}

				view.FindViewById <TextView> ( Resource.Id.tvCustomerPhone ).Text = GetString ( Resource.String.Phone ) + " " + DriverInstructionsActivity.CustomerStop.Phone;

				// Alternate numbers come from the delivery order and are shown only when the order
				// exists and the text is not blank or whitespace.
				if ( DriverInstructionsActivity.DeliveryOrder != null && !String.IsNullOrWhiteSpace ( DriverInstructionsActivity.DeliveryOrder.PhoneNumbers ) )
				{
					view.FindViewById <TextView> ( Resource.Id.tvCustomerAlternatePhone ).Text = GetString ( Resource.String.AlternatePhone ) + " " + DriverInstructionsActivity.DeliveryOrder.PhoneNumbers;
				}
				else
				{
					view.FindViewById <TextView> ( Resource.Id.tvCustomerAlternatePhone ).Visibility = ViewStates.Gone;
				}

				if ( !String.IsNullOrEmpty ( DriverInstructionsActivity.CustomerStop.OpenHours ) )
				{
					view.FindViewById <TextView> ( Resource.Id.tvCustomerOpenHours ).Text = GetString ( Resource.String.OpenHours ) + ": " + DriverInstructionsActivity.CustomerStop.OpenHours;
				}
				else
				{
					view.FindViewById <TextView> ( Resource.Id.tvCustomerOpenHours ).Visibility = ViewStates.Gone;
				}

				if ( DriverInstructionsActivity.DeliveryOrder != null )
				{
					// Relies on enum order: DeliverBy and any later schedule type count, and a
					// promise time is also required. Exactly DeliverBy uses the DeliverBy label,
					// anything later uses ScheduledDelivery. A 14:30 promise is formatted with
					// ToShortTimeString into the sentence.
					if ( DriverInstructionsActivity.DeliveryOrder.ScheduleType >= DeliveryOrderScheduleType.DeliverBy && DriverInstructionsActivity.DeliveryOrder.PromiseTime.HasValue )
					{
						view.FindViewById <TextView> ( Resource.Id.tvDeliveryBy ).Text = String.Format ( ( string ) GetString ( Resource.String.DeliveryBySentence ), GetString ( DriverInstructionsActivity.DeliveryOrder.ScheduleType == DeliveryOrderScheduleType.DeliverBy ? Resource.String.DeliverBy : Resource.String.ScheduledDelivery ), DriverInstructionsActivity.DeliveryOrder.PromiseTime.Value.ToShortTimeString () );
					}
					else
					{
						view.FindViewById <TextView> ( Resource.Id.tvDeliveryBy ).Visibility = ViewStates.Gone;
					}
				}
				else
				{
					// With no order the text is only cleared, so the view keeps its space; the
					// branch above hides it.
					view.FindViewById <TextView> ( Resource.Id.tvDeliveryBy ).Text = "";
				}

				StopFlags stopFlags = DriverInstructionsActivity.CustomerStop.StopFlags;
				if ( stopFlags != StopFlags.None )
				{
					LinearLayout ll = view.FindViewById <LinearLayout> ( Resource.Id.llStopFlags );
					ll.Visibility = ViewStates.Visible;

					// Clears earlier icons so rebuilding the view does not stack duplicates.
					ll.RemoveAllViews ();

					// Each of the four flags is drawn only when its configured image is above NA
					// and its bit is set in the stop's flags. For example, with flags First|Second
					// and StopFlag2_Image at NA, only the first icon is added.
					if ( DataAccess.HandheldClassSettings.StopFlag1_Image > FlagImagesEnum.NA && ( stopFlags & StopFlags.First ) == StopFlags.First )
						AlertMessageActivity.AddFlagImage ( ll, DataAccess.HandheldClassSettings.StopFlag1_Image, DataAccess.HandheldClassSettings.StopFlag1_Color, DataAccess.HandheldClassSettings.StopFlag1_Label );

					if ( DataAccess.HandheldClassSettings.StopFlag2_Image > FlagImagesEnum.NA && ( stopFlags & StopFlags.Second ) == StopFlags.Second )
						AlertMessageActivity.AddFlagImage ( ll, DataAccess.HandheldClassSettings.StopFlag2_Image, DataAccess.HandheldClassSettings.StopFlag2_Color, DataAccess.HandheldClassSettings.StopFlag2_Label );

					if ( DataAccess.HandheldClassSettings.StopFlag3_Image > FlagImagesEnum.NA && ( stopFlags & StopFlags.Third ) == StopFlags.Third )
						AlertMessageActivity.AddFlagImage ( ll, DataAccess.HandheldClassSettings.StopFlag3_Image, DataAccess.HandheldClassSettings.StopFlag3_Color, DataAccess.HandheldClassSettings.StopFlag3_Label );

					if ( DataAccess.HandheldClassSettings.StopFlag4_Image > FlagImagesEnum.NA && ( stopFlags & StopFlags.Fourth ) == StopFlags.Fourth )
						AlertMessageActivity.AddFlagImage ( ll, DataAccess.HandheldClassSettings.StopFlag4_Image, DataAccess.HandheldClassSettings.StopFlag4_Color, DataAccess.HandheldClassSettings.StopFlag4_Label );
				}
			}


			return view;
		}


		/// <summary>
		/// Asks whether to send the pressed inspection, naming its date in the message.
		/// </summary>
		void lstPropaneInspection_ItemLongClick ( object sender, AdapterView.ItemLongClickEventArgs e )
		{
			// Position maps straight to the adapter's indexer, so it must match the order the
			// adapter displays.
			HistoryData = adapter [e.Position];
			new AlertDialog.Builder ( Activity )
				.SetTitle ( Resource.String.SendInspectionLabel )
				.SetMessage ( String.Format ( GetString ( Resource.String.SendInspectionMessage ), HistoryData.Date ) )
				.SetPositiveButton ( Resource.String.Yes, ( s, a ) =>
				{
					// Yes calls InputStringActivity.GetString with the email address label, 254
					// and the stop's email address; No does nothing.
					InputStringActivity.GetString ( Activity, Resource.Layout.ActiveStop_PortraitLandscape, Resource.String.EmailAddressLabel, 254, true, false,
						DriverInstructionsActivity.CustomerStop.EmailAddress, true, InputTypes.ClassText );
				} )
				.SetNegativeButton ( Resource.String.No, ( s, a ) =>
				{
				} )
			.Create ().Show ();
		}

		/// <summary>
		/// Redraws the list from the adapter's current data.
		/// </summary>
		public void RefreshList ()
		{

			adapter.NotifyDataSetChanged ();
		}
	}

	/// <summary>
	/// Signature capture screen; its mode comes from intent extras and its outcome is reported
	/// through SetResult.
	/// </summary>
	[Activity ( ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Label = "@string/DriverSignatureCaptureActivity" )]
	public class DriverSignatureCaptureActivity : MangoMobileActivity
	{
		SignatureCapture.SignatureCaptureView scvSignature;
		ImageButton btnSave;
		ImageButton btnClear;
		/// <summary>
		/// Extras default to -1, meaning "not this mode"; for a vehicle inspection 0 selects
		/// morning and any other value afternoon.
		/// </summary>
		Int32 isVehicleInspection;
		bool isPostReceiptSignature;
		/// <summary>
		/// Survey and creep-test extras carry the ID of the row that receives the signature.
		/// </summary>
		Int32 isSurvey;
		Int32 isCreepTest = -1;
		/// <summary>
		/// Minimum count of inked pixels in the scaled bitmap when the size check is on.
		/// </summary>
		Int32 MinimumSignaturePixels = 250;

		protected override void OnCreate ( Bundle bundle )
		{
			base.OnCreate ( bundle );
			SetContentView ( Resource.Layout.DriverEntryInformation_SignatureCaptureView );

			// Get the vehicle inspection
			// -1 == not a vehicle inspection
			isVehicleInspection = Intent.GetIntExtra ( "VehicleInspection", -1 );
			// PostReceipt only matters when none of the three numeric extras is set.
			isPostReceiptSignature = Intent.GetBooleanExtra ( "PostReceipt", false );
			isSurvey = Intent.GetIntExtra ( "Survey", -1 );
			isCreepTest = Intent.GetIntExtra ( "CreepTest", -1 );

			TextView disclaimer = FindViewById <TextView> ( Resource.Id.tvDisclaimer );
			disclaimer.Text = GetString ( Resource.String.SignatureCaptureTitle );

			// Instantiate the view
			scvSignature = FindViewById <SignatureCapture.SignatureCaptureView> ( Resource.Id.cscvSignatureCaptureView );
			btnSave = FindViewById <ImageButton> ( Resource.Id.ibSave );
			btnClear = FindViewById <ImageButton> ( Resource.Id.ibClear );

			//This control needs to be here to do the rediculously convoluted way I'm ensuring proper Saving each time
			FindViewById <LinearLayout> ( Resource.Id.llMessageContainer ).Visibility = ViewStates.Invisible;

			// A survey swaps in its own title and disclaimer; every other mode keeps the generic
			// title.
			if ( isSurvey > -1 )
			{
				Title = GetString ( Resource.String.SurveySignatureCaptureTitle );

				disclaimer.Text = GetString ( Resource.String.SurveySignatureCaptureDisclaimer );
			}
			else
				Title = GetString ( Resource.String.SignatureCaptureTitle );

			// Handlers are attached last, after the views they use are found.
			btnSave.Click += btnSave_Click;
			btnClear.Click += btnClear_Click;
		}

		void btnClear_Click ( object sender, System.EventArgs e )
		{
			// Empties the drawing so the signer can start over.
			scvSignature.ClearCanvas ();
		}

		/// <summary>
		/// Scales, optionally checks, encodes and stores the signature, then closes with Ok. Any
		/// exception leaves the activity open with a Canceled result.
		/// </summary>
		void btnSave_Click ( object sender, System.EventArgs e )
		{
			try
			{
				// Fixes the output height at 82 pixels while keeping the aspect ratio: an 800x400
				// canvas gives factor 0.205 and a 164x82 bitmap.
				decimal scaleFactor = ( decimal ) 82 / ( decimal ) scvSignature.CanvasBitmap.Height;

				// downsize the bitmap to reduce byte array size
				Android.Graphics.Bitmap bitMap = Android.Graphics.Bitmap.CreateScaledBitmap ( scvSignature.CanvasBitmap,
					( int ) ( ( decimal ) scvSignature.CanvasBitmap.Width * scaleFactor ),
					( int ) ( ( decimal ) scvSignature.CanvasBitmap.Height * scaleFactor ),
					true );

				// The ink check runs only when the handheld class setting enables it.
				if ( DataAccess.HandheldClassSettings.MinimumSignatureSize )
				{
					Int32 totalPixels = 0;

					// count our pixels
					for ( Int32 width = 0 ; width < bitMap.Width ; width++ )
					{
						// A pixel counts when it is not transparent and not pure white, so black
						// strokes count and a blank background does not.
						for ( Int32 height = 0 ; height < bitMap.Height ; height++ )
						{
							// Get the colors
							Android.Graphics.Color xyPixelColor = new Android.Graphics.Color ( bitMap.GetPixel ( width, height ) );

							// Only test areas with color
							if ( xyPixelColor.A > 0 )
							{
								// Currently if R/G/B colors exist then count the pixel, this includes black
								if ( xyPixelColor.R < 255 || xyPixelColor.G < 255 || xyPixelColor.B < 255 )
								{
									totalPixels++;

									// why waste resources..cut out as soon as we reach required number
									if ( totalPixels >= MinimumSignaturePixels )
										break;
								}
							}
						}
					}

					// testing time
					if ( totalPixels < MinimumSignaturePixels )
					{
						// Shows the counted and required totals, for example 120 against 250, and
						// returns without storing anything. The activity stays open so the signer
						// can add strokes.
						AlertDialog.Builder alert = new AlertDialog.Builder ( this )
							.SetMessage ( String.Format ( GetString ( Resource.String.SignatureNotBigEnough ), totalPixels.ToString (), MinimumSignaturePixels.ToString () ) )
							.SetCancelable ( false )
							.SetPositiveButton ( Resource.String.OK, ( alertDialogSender, alertDialogEventArgs ) => { return; } );

						Dialog dialog = alert.Create ();
						dialog.Show ();

						return;
					}
				}

				// create our byte array
				System.IO.MemoryStream ms = new System.IO.MemoryStream ();
				// PNG is lossless, so the quality argument has no effect on the image.
				bitMap.Compress ( Android.Graphics.Bitmap.CompressFormat.Png, 100, ms );

				// Destination order: plain signature (post-receipt or invoice header), then
				// survey, then creep test, then vehicle inspection.
				if ( isVehicleInspection == -1 && isSurvey == -1 && isCreepTest == -1 )
				{
					if ( isPostReceiptSignature )
					{
						// store it and close our activity
						DataAccess.TodaysRouteSettings.SignaturePostReceipt = ms.ToArray ();
					}
					else
					{
						// store it and close our activity
						QuickEntryInvoice.Instance.CustomerInvoice.Header.DriverSignature = ms.ToArray ();
					}
				}
				else if ( isSurvey > -1 )
				{
					// In this case, this is NOT a class-level entity, so we want to update it instead of saving
					// Do this with Linq and not the predicate so we get the exact same object
					TransactionSurveyHeader target = DataAccess.TransactionDatabase.Table <TransactionSurveyHeader> ().Where ( find => find.ID == isSurvey ).FirstOrDefault ();
					// If no row matches the ID, the signature is dropped and the activity still
					// finishes with Ok.
					if ( target != null )
					{
						target.Signature = ms.ToArray ();

						// Updating the loaded row writes the signature into the transaction
						// database.
						DataAccess.TransactionDatabase.Update ( target );
					}
				}
				else if ( isCreepTest > -1 )
				{
					// In this case, this is NOT a class-level entity, so we want to update it instead of saving
					// Do this with Linq and not the predicate so we get the exact same object
					TransactionCreepTest target = DataAccess.TransactionDatabase.Table <TransactionCreepTest> ().Where ( find => find.ID == isCreepTest ).FirstOrDefault ();
					if ( target != null )
					{
						target.Signature = ms.ToArray ();

						DataAccess.TransactionDatabase.Update ( target );
					}
				}
				// This will be a vehicle inspection and will be placed into the database settings
				else if ( isVehicleInspection == 0 )
				{
					//Store it into the settings
					DataAccess.TodaysRouteSettings.SignatureMorningVehicleInspection = ms.ToArray ();
				}
				else
				{
					//Store it into the settings
					DataAccess.TodaysRouteSettings.SignatureAfternoonVehicleInspection = ms.ToArray ();
				}

				// Destroy the bitmap
				bitMap.Recycle ();

				// Make sure this shows up next time we try to close down
				DataAccess.Database.Update ( DataAccess.TodaysRouteSettings );

				// Close our activity
				SetResult ( Android.App.Result.Ok );
				// The route settings row is written back in every branch, even when the bytes went
				// to the invoice or a transaction table.
				Finish ();
			}
			catch ( System.Exception ex )
			{
				// Shows the message and stack trace; the result becomes Canceled but the activity
				// stays open for another try.
				Toast.MakeText ( this, ex.Message + " | " + ex.StackTrace, ToastLength.Long ).Show ();
				SetResult ( Android.App.Result.Canceled );
			}
		}

		/// <summary>
		/// Passes a child activity's outcome on as this activity's result, then closes.
		/// </summary>
		protected override void OnActivityResult ( int requestCode, Result resultCode, Android.Content.Intent data )
		{
			base.OnActivityResult ( requestCode, resultCode, data );

			if ( resultCode == Result.Ok )
				SetResult ( Android.App.Result.Ok );
			else
				SetResult ( Android.App.Result.Canceled );

			// Close this application
			Finish ();
		}

		/// <summary>
		/// Backing out reports Canceled so the caller knows no signature was stored.
		/// </summary>
		public override void OnBackPressed ()
		{
			SetResult ( Android.App.Result.Canceled );
			base.OnBackPressed ();
		}
	}
}
