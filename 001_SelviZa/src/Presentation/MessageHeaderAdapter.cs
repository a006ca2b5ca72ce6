/*
 * Binds a list of message header items to Android list rows. The list view asks Count and then
 * GetView for each visible position. GetView reuses or inflates a row layout and fills three text
 * views from the item at that position. Any failure is logged and then rethrown.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Util;

namespace SelviZa.Presentation
{
    public class MessageHeaderAdapter : BaseAdapter<MessageHeaderListItem>
    {
        Activity activity;
        /// <summary>
        /// The caller's list itself is kept, not a copy, so later changes to it show up in Count
        /// and in the rows.
        /// </summary>
        List<MessageHeaderListItem> data;

        public MessageHeaderAdapter(Activity context, List<MessageHeaderListItem> data)
        {
            activity = context;
            this.data = data;
        }

        public override MessageHeaderListItem this[int position]
        {
            get { return (this.data[position]); }
        }

        public override int Count
        {
            get
            {
                return this.data.Count;
            }
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A non-null convertView is a recycled row of this layout, so inflation is skipped and
            // only its text is overwritten.
            var row = convertView;

            try
            {
                //Load the message list layout
                if (row == null)
                {
                    // With attachToRoot false, the parent supplies only layout parameters, and the
                    // list view attaches the row itself.
                    row = this.activity.LayoutInflater.Inflate(Resource.Layout.data_row_msg_list, parent, false);
                }

                //Point to our view controls from the message list layout
                var tvInitials = row.FindViewById<TextView>(Resource.Id.TVCustInitials);
                var tvMsgLastMessage = row.FindViewById<TextView>(Resource.Id.TVMsgLastMessage);
                var tvMsgLastMessageSent = row.FindViewById<TextView>(Resource.Id.TVMsgLastMessageSent);

                //Obtain the current message header using position to set the data on the message list controls

                tvInitials.Text = this.data[position].EmployeeInitials;
                tvMsgLastMessage.Text = this.data[position].LastMessageText;
                // Only the time of day is shown, in the current culture's short format, such as
                // 14:05 or 2:05 PM.
                tvMsgLastMessageSent.Text = this.data[position].LastMessageSent.ToShortTimeString();
            }
            catch (Exception exc)
            {
                Log.Error("SelviZa", "Error loading delivery order reject reasons!  Message = " + exc.Message + " [ " + exc.StackTrace + " ]");
                // A bare throw keeps the original stack trace after logging.
                throw;
            }

            //Return the message header row
            return row;
        }

    }
}
