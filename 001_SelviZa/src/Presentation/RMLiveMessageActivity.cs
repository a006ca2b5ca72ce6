/*
 * Shows one live message sent to the driver and lets the driver continue or, when the sender's
 * initials are known, reply. The message text, initials and the message header and detail keys
 * arrive as intent extras. Continue, back and a completed reply all end in Finish, which marks the
 * detail as read and tells RMLive to continue before closing. Replies are typed in
 * InputStringActivity and come back through OnActivityResult.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Utilities;
using System;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/RMLiveMessageActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.PageTitle32)]
    public class RMLiveMessageActivity : MangoMobileActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.Debugging, "RMLiveMessageActivity - OnCreate()");
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.RMLiveMessageActivity);

            string message = Intent.GetStringExtra("Message");
            employeeInitials = Intent.GetStringExtra("EmployeeInitials");
            replyMessageHeaderKey = Intent.GetStringExtra("HeaderKey");
            messageDetailKey = Intent.GetStringExtra("DetailKey");

            TextView messageInput = FindViewById<TextView>(Resource.Id.txtMessage);
            // Example: message "Load ready" with initials "JK" shows the message, a line break,
            // then "- JK"; with no initials only the message shows.
            messageInput.Text = message + (string.IsNullOrWhiteSpace(employeeInitials) ? "" : System.Environment.NewLine + "- " + employeeInitials);

            ImageButton btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
            btnContinue.Click += RMLiveMessageActivity_ContinueClick;

            ImageButton btnReply = FindViewById<ImageButton>(Resource.Id.btnReply);
            // Both the Reply button's visibility and its click handler depend on initials being
            // present.
            btnReply.Visibility = string.IsNullOrWhiteSpace(employeeInitials) ? ViewStates.Invisible : ViewStates.Visible;

            if (string.IsNullOrWhiteSpace(employeeInitials) == false)
            {
                btnReply.Click += RMLiveMessageActivity_ReplyClick;
            }
        }

        public override void Finish()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.Debugging, "RMLiveMessageActivity - Finish()");
            // Runs on every close, so a message counts as read whichever way the screen is left.
            RMLive.RMLiveMessageMarkAsRead(messageDetailKey);
            RMLive.Continue();
            base.Finish();
        }

        private void RMLiveMessageActivity_ContinueClick(object sender, EventArgs e)
        {
            Finish();
        }

        private void RMLiveMessageActivity_ReplyClick(object sender, EventArgs e)
        {
            // The request code is the reply button's id, which OnActivityResult checks. Input is
            // capped at replyMessageCharacterLimit (250) characters of plain text.
            InputStringActivity.GetString(this, Resource.Id.btnReply, Resource.String.RMLiveReplyMessageText, replyMessageCharacterLimit, false, false, "", true, InputTypes.ClassText);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == Resource.Id.btnReply && resultCode == Result.Ok)
            {
                string messageText = data.GetStringExtra("Input");
                // The reply goes to RMLive before the blank check; only the local copy below is
                // skipped when the text is blank.
                RMLive.RMLiveMessageReply(replyMessageHeaderKey, employeeInitials, messageText);

                if (string.IsNullOrWhiteSpace(messageText) == false)
                {
                    // Saves a local copy of the sent reply with an empty DetailKey, stamped with
                    // the current time and marked as sent by the driver.
                    MDMMessagingDetail detail = new MDMMessagingDetail { DetailKey = "", HeaderKey = replyMessageHeaderKey, EmployeeInitials = employeeInitials, MessageText = messageText, MessageTime = DateHelper.CurrentTime, SentBy = MessageSentBy.Driver };
                    DataAccess.Database.Insert(detail);
                }
                // Only an Ok reply result closes the screen; any other result leaves the message
                // open.
                Finish();
            }
        }

        public override void OnBackPressed()
        {
            this.Finish();
        }
        private const int replyMessageCharacterLimit = 250;
        private ILogging logging = Logging.SetupLogging();
        string employeeInitials = "";
        string replyMessageHeaderKey = "";
        string messageDetailKey = "";
    }
}
