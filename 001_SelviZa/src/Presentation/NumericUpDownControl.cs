using System;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.ComponentModel;
using System.Threading;
using System.Runtime.CompilerServices;

namespace SelviZa.Presentation
{
	/// <summary>
	/// Numeric up down control.
	/// </summary>
	public class NumericUpDownControl : LinearLayout
	{
		#region Private Variables
		//The Button lock objects. (Make sure they are static so they are always the same for this class.
		private static readonly object subLock = new object();
		/// <summary>
		/// Both locks are static, so every instance of this control shares them. Touches on two
		/// separate controls are serialised against each other.
		/// </summary>
		private static readonly object addLock = new object();

		private ImageButton btnSubtract;
		private ImageButton btnAdd;
		private TextView txtValue;
		private decimal value;
		private bool enabled;
		private bool disableButtons;
		private ViewStates visible;
		private bool showAsBlank;
		private decimal previoustValue;
		private bool disableAddButton;
		private bool touchCancelled;

		//The delay between each increment of the adjustment.
		private int repeatDelay = 150;

		//The delay between the button click and the start of the repetitive adjustment.
		private int initialRepeatDelay = 400;
		#endregion

		#region Public Variables

		#region Background Workers

		//Workers for iterating while a button is pressed down.  (Pressing a button calls the worker which adjusts the value.  Releasing the button cancels the worker.)
		private BackgroundWorker SubtractWorker;
		private BackgroundWorker AddWorker;
		#endregion

		#region Events

		//Events
		public event ValueChangedHandler ValueChanged;
		public event ValueClickedHandler ValueClicked;

		#endregion

		#endregion

		#region Public
		public override bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				enabled = value;

				if (btnSubtract == null)
				{
					btnSubtract = FindViewById<ImageButton>(Resource.Id.btnDown);
				}

				if (btnAdd == null)
				{
					btnAdd = FindViewById<ImageButton>(Resource.Id.btnUp);
				}

				if (txtValue == null)
				{
					txtValue = FindViewById<EditText>(Resource.Id.txtValue);
				}

				btnSubtract.Enabled = value;
				btnAdd.Enabled = value;

				txtValue.Enabled = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the buttons are disables.
		/// </summary>
		/// <value><c>true</c> if disable buttons; otherwise, <c>false</c>.</value>
		public bool DisableButtons
		{
			get
			{
				return disableButtons;
			}
			set
			{
				disableButtons = value;

				if (btnSubtract == null)
				{
					btnSubtract = FindViewById<ImageButton>(Resource.Id.btnDown);
				}

				if (btnAdd == null)
				{
					btnAdd = FindViewById<ImageButton>(Resource.Id.btnUp);
				}

				//If the buttons are not disabled allow the buttons to be enabled.
				if (!value)
				{
					btnSubtract.Enabled = enabled;
					btnAdd.Enabled = enabled;
				}
				else
				{
					btnAdd.Enabled = false;
					btnSubtract.Enabled = false;
				}
			}
		}

		public ViewStates Visible
		{
			get
			{
				return visible;
			}
			set
			{
				visible = value;


				if (btnSubtract == null)
				{
					btnSubtract = FindViewById<ImageButton>(Resource.Id.btnDown);
				}

				if (btnAdd == null)
				{
					btnAdd = FindViewById<ImageButton>(Resource.Id.btnUp);
				}

				if (txtValue == null)
				{
					txtValue = FindViewById<EditText>(Resource.Id.txtValue);
				}

				btnSubtract.Visibility = value;
				btnAdd.Visibility = value;

				txtValue.Visibility = value;
			}
		}

		public bool ShowAsBlank
		{
			get
			{
				return showAsBlank;
			}
			set
			{
				showAsBlank = value;

				if (value)
				{
					// Only the text is cleared. The stored value is kept and is shown again when
					// this is set back to false.
					txtValue.SetText("", TextView.BufferType.Normal);
				}
				else
				{
					Value = this.value;
				}
			}
		}
		
		/// <summary>
		/// The maximum value allowed by the control.
		/// </summary>
		decimal maximumValue = new decimal(-727379969, 232, 0, false, 2);

		/// <summary>
		/// Gets or sets the maximum value.
		/// </summary>
		/// <value>The maximum value.</value>
		public decimal MaximumValue
		{
			get
			{
				return maximumValue;
			}
			set
			{
				maximumValue = value;

				//If the new Maximum Value is less than the current value set it to the new Maximum Value.
				if (maximumValue<this.value)
				{
					Value = maximumValue;
				}
			}
		}

		/// <summary>
		/// The minimum value allowed by the control.
		/// </summary>
		decimal minimumValue = new decimal(1215752191, 23, 0, true, 2);

		/// <summary>
		/// Gets or sets the minimum value.
		/// </summary>
		/// <value>The minimum value.</value>
		public decimal MinimumValue
		{
			get
			{
				return minimumValue;
			}
			set
			{
				minimumValue = value;

				//If the new Minimum Value is greater than the current value set it to the new Minimum Value.
				if (minimumValue > this.value)
				{
					Value = minimumValue;
				}
			}
		}

		/// <summary>
		/// The mask used for format the value on the control.  The default mask is #########0.00.
		/// </summary>
		string mask = "#########0.00";

		/// <summary>
		/// Gets or sets the mask.
		/// </summary>
		/// <value>The mask.</value>
		public string Mask
		{
			get
			{
				return mask;
			}
			set
			{
				mask = value;

				// While blank, the new mask is stored but not shown. It takes effect on the next
				// Value set.
				if (!ShowAsBlank)
				{
					try
					{
						//Reformat the value with the new mask.
						txtValue.Text = this.value.ToString(mask);
					}
					catch (Exception ex)
					{
						Console.WriteLine(ex.Message);
						// A mask that fails to format leaves the new mask stored. Every later
						// Value set will fail the same way and show a toast.
						txtValue.Text = "INVALID MASK";
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public decimal Value
		{
			get
			{
				return value;
			}
			set
			{
				//In case we need to cancel and reset the value.
				previoustValue = this.value;

				// While blank, the new value is discarded and the stored value is left unchanged.
				// Only previoustValue moves.
				if (!ShowAsBlank)
				{
					#region Check Value.

					this.value = value;

					//If the new value is greater than the Maximum Value set it to the Maximum Value.
					if (maximumValue < this.value)
					{
						this.value = maximumValue;
					}
					//If the new value is less than the Minimum Value set it to the Minimum Value.
					else if (minimumValue > this.value)
					{
						this.value = minimumValue;
					}

					#endregion

					#region Update String.

					try
					{
						//Set the text of the control. Apply the mask.
						txtValue.SetText(this.value.ToString(mask), TextView.BufferType.Normal);
						// This call is inside the try, so an exception thrown by a ValueChanged
						// handler is also reported in the toast. It does not propagate to the
						// caller.
						ValueChanged?.Invoke((Activity)Context, this.value);
					}
					catch (Exception ex)
					{
						Toast.MakeText(Context, string.Format(Context.GetString(Resource.String.LabelException), ex.Message), ToastLength.Long).Show();
					}

					#endregion
				}
			}
		}

		public bool DisableAddButton
		{
			get
			{
				return disableAddButton;
			}
			set
			{
				disableAddButton = value;

				if (btnAdd == null)
				{
					btnAdd = FindViewById<ImageButton>(Resource.Id.btnUp);
				}

				if (!value)
				{
					btnAdd.Enabled = enabled;
				}
				else
				{
					btnAdd.Enabled = false;
				}
			}
		}
		#endregion

		#region Constructor

		public NumericUpDownControl(Context context) :
			base(context)
		{
			Initialize();

			LayoutInflater.From(context).Inflate(Resource.Layout.NumericUpDown, this);

			LoadViews();
		}

		public NumericUpDownControl(Context context, IAttributeSet attributes) :
			base(context, attributes)
		{
			Initialize();

			LayoutInflater inflater = LayoutInflater.From(context);
			inflater.Inflate(Resource.Layout.NumericUpDown, this);

			LoadViews();
			// Applied after LoadViews because setting Enabled writes to the child buttons and text
			// view.
			LoadCustomAttributes(context, attributes);
		}

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		void Initialize()
		{
			this.Focusable = true;
		}

		/// <summary>
		/// Loads the views and sets up the touch events.
		/// </summary>
		void LoadViews()
		{
			//Gets the elements.
			btnSubtract = FindViewById<ImageButton>(Resource.Id.btnDown);
			btnAdd = FindViewById<ImageButton>(Resource.Id.btnUp);
			txtValue = FindViewById<TextView>(Resource.Id.txtValue);

			btnAdd.Touch += new EventHandler<View.TouchEventArgs>(btnAdd_Touch);

			btnSubtract.Touch += new EventHandler<View.TouchEventArgs>(btnSubract_Touch);

			txtValue.Click += new EventHandler(txtValue_Click);

			//Set the value to display 0.00.
			Value = 0;
		}

		/// <summary>
		/// Loads the custom attributes.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="attributes">Attributes.</param>
		void LoadCustomAttributes(Context context, IAttributeSet attributes)
		{
			var arr = Context.ObtainStyledAttributes(attributes, Resource.Styleable.NumericUpDown);

			//Loop through the attributes but at this point there is only 1.
			for (int i = 0; i < arr.IndexCount; i++)
			{
				//Get the attribute.
				int attr = arr.GetIndex(i);

				//Load the attribute onto the control.
				if (attr == Resource.Styleable.NumericUpDown_calc_numeric_updown_enable)
				{
					bool enabled = arr.GetBoolean(i, true);

					this.Enabled = enabled;
				}

			}
			//Finish obtaining the attributes.
			arr.Recycle();
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Set the gravity of the text in the numeric up down control.
		/// </summary>
		/// <param name="gravity">Gravity.</param>
		public override void SetGravity(GravityFlags gravity)
		{
			txtValue.Gravity = gravity;
		}

		/// <summary>
		/// Cancels the touch.
		/// </summary>
		public void CancelTouch()
		{
			bool running = false;

			if (SubtractWorker != null)
			{
				running = true;
				touchCancelled = true;
				SubtractWorker.CancelAsync();
			}

			if (AddWorker != null)
			{
				running = true;
				touchCancelled = true;
				AddWorker.CancelAsync();
			}

			// Cancelling makes the worker loop stop, and the worker's finally block then skips
			// its own Value update so this restore is kept.
			if (running)
			{
				// A hold changes only the shown text, so the field still holds the value from
				// before the hold, and the setter shows it again. (previoustValue is the value
				// before the last change, not before this hold.)
				Value = value;
			}
		}
		#endregion

		#region Private Methods

		void btnSubract_Touch(object sender, View.TouchEventArgs e)
		{
			lock (subLock)
			{
				//Get the button press type.
				switch (e.Event.Action)
				{
						//Started Press  (Press and hold down.)
					case MotionEventActions.Down:
						// A second Down while the worker is still running is ignored, so only one
						// counting worker runs per button.
						if (SubtractWorker != null && SubtractWorker.IsBusy)
						{
							break;
						}

						// The first press on a blank control only reveals it at zero. Counting
						// starts on the next press.
						if (ShowAsBlank)
						{
							ShowAsBlank = false;
							Value = 0;
							break;
						}

						//Create a new background worker for pressing and holding the button.
						SubtractWorker = new BackgroundWorker();

						//Call the DoWork method when the background worker runs.
						SubtractWorker.DoWork += new DoWorkEventHandler(SubtractWorker_DoWork);

						//Set up the background worker.
						SubtractWorker.WorkerReportsProgress = false;

						//Allow the worked to be cancelled.
						SubtractWorker.WorkerSupportsCancellation = true;

						//Begin decrementing the value.
						touchCancelled = false;
						SubtractWorker.RunWorkerAsync();
						break;
						//Ended Press (Release the button.)
					case MotionEventActions.Cancel:
					case MotionEventActions.Up:
						//Cancel the SubtractWorker.
						if (SubtractWorker != null && SubtractWorker.IsBusy)
						{
							SubtractWorker.CancelAsync();

							//Wait for the cancel to complete  (Wait for the worker thread to cancel.  The UI thread will be unfrozen.
							for (int i = 250, il = 0; SubtractWorker != null && il < i; il += 25)
							{
								Thread.Sleep(25);
							}
						}

						break;
				}
			}
		}

		/// <summary>
		/// Called when the SubtractWorker runs.  (Decrements the value.)
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		void SubtractWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			DecrementValue();
		}

		void btnAdd_Touch(object sender, View.TouchEventArgs e)
		{
			lock (addLock)
			{
				//Get the button press type.
				switch (e.Event.Action)
				{
						//Started Press  (Press and hold down.)
					case MotionEventActions.Down:
						// A second Down while the worker is still running is ignored, so only one
						// counting worker runs per button.
						if (AddWorker != null && AddWorker.IsBusy)
						{
							break;
						}

						// The first press on a blank control only reveals it at zero. Counting
						// starts on the next press.
						if (ShowAsBlank)
						{
							ShowAsBlank = false;
							Value = 0;
							break;
						}

						//Create a new background worker for pressing and holding the button.
						AddWorker = new BackgroundWorker();

						//Call the DoWork method when the background worker runs.
						AddWorker.DoWork += new DoWorkEventHandler(AddWorker_DoWork);

						//Set up the background worker.
						AddWorker.WorkerReportsProgress = false;

						//Allow the worked to be cancelled.
						AddWorker.WorkerSupportsCancellation = true;

						//Begin increment the value.
						touchCancelled = false;
						AddWorker.RunWorkerAsync();
						break;
						//Ended Press (Release the button.)
					case MotionEventActions.Cancel:
					case MotionEventActions.Up:
						//Cancel the AddWorker.
						if (AddWorker != null && AddWorker.IsBusy)
						{
							AddWorker.CancelAsync();

							//Wait for the cancel to complete  (Wait for the worker thread to cancel.  The UI thread will be unfrozen.)
							for (int i = 250, il = 0; AddWorker != null && il < i; il += 25)
							{
								Thread.Sleep(25);
							}
						}

						break;
				}
			}
		}

		/// <summary>
		/// Called when the AddWorker runs.  Increments the value.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		void AddWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			IncrememntValue();
		}

		/// <summary>
		/// Decrements the value.
		/// </summary>
		void DecrementValue()
		{
			//Cast the Context as an Activity.
			Activity activity = Context as Activity;

			//Get the current value.
			decimal displayValue = Value;

			try
			{
				// The first step is immediate, the second follows after 400 ms, and later steps
				// come every 150 ms. Holding for 1 s gives steps at 0, 400, 550, 700, 850 and 1000
				// ms.
				int dly = initialRepeatDelay;

				//Check if the user released the button yet, if not continue.
				while (!SubtractWorker.CancellationPending)
				{
					//Update the value each time through the loop.
					displayValue--;

					if (activity != null)
					{
						activity.RunOnUiThread(() =>
						{
							txtValue.SetText(displayValue.ToString(mask), TextView.BufferType.Normal);
						});
					}
					else
					{
						txtValue.SetText(displayValue.ToString(mask), TextView.BufferType.Normal);
					}

					//Wait for the specified delay before looping again.
					for (var n = 0; n < dly && !SubtractWorker.CancellationPending; n += 25)
					{
						System.Threading.Thread.Sleep(25);
					}

					//After the first time through we set the delay to a lower value so the user can count down quickly.
					dly = repeatDelay;
				}
			}
			finally
			{
				// Always runs; unless CancelTouch was called, the clamped final value and
				// ValueChanged are applied once per hold.
				if (activity != null)
				{
					activity.RunOnUiThread(() =>
					{
						//Update the true value of the control.
						if (!touchCancelled)
							Value = displayValue;
					});
				}
				else
				{
					//Update the true value of the control.
					if (!touchCancelled)
						Value = displayValue;
				}

				SubtractWorker.Dispose();
				// Clearing the field ends the wait loop in the Up handler.
				SubtractWorker = null;
			}
		}

		/// <summary>
		/// Increments the value.
		/// </summary>
		void IncrememntValue()
		{
			//Cast the Context as an Activity.
			Activity activity = Context as Activity;

			//Get the current value.
			decimal displayValue = Value;

			try
			{
				// The first step is immediate, the second follows after 400 ms, and later steps
				// come every 150 ms.
				int dly = initialRepeatDelay;

				//Check if the user released the button yet, if not continue.
				while (!AddWorker.CancellationPending)
				{
					//Update the value each time through the loop.
					displayValue++;

					if (activity != null)
					{
						activity.RunOnUiThread(() =>
						{
							txtValue.SetText(displayValue.ToString(mask), TextView.BufferType.Normal);
						});
					}
					else
					{
						txtValue.SetText(displayValue.ToString(mask), TextView.BufferType.Normal);
					}

					//Wait for the specified delay before looping again.
					int x = 0;
					const int sleepTime = 25;

					while (x < dly && !AddWorker.CancellationPending)
					{
						System.Threading.Thread.Sleep(sleepTime);

						x += sleepTime;
					}

					//After the first time through we set the delay to a lower value so the user can count up quickly.
					dly = repeatDelay;
				}
			}
			finally
			{
				if (activity != null)
				{
					activity.RunOnUiThread(() =>
					{
						//Update the true value of the control.
						if (!touchCancelled)
							Value = displayValue;
					});
				}
				else
				{
					//Update the true value of the control.
					if (!touchCancelled)
						Value = displayValue;
				}

				AddWorker.Dispose();
				// Clearing the field ends the wait loop in the Up handler.
				AddWorker = null;
			}
		}

		/// <summary>
		/// Handles the Click event of the txtValue control.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		void txtValue_Click(object sender, EventArgs e)
		{
			//If an elemetn attempts to handle the click event pass it along.  Otherwise show a message that says the value can not be changed.
			if (ValueClicked != null)
			{
				//If the user clicks on the current value and we are showing a blank number then show the value.
				if (ShowAsBlank)
				{
					ShowAsBlank = false;
				}

				ValueClicked((Activity)Context, value);
			}
			else
			{
				Toast.MakeText(Context, "You may not edit this value.", ToastLength.Long).Show();
			}
		}
		#endregion

		#region Delegates
		/// <summary>
		/// Value changed handler.
		/// </summary>
		public delegate void ValueChangedHandler(Activity activity, decimal value);

		/// <summary>
		/// Value clicked handler.
		/// </summary>
		public delegate void ValueClickedHandler(Activity activity, decimal value);
		#endregion
	}
}
