/*
 * Shows inspection comments as a list, each row pairing a titled label with its comment text. The
 * adapter keeps no list of its own: every call reads the shared static
 * PropaneInspectionActivity.CommentDetailList, so the rows follow whatever that list holds when
 * the view is refreshed.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;

namespace SelviZa.Presentation
{
    public class PropaneInspectionCommentDetail
    {
        /// <summary>
        /// Title holds a string resource id, not text; it is turned into text only when the row is
        /// drawn.
        /// </summary>
        public PropaneInspectionCommentDetail(int title, string comment)
        {
            this.Title = title;
            this.Comment = comment;
        }
        public int Title { get; set; }
        public string Comment { get; set; }
    }
    public class PropaneInspectionCommentAdapter : BaseAdapter<PropaneInspectionCommentDetail>
    {
        private Activity activity;

        public PropaneInspectionCommentAdapter(Activity activity)
        {
            this.activity = activity;
        }

        public override PropaneInspectionCommentDetail this[int position]
        {
            get { return PropaneInspectionActivity.CommentDetailList[position]; }
        }

        public override int Count
        {
            get { return PropaneInspectionActivity.CommentDetailList.Count; }
        }

        public override long GetItemId(int position) { return 0; }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused as is; a new row is inflated without a parent.
            View view = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.PropaneInspectionCommentListItem, null);
            // Colons are stripped from the resolved title, so a resource reading "Leak Check:"
            // shows as "Leak Check".
            view.FindViewById<TextView>(Resource.Id.txtTitle1).Text = activity.GetString(this[position].Title).Replace(":", "");
            view.FindViewById<TextView>(Resource.Id.txtComment).Text = this[position].Comment.Trim();
            return view;
        }
    }
}
