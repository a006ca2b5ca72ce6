/*
 * Lists message conversations from the local MDMMessagingDetail table, one row per HeaderKey
 * summarised by its latest message, and shows one conversation in full so the driver can reply.
 * Tapping a row passes its HeaderKey as the "HeaderKey" intent extra to MessageDetailActivity,
 * which loads that conversation's rows from the database. Both screens reload in OnRestart, so
 * returning to a screen shows rows added elsewhere. A reply is inserted locally, appended to the
 * on-screen text, queued as a TransactionRMLiveResponse in the transaction database, and then
 * RMLive.Process is called.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using SelviZa.Common.DataLayer.Utility;
using System.Collections.Generic;
using System.Linq;
using Java.Util;
using System;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using Android.Views;
using Android.Content.PM;

namespace SelviZa.Presentation
{
	[Activity(Label = "@string/MessagingActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	[MangoMobileActivity(TitleResourceId = Resource.String.MessagingActivity)]
	public class MessagingActivity : MangoMobileActivity
	{
		ListView messageListView;
		MessageHeaderAdapter messageAdapter;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			//Assign the layout to the view.
			SetContentView(Resource.Layout.Messaging);

			//Setup the message list.
			this.messageListView = FindViewById<ListView>(Resource.Id.list_messages);
			this.messageListView.ItemClick += this.messageListView_ItemClick;
			this.messageListView.ChoiceMode = ChoiceMode.Single;
			this.messageListView.SetSelector(Resource.Color.list_selector);

			//Load the record list.
			LoadMessageList();
		}

		private void LoadMessageList()
		{
			// Each group's LastMessageSent is its largest MessageTime, while sender and text come
			// from its newest row; for rows at 09:00 from Employee and 10:30 from Driver, the item
			// shows 10:30 and Driver. EmployeeInitials is taken from the group's first row.
			List<MessageHeaderListItem> messageHeaderListItems = (from d in DataAccess.Database.Table<MDMMessagingDetail>().GroupBy(d => d.HeaderKey)
							select new MessageHeaderListItem()
							{
								HeaderKey = d.Key,
								EmployeeInitials = d.First().EmployeeInitials,
								LastMessageSent = d.Max(t => t.MessageTime),
								LastMessageSentBy = d.OrderByDescending(t => t.MessageTime).First().SentBy,
								LastMessageText = d.OrderByDescending(t => t.MessageTime).First().MessageText
							}).ToList();


			this.messageAdapter = new MessageHeaderAdapter(this, messageHeaderListItems);
			// Replacing the adapter on every load lets OnRestart show new conversations and new
			// last messages.
			this.messageListView.Adapter = this.messageAdapter;
		}

		private void messageListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// Only non-negative positions are looked up in the adapter.
			if (e.Position > -1)
			{
				MessageHeaderListItem selectedMessage = this.messageAdapter[e.Position];

				Android.Content.Intent messageDetailActivity = new Android.Content.Intent(this, typeof(MessageDetailActivity));
				// The detail screen finds its conversation only through this extra.
				messageDetailActivity.PutExtra("HeaderKey", selectedMessage.HeaderKey);
				this.StartActivity(messageDetailActivity);
			}
		}

		protected override void OnRestart()
		{
			base.OnRestart();
			// Reloading here makes a reply sent on the detail screen appear as the row's last
			// message after returning.
			LoadMessageList();
		}
	}

	public class MessageHeaderListItem
	{
		public string HeaderKey { get; set; } = "";
		public string EmployeeInitials { get; set; } = "";
		public MessageSentBy LastMessageSentBy { get; set; }
		public string LastMessageText { get; set; } = "";
		/// <summary>
		/// Defaults to midnight of the current day when a value is not set.
		/// </summary>
		public DateTime LastMessageSent { get; set; } = DateTime.Today;
	}

	[Activity(Label = "@string/MessagingActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	[MangoMobileActivity(TitleResourceId = Resource.String.MessagingActivity)]
	public class MessageDetailActivity : MangoMobileActivity
	{
		string messageEmployee = "";
		string driver = "";
		string headerKey = "";
		TextView txtMessages;
		EditText txtSendMessage;
		ImageButton btnSendMessage;
		ScrollView scrollMessages;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			//Assign the layout to the view.
			SetContentView(Resource.Layout.MessageDetail);

			//Get values from the intent.
			this.headerKey = Intent.GetStringExtra("HeaderKey");
			// These initials label every message whose SentBy is not Employee.
			this.driver = DataAccess.TodaysRouteSettings.DriverEmployeeInitials;

			//Setup the screen.
			this.txtMessages = FindViewById<TextView>(Resource.Id.messageTexts);
			this.txtSendMessage = FindViewById<EditText>(Resource.Id.txtSendMessage);
			this.btnSendMessage = FindViewById<ImageButton>(Resource.Id.btnSendMessage);
			this.scrollMessages = FindViewById<ScrollView>(Resource.Id.scrollMessages);

			//Setup Events
			this.btnSendMessage.Click += btnSendMessage_Click;

			//Load the message detail.
			LoadMessages();
		}

		private void LoadMessages()
		{
			// Rows are sorted ascending by time so the text reads oldest first; an empty result
			// makes the following First call throw.
			List<MDMMessagingDetail> mDMMessagingDetails = DataAccess.Database.Table<MDMMessagingDetail>().Where(d => d.HeaderKey == this.headerKey).OrderBy(d => d.MessageTime).ToList();

			//Get the employee for the messages.
			this.messageEmployee = mDMMessagingDetails.First().EmployeeInitials;

			//Clear the message text.
			this.txtMessages.Text = "";

			// The text box was cleared just before, so a reload rebuilds the whole conversation
			// rather than adding to it.
			foreach (MDMMessagingDetail message in mDMMessagingDetails)
			{
				AppendMessage(message);
			}
		}

		private void AppendMessage(MDMMessagingDetail message)
		{
			// Messages are separated by a blank line and formatted as initials, time and text, for
			// example "AB (14:05) - On my way"; the separator is skipped for the first message.
			this.txtMessages.Text += (this.txtMessages.Text == "" ? "" : "\n\n") + (message.SentBy == MessageSentBy.Employee ? messageEmployee : driver) + " (" + message.MessageTime.ToString("HH:mm") + ") - " + message.MessageText;

			// The scroll is posted to the view's queue rather than run directly, so it runs after
			// the text change has been handled and can reach the new bottom.
			this.scrollMessages.Post(new Java.Lang.Runnable(scroll));
		}

		private void btnSendMessage_Click(object sender, EventArgs e)
		{
			//Save to Messages.
			MDMMessagingDetail mDMMessagingDetail = new MDMMessagingDetail()
			{
				DetailKey = "",
				HeaderKey = this.headerKey,
				EmployeeInitials = this.messageEmployee,
				MessageText = this.txtSendMessage.Text,
				MessageTime = DateHelper.CurrentTime,
				SentBy = MessageSentBy.Driver
			};

			// The message is stored locally before it is shown or queued for sending.
			DataAccess.Database.Insert(mDMMessagingDetail);

			//Add new message to message list items.
			AppendMessage(mDMMessagingDetail);

			// Cleared only after the text has been copied into the saved message.
			this.txtSendMessage.Text = "";

			//Save the message to the transaction database and run RMLive.Process
			using (MangoDatabase transactionDatabase = new MangoDatabase(DataAccess.TransactionDatabaseFilePath, MangoDatabase.DatabaseType.Transaction, false))
			{
				// Queued with zero attempts; the Data field joins the initials and text with a pipe,
				// so a pipe inside the text also ends up in the payload.
				TransactionRMLiveResponse messageToSend = new TransactionRMLiveResponse();
				messageToSend.Attempts = 0;
				messageToSend.Data = $"{this.messageEmployee}|{mDMMessagingDetail.MessageText}";
				messageToSend.Date = DateHelper.CurrentTime;
				// Named after the conversation's header key with a .msg suffix.
				messageToSend.FileName = $"{this.headerKey}.msg";
				messageToSend.RMLiveResponse = Data.Enum.RMLiveResponse.Message;
				transactionDatabase.Insert(messageToSend);
			}

			// Called after the using block, so the transaction database has been disposed before
			// processing starts.
			Utilities.RMLive.Process();
		}

		private void scroll()
		{
			this.scrollMessages.FullScroll(FocusSearchDirection.Down);
		}

		protected override void OnRestart()
		{
			base.OnRestart();
			// Reloads the whole conversation to pick up rows added while the screen was stopped.
			LoadMessages();
		}
	}
}
