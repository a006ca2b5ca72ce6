/*
 * Defines the Android fragments that make up the driver-instructions screen for one customer stop.
 * Every fragment inflates a layout and fills a stop header (client ID, stop number, name, address
 * lines, phones) from the static DriverInstructionsActivity.CustomerStop and DeliveryOrder, so
 * those must be set before any fragment view is created. When CustomerStop is null, the inflated
 * layout is returned without any data. Most fragments also enable or disable the host activity's
 * btnMenu button when created, so the last fragment created decides that button's state. Stops can
 * be shown for address editing, directions, site instructions, alert messages with stop flags,
 * note editing, or opening hours with per-day delivery times.
 */
using System;
using System.Linq;
using Android;
using MRes = SelviZa.Resource;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Data.Data;
using SelviZa.Data.Enum;
using SelviZa.Presentation;
using SelviZa.BusinessLayer;
using Environment = System.Environment;
using Enum = System.Enum;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Adapter;

namespace SelviZa.Presentation
{
	#region DeliveryAddressFragment
	/// <summary>
	/// Lets the driver see and edit a stop's delivery address. The fields are prefilled from a
	/// saved address change when one exists, otherwise from the stop itself.
	/// </summary>
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class DeliveryAddressFragment : Android.App.Fragment
	{
		/// <summary>
		/// Holds the inflated view so SetControls can reach the edit fields later. It is null until
		/// OnCreateView has run.
		/// </summary>
		View view;
		/// <summary>
		/// These public edit fields are assigned only when CustomerStop is non-null, so they stay
		/// null if the view was built without a stop.
		/// </summary>
		public EditText txtName;
		public EditText txtAddress1;
		public EditText txtAddress2;
		public EditText txtCity;
		public EditText txtState;
		public EditText txtZIP;
		public EditText txtEmailAddress;

		/// <summary>
		/// Looks each field up by id on the stored view rather than through the public fields.
		/// Calling it before OnCreateView does nothing because of the early return.
		/// </summary>
		public void SetControls(bool enabled)
		{
			if (view == null)
				return;

			view.FindViewById<EditText>(Resource.Id.txtNewName).Enabled = enabled;
			view.FindViewById<EditText>(Resource.Id.txtNewAddress1).Enabled = enabled;
			view.FindViewById<EditText>(Resource.Id.txtNewAddress2).Enabled = enabled;
			view.FindViewById<EditText>(Resource.Id.txtNewCity).Enabled = enabled;
			view.FindViewById<EditText>(Resource.Id.txtNewState).Enabled = enabled;
			view.FindViewById<EditText>(Resource.Id.txtNewZIP).Enabled = enabled;
			view.FindViewById<EditText>(Resource.Id.txtNewEmail).Enabled = enabled;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			// attachToRoot is false because the fragment framework attaches the returned view to
			// the container itself.
			view = inflater.Inflate(Resource.Layout.FragmentDeliveryAddress, container, false);

			// Other fragments disable this button when they are shown, so this fragment enables it
			// again each time its view is created.
			Activity.FindViewById<ImageButton>(Resource.Id.btnMenu).Enabled = true;

			if (DriverInstructionsActivity.CustomerStop != null)
			{
				// The header text is the localized label, one space, then the value; the same
				// pattern is used for the stop number and phone.
				view.FindViewById<TextView>(Resource.Id.lblClientID).Text = GetString(MRes.String.genericClientID) + " " + DriverInstructionsActivity.CustomerStop.AccountNumber;
				view.FindViewById<TextView>(Resource.Id.txtStopNumber).Text = GetString(MRes.String.genericStopNumber) + " " + DriverInstructionsActivity.CustomerStop.StopNumber;

				view.FindViewById<TextView>(Resource.Id.txtStopName).Text = DriverInstructionsActivity.CustomerStop.Name;

				// An empty address line hides its TextView instead of leaving a blank row.
				// Address2 is handled the same way below.
				if (DriverInstructionsActivity.CustomerStop.Address1.Length > 0)
					view.FindViewById<TextView>(Resource.Id.txtStopAddress1).Text = DriverInstructionsActivity.CustomerStop.Address1;
				else
					view.FindViewById<TextView>(Resource.Id.txtStopAddress1).Visibility = ViewStates.Gone;

				if (DriverInstructionsActivity.CustomerStop.Address2.Length > 0)
					view.FindViewById<TextView>(Resource.Id.txtStopAddress2).Text = DriverInstructionsActivity.CustomerStop.Address2;
				else
					view.FindViewById<TextView>(Resource.Id.txtStopAddress2).Visibility = ViewStates.Gone;

				view.FindViewById<TextView>(Resource.Id.txtStopPhone).Text = GetString(MRes.String.genericPhone) + " " + DriverInstructionsActivity.CustomerStop.Phone;

				// The extra phone list appears only when there is a delivery order and its
				// PhoneNumbers is not null, empty or whitespace. In every other case the row is
				// hidden.
				if (DriverInstructionsActivity.DeliveryOrder != null && !string.IsNullOrWhiteSpace(DriverInstructionsActivity.DeliveryOrder.PhoneNumbers))
					view.FindViewById<TextView>(Resource.Id.txtStopPhoneList).Text = GetString(MRes.String.orderPhoneNumbers) + " " + DriverInstructionsActivity.DeliveryOrder.PhoneNumbers;
				else
					view.FindViewById<TextView>(Resource.Id.txtStopPhoneList).Visibility = ViewStates.Gone;

				txtName = view.FindViewById<EditText>(Resource.Id.txtNewName);
				txtAddress1 = view.FindViewById<EditText>(Resource.Id.txtNewAddress1);
				txtAddress2 = view.FindViewById<EditText>(Resource.Id.txtNewAddress2);
				txtCity = view.FindViewById<EditText>(Resource.Id.txtNewCity);
				txtState = view.FindViewById<EditText>(Resource.Id.txtNewState);
				txtZIP = view.FindViewById<EditText>(Resource.Id.txtNewZIP);
				txtEmailAddress = view.FindViewById<EditText>(Resource.Id.txtNewEmail);

				// These values from the stop are the defaults. A saved address found below
				// replaces all seven of them together.
				var name = DriverInstructionsActivity.CustomerStop.Name;
				var address1 = DriverInstructionsActivity.CustomerStop.Address1;
				var address2 = DriverInstructionsActivity.CustomerStop.Address2;
				var city = DriverInstructionsActivity.CustomerStop.City;
				var state = DriverInstructionsActivity.CustomerStop.State;
				var zip = DriverInstructionsActivity.CustomerStop.ZIP;
				var email = DriverInstructionsActivity.CustomerStop.EmailAddress;

				//Look at the RouteId so we can display address changes even if the delivery order was not created yet.
				var address = DataAccess.TransactionDatabase.Find<TransactionDeliveryAddress>(data => data.RouteId == DriverInstructionsActivity.CustomerStop.RouteId);

				// When a saved address exists, every field is taken from it, including fields
				// saved as empty. The stop's original values are not mixed back in.
				if (address != null)
				{
					name = address.Name;
					address1 = address.Address1;
					address2 = address.Address2;
					city = address.City;
					state = address.State;
					zip = address.ZIP;
					email = address.EmailAddress;
				}

				txtName.Text = name;
				txtAddress1.Text = address1;
				txtAddress2.Text = address2;
				txtCity.Text = city;
				txtState.Text = state;
				txtZIP.Text = zip;
				txtEmailAddress.Text = email;

				// A menu-button tag of exactly "VIEW" makes the form read-only. For example, tag
				// "VIEW" leads to SetControls(false), and any other tag text enables editing.
				SetControls(Activity.FindViewById<ImageButton>(Resource.Id.btnMenu).Tag.ToString() != "VIEW");
			}

			return view;

		}
	}
	#endregion

	#region DirectionsFragment

	/// <summary>
	/// Shows the stop header together with the driver directions, which are prefixed by an optional
	/// map code and key number.
	/// </summary>
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class DirectionsFragment : Android.App.Fragment
	{
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			// Directions, Instructions, Messages and OpenHours all share the
			// FragmentDriverInstructions layout and differ mainly in what goes into
			// txtAdditionalInfo.
			View view = inflater.Inflate(MRes.Layout.FragmentDriverInstructions, container, false);

			Activity.FindViewById<ImageButton>(Resource.Id.btnMenu).Enabled = true;

			if (DriverInstructionsActivity.CustomerStop != null)
			{
				var txtMessage = view.FindViewById<TextView>(Resource.Id.txtAdditionalInfo);
				// Each optional prefix line is added only if its value is not blank. For example,
				// map code "12B" with a blank key number gives the map-code label, " 12B", a
				// newline, then the directions text. The key number line uses ": " as its
				// separator instead of a plain space.
				txtMessage.Text = (string.IsNullOrWhiteSpace(DriverInstructionsActivity.CustomerStop.MapCode) ? "" : GetString(MRes.String.genericMapCode) + " " + DriverInstructionsActivity.CustomerStop.MapCode + Environment.NewLine) +
						(string.IsNullOrWhiteSpace(DriverInstructionsActivity.CustomerStop.KeyNumber) ? "" : GetString(MRes.String.genericKeyNumber) + ": " + DriverInstructionsActivity.CustomerStop.KeyNumber + Environment.NewLine) +
						DriverInstructionsActivity.CustomerStop.DriverDirections;

				view.FindViewById<TextView>(Resource.Id.lblClientID).Text = GetString(MRes.String.genericClientID) + " " + DriverInstructionsActivity.CustomerStop.AccountNumber;
				view.FindViewById<TextView>(Resource.Id.txtStopNumber).Text = GetString(MRes.String.genericStopNumber) + " " + DriverInstructionsActivity.CustomerStop.StopNumber;

				view.FindViewById<TextView>(Resource.Id.txtStopName).Text = DriverInstructionsActivity.CustomerStop.Name;

				if (DriverInstructionsActivity.CustomerStop.Address1.Length > 0)
					view.FindViewById<TextView>(Resource.Id.txtStopAddress1).Text = DriverInstructionsActivity.CustomerStop.Address1;
				else
					view.FindViewById<TextView>(Resource.Id.txtStopAddress1).Visibility = ViewStates.Gone;

				if (DriverInstructionsActivity.CustomerStop.Address2.Length > 0)
					view.FindViewById<TextView>(Resource.Id.txtStopAddress2).Text = DriverInstructionsActivity.CustomerStop.Address2;
				else
					view.FindViewById<TextView>(Resource.Id.txtStopAddress2).Visibility = ViewStates.Gone;

				view.FindViewById<TextView>(Resource.Id.txtStopPhone).Text = GetString(MRes.String.genericPhone) + " " + DriverInstructionsActivity.CustomerStop.Phone;

				if (DriverInstructionsActivity.DeliveryOrder != null && !string.IsNullOrWhiteSpace(DriverInstructionsActivity.DeliveryOrder.PhoneNumbers))
					view.FindViewById<TextView>(Resource.Id.txtStopPhoneList).Text = GetString(MRes.String.orderPhoneNumbers) + " " + DriverInstructionsActivity.DeliveryOrder.PhoneNumbers;
				else
					view.FindViewById<TextView>(Resource.Id.txtStopPhoneList).Visibility = ViewStates.Gone;
			}

			return view;
		}
	}

    #endregion

    #region InstructionsFragment

	/// <summary>
	/// Shows the stop header together with the stop's site instructions.
	/// </summary>
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class InstructionsFragment : Android.App.Fragment
	{
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			View view = inflater.Inflate(MRes.Layout.FragmentDriverInstructions, container, false);

			Activity.FindViewById<ImageButton>(Resource.Id.btnMenu).Enabled = true;

			if (DriverInstructionsActivity.CustomerStop != null)
			{
				var txtMessage = view.FindViewById<TextView>(Resource.Id.txtAdditionalInfo);
				// The site instructions are shown as they are, with no map code or key number
				// lines.
				txtMessage.Text = DriverInstructionsActivity.CustomerStop.SiteInstructions;

				view.FindViewById<TextView>(Resource.Id.lblClientID).Text = GetString(MRes.String.genericClientID) + " " + DriverInstructionsActivity.CustomerStop.AccountNumber;
				view.FindViewById<TextView>(Resource.Id.txtStopNumber).Text = GetString(MRes.String.genericStopNumber) + " " + DriverInstructionsActivity.CustomerStop.StopNumber;

				view.FindViewById<TextView>(Resource.Id.txtStopName).Text = DriverInstructionsActivity.CustomerStop.Name;

				if (DriverInstructionsActivity.CustomerStop.Address1.Length > 0)
					view.FindViewById<TextView>(Resource.Id.txtStopAddress1).Text = DriverInstructionsActivity.CustomerStop.Address1;
				else
					view.FindViewById<TextView>(Resource.Id.txtStopAddress1).Visibility = ViewStates.Gone;

				if (DriverInstructionsActivity.CustomerStop.Address2.Length > 0)
					view.FindViewById<TextView>(Resource.Id.txtStopAddress2).Text = DriverInstructionsActivity.CustomerStop.Address2;
				else
					view.FindViewById<TextView>(Resource.Id.txtStopAddress2).Visibility = ViewStates.Gone;

				view.FindViewById<TextView>(Resource.Id.txtStopPhone).Text = GetString(MRes.String.genericPhone) + " " + DriverInstructionsActivity.CustomerStop.Phone;

				if (DriverInstructionsActivity.DeliveryOrder != null && !string.IsNullOrWhiteSpace(DriverInstructionsActivity.DeliveryOrder.PhoneNumbers))
					view.FindViewById<TextView>(Resource.Id.txtStopPhoneList).Text = GetString(MRes.String.orderPhoneNumbers) + " " + DriverInstructionsActivity.DeliveryOrder.PhoneNumbers;
				else
					view.FindViewById<TextView>(Resource.Id.txtStopPhoneList).Visibility = ViewStates.Gone;
			}

			return view;
		}
	}

	#endregion

	#region MessagesFragment
	/// <summary>
	/// Shows the stop header, the alert message, opening hours, the scheduled time, and an image
	/// for each stop flag that is set.
	/// </summary>
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class MessagesFragment : Android.App.Fragment
	{
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			View view = inflater.Inflate(MRes.Layout.FragmentDriverInstructions, container, false);

			// The menu button is disabled while this fragment is shown. A later Address,
			// Directions or Instructions view turns it back on.
			Activity.FindViewById<ImageButton>(Resource.Id.btnMenu).Enabled = false;

			if (DriverInstructionsActivity.CustomerStop != null)
			{
				var txtMessage = view.FindViewById<TextView>(Resource.Id.txtAdditionalInfo);
				// The message text comes from the static Messages.AlertMessage, not from the stop.
				txtMessage.Text = Messages.AlertMessage;

				view.FindViewById<TextView>(Resource.Id.lblClientID).Text = GetString(MRes.String.genericClientID) + " " + DriverInstructionsActivity.CustomerStop.AccountNumber;
				view.FindViewById<TextView>(Resource.Id.txtStopNumber).Text = GetString(MRes.String.genericStopNumber) + " " + DriverInstructionsActivity.CustomerStop.StopNumber;

				view.FindViewById<TextView>(Resource.Id.txtStopName).Text = DriverInstructionsActivity.CustomerStop.Name;

				if (DriverInstructionsActivity.CustomerStop.Address1.Length > 0)
					view.FindViewById<TextView>(Resource.Id.txtStopAddress1).Text = DriverInstructionsActivity.CustomerStop.Address1;
				else
					view.FindViewById<TextView>(Resource.Id.txtStopAddress1).Visibility = ViewStates.Gone;

				if (DriverInstructionsActivity.CustomerStop.Address2.Length > 0)
					view.FindViewById<TextView>(Resource.Id.txtStopAddress2).Text = DriverInstructionsActivity.CustomerStop.Address2;
				else
					view.FindViewById<TextView>(Resource.Id.txtStopAddress2).Visibility = ViewStates.Gone;

				view.FindViewById<TextView>(Resource.Id.txtStopPhone).Text = GetString(MRes.String.genericPhone) + " " + DriverInstructionsActivity.CustomerStop.Phone;

				if (DriverInstructionsActivity.DeliveryOrder != null && !string.IsNullOrWhiteSpace(DriverInstructionsActivity.DeliveryOrder.PhoneNumbers))
					view.FindViewById<TextView>(Resource.Id.txtStopPhoneList).Text = GetString(MRes.String.orderPhoneNumbers) + " " + DriverInstructionsActivity.DeliveryOrder.PhoneNumbers;
				else
					view.FindViewById<TextView>(Resource.Id.txtStopPhoneList).Visibility = ViewStates.Gone;

				// This uses IsNullOrEmpty, so opening hours made only of whitespace are still
				// shown with their label.
				if (!string.IsNullOrEmpty(DriverInstructionsActivity.CustomerStop.OpenHours))
					view.FindViewById<TextView>(Resource.Id.txtOpenHours).Text = GetString(MRes.String.driverInstrOpenHours) + ": " +
																				DriverInstructionsActivity.CustomerStop.OpenHours;
				else
					view.FindViewById<TextView>(Resource.Id.txtOpenHours).Visibility = ViewStates.Gone;

				// With an order, the time is shown only when ScheduleType is DeliverATime or later
				// in enum order and PromiseTime has a value; otherwise the row is hidden. Without
				// an order, the row is only cleared and stays visible.
				if (DriverInstructionsActivity.DeliveryOrder != null)
				{
					if (DriverInstructionsActivity.DeliveryOrder.ScheduleType >= DeliveryOrderScheduleType.DeliverATime &&
						DriverInstructionsActivity.DeliveryOrder.PromiseTime.HasValue)
					{
						// The pickup word is used only for PickupATime; every other qualifying
						// type uses the delivery word. The time is formatted with
						// ToShortTimeString in the current culture.
						view.FindViewById<TextView>(Resource.Id.txtDeliveryTimes).Text = string.Format(GetString(MRes.String.genericAtTime), DriverInstructionsActivity.DeliveryOrder.ScheduleType == DeliveryOrderScheduleType.PickupATime ? GetString(MRes.String.genericPickup) : GetString(MRes.String.orderDelivery),
																					   DriverInstructionsActivity.DeliveryOrder.PromiseTime.Value.ToShortTimeString());
					}
					else
						view.FindViewById<TextView>(Resource.Id.txtDeliveryTimes).Visibility = ViewStates.Gone;
				}
				else
					view.FindViewById<TextView>(Resource.Id.txtDeliveryTimes).Text = "";

				// StopFlags is tested bit by bit with HasFlag. When it is None, the flags layout
				// keeps its default state from the layout file.
				var flags = DriverInstructionsActivity.CustomerStop.StopFlags;

				if (flags != StopFlags.None)
				{
					// The layout is made visible and emptied first, so it holds only the flag
					// images added below.
					var layout = view.FindViewById<LinearLayout>(MRes.Id.linearlayout_stopflags);
					layout.Visibility = ViewStates.Visible;
					layout.RemoveAllViews();

					// Each of the four flags is drawn only when its configured image setting is
					// non-negative and its bit is set. For example, with Flag1 and Flag3 set but
					// StopFlag3_Image at -1, only the Flag1 image is added.
					if ((int)DataAccess.HandheldClassSettings.StopFlag1_Image > -1 && flags.HasFlag(StopFlags.Flag1))
						AlertMessageActivity.AddFlagImage(layout, DataAccess.HandheldClassSettings.StopFlag1_Image, DataAccess.HandheldClassSettings.StopFlag1_Color, DataAccess.HandheldClassSettings.StopFlag1_Label);

					if ((int)DataAccess.HandheldClassSettings.StopFlag2_Image > -1 && flags.HasFlag(StopFlags.Flag2))
						AlertMessageActivity.AddFlagImage(layout, DataAccess.HandheldClassSettings.StopFlag2_Image, DataAccess.HandheldClassSettings.StopFlag2_Color, DataAccess.HandheldClassSettings.StopFlag2_Label);

					if ((int)DataAccess.HandheldClassSettings.StopFlag3_Image > -1 && flags.HasFlag(StopFlags.Flag3))
						AlertMessageActivity.AddFlagImage(layout, DataAccess.HandheldClassSettings.StopFlag3_Image, DataAccess.HandheldClassSettings.StopFlag3_Color, DataAccess.HandheldClassSettings.StopFlag3_Label);

					if ((int)DataAccess.HandheldClassSettings.StopFlag4_Image > -1 && flags.HasFlag(StopFlags.Flag4))
						AlertMessageActivity.AddFlagImage(layout, DataAccess.HandheldClassSettings.StopFlag4_Image, DataAccess.HandheldClassSettings.StopFlag4_Color, DataAccess.HandheldClassSettings.StopFlag4_Label);
				}
			}

			return view;
		}
	}
	#endregion

	#region DriverInstructionsEditNoteFragment
	/// <summary>
	/// Lets the driver edit one note of the stop; which note depends on CurrentTab.
	/// </summary>
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class DriverInstructionsEditNoteFragment : Android.App.Fragment
	{
		/// <summary>
		/// Assigned only when CustomerStop is non-null. Code that reads the edited text must allow
		/// for it being null.
		/// </summary>
		public EditText txtEdit;
		/// <summary>
		/// Must be set before the view is created, because OnCreateView reads it once. A value of 0
		/// loads DriverDirections, and any other value loads SiteInstructions.
		/// </summary>
		public int CurrentTab;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			var view = inflater.Inflate(MRes.Layout.FragmentDriverInstructionsEdit, container, false);

			if (DriverInstructionsActivity.CustomerStop != null)
			{
				view.FindViewById<TextView>(Resource.Id.lblClientID).Text = GetString(MRes.String.genericClientID) + " " + DriverInstructionsActivity.CustomerStop.AccountNumber;
				view.FindViewById<TextView>(Resource.Id.txtStopNumber).Text = GetString(MRes.String.genericStopNumber) + " " + DriverInstructionsActivity.CustomerStop.StopNumber;

				txtEdit = view.FindViewById<EditText>(MRes.Id.txtEditNote);

				if (CurrentTab == 0)
					txtEdit.Text = DriverInstructionsActivity.CustomerStop.DriverDirections;
				else
					txtEdit.Text = DriverInstructionsActivity.CustomerStop.SiteInstructions;

				// Focus goes to the note field so the keyboard opens straight onto it.
				txtEdit.RequestFocus();

				// This changes the soft-input mode of the whole host window. The setting stays in
				// effect after this fragment is replaced unless other code resets it.
				Activity.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
			}

			return view;
		}
	}

	#endregion

	#region OpenHoursFragment
	/// <summary>
	/// Shows the stop header and opening hours, plus a list of per-day delivery times built from
	/// stored rows and the stop's closed-day flags.
	/// </summary>
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class OpenHoursFragment : Android.App.Fragment
	{
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			View view = inflater.Inflate(MRes.Layout.FragmentDriverInstructions, container, false);

			// The menu button is disabled here, the same as in MessagesFragment.
			Activity.FindViewById<ImageButton>(Resource.Id.btnMenu).Enabled = false;

			if (DriverInstructionsActivity.CustomerStop != null)
			{
				var txtMessage = view.FindViewById<TextView>(Resource.Id.txtAdditionalInfo);
				// The free-text area is hidden because the delivery-times list takes its place.
				txtMessage.Visibility = ViewStates.Gone;

				view.FindViewById<TextView>(Resource.Id.lblClientID).Text = GetString(MRes.String.genericClientID) + " " + DriverInstructionsActivity.CustomerStop.AccountNumber;
				view.FindViewById<TextView>(Resource.Id.txtStopNumber).Text = GetString(MRes.String.genericStopNumber) + " " + DriverInstructionsActivity.CustomerStop.StopNumber;

				view.FindViewById<TextView>(Resource.Id.txtStopName).Text = DriverInstructionsActivity.CustomerStop.Name;

				if (DriverInstructionsActivity.CustomerStop.Address1.Length > 0)
					view.FindViewById<TextView>(Resource.Id.txtStopAddress1).Text = DriverInstructionsActivity.CustomerStop.Address1;
				else
					view.FindViewById<TextView>(Resource.Id.txtStopAddress1).Visibility = ViewStates.Gone;

				if (DriverInstructionsActivity.CustomerStop.Address2.Length > 0)
					view.FindViewById<TextView>(Resource.Id.txtStopAddress2).Text = DriverInstructionsActivity.CustomerStop.Address2;
				else
					view.FindViewById<TextView>(Resource.Id.txtStopAddress2).Visibility = ViewStates.Gone;

				view.FindViewById<TextView>(Resource.Id.txtStopPhone).Text = GetString(MRes.String.genericPhone) + " " + DriverInstructionsActivity.CustomerStop.Phone;

				if (DriverInstructionsActivity.DeliveryOrder != null && !string.IsNullOrWhiteSpace(DriverInstructionsActivity.DeliveryOrder.PhoneNumbers))
					view.FindViewById<TextView>(Resource.Id.txtStopPhoneList).Text = GetString(MRes.String.orderPhoneNumbers) + " " + DriverInstructionsActivity.DeliveryOrder.PhoneNumbers;
				else
					view.FindViewById<TextView>(Resource.Id.txtStopPhoneList).Visibility = ViewStates.Gone;

				if (!string.IsNullOrEmpty(DriverInstructionsActivity.CustomerStop.OpenHours))
					view.FindViewById<TextView>(Resource.Id.txtOpenHours).Text = GetString(MRes.String.driverInstrOpenHours) + ": " +
																				DriverInstructionsActivity.CustomerStop.OpenHours;
				else
					view.FindViewById<TextView>(Resource.Id.txtOpenHours).Visibility = ViewStates.Gone;

				if (DriverInstructionsActivity.DeliveryOrder != null)
				{
					if (DriverInstructionsActivity.DeliveryOrder.ScheduleType >= DeliveryOrderScheduleType.DeliverATime &&
						DriverInstructionsActivity.DeliveryOrder.PromiseTime.HasValue)
					{
						view.FindViewById<TextView>(Resource.Id.txtDeliveryTimes).Text = string.Format(GetString(MRes.String.genericAtTime), DriverInstructionsActivity.DeliveryOrder.ScheduleType == DeliveryOrderScheduleType.PickupATime ? GetString(MRes.String.genericPickup) : GetString(MRes.String.orderDelivery),
																					   DriverInstructionsActivity.DeliveryOrder.PromiseTime.Value.ToShortTimeString());
					}
					else
						view.FindViewById<TextView>(Resource.Id.txtDeliveryTimes).Visibility = ViewStates.Gone;
				}
				else
					view.FindViewById<TextView>(Resource.Id.txtDeliveryTimes).Text = "";

				//Get Open hours from tables
				var times = DataAccess.Database.Table<DeliveryTime>().Where(d => d.CustomerStopID == DriverInstructionsActivity.CustomerStop.ID).ToList();

				//Add in hours using deprecated Closed days
				if (DriverInstructionsActivity.CustomerStop.ClosedSunday)
					times.Add(new DeliveryTime { CustomerStopID = DriverInstructionsActivity.CustomerStop.ID, Closed = true, Day = DayOfWeek.Sunday });

				// Each closed-day flag adds an extra in-memory DeliveryTime marked Closed; these
				// entries are not saved to the database. A day can appear twice if a stored row
				// already exists for it.
				if (DriverInstructionsActivity.CustomerStop.ClosedMonday)
					times.Add(new DeliveryTime { CustomerStopID = DriverInstructionsActivity.CustomerStop.ID, Closed = true, Day = DayOfWeek.Monday });

				if (DriverInstructionsActivity.CustomerStop.ClosedTuesday)
					times.Add(new DeliveryTime { CustomerStopID = DriverInstructionsActivity.CustomerStop.ID, Closed = true, Day = DayOfWeek.Tuesday });

				if (DriverInstructionsActivity.CustomerStop.ClosedWednesday)
					times.Add(new DeliveryTime { CustomerStopID = DriverInstructionsActivity.CustomerStop.ID, Closed = true, Day = DayOfWeek.Wednesday });

				if (DriverInstructionsActivity.CustomerStop.ClosedThursday)
					times.Add(new DeliveryTime { CustomerStopID = DriverInstructionsActivity.CustomerStop.ID, Closed = true, Day = DayOfWeek.Thursday });

				if (DriverInstructionsActivity.CustomerStop.ClosedFriday)
					times.Add(new DeliveryTime { CustomerStopID = DriverInstructionsActivity.CustomerStop.ID, Closed = true, Day = DayOfWeek.Friday });

				if (DriverInstructionsActivity.CustomerStop.ClosedSaturday)
					times.Add(new DeliveryTime { CustomerStopID = DriverInstructionsActivity.CustomerStop.ID, Closed = true, Day = DayOfWeek.Saturday });

				// The list is shown only when at least one entry exists. With no stored rows and
				// no closed days, the ListView keeps its visibility from the layout.
				if (times.Any())
				{
					var listView = view.FindViewById<ListView>(MRes.Id.custStopDelTimesListView);
					listView.Visibility = ViewStates.Visible;
					// The adapter receives the stored rows in query order, followed by closed days
					// from Sunday to Saturday. For example, two stored rows plus ClosedSunday give
					// three entries, with Sunday last.
					listView.Adapter = new CustomerStopDeliveryTimesAdapter(Activity, times);
				}
			}

			return view;
		}
	}
	#endregion
}
