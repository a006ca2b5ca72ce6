/*
 * Loads every CMCTemplate row from the local database once, when the adapter is built, sorted by
 * message type and then by description. Each list row shows the template's description and its
 * message type's description text. The list is not reloaded afterwards, so rows added later appear
 * only in a new adapter.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace SelviZa.Adapter
{
    public class CMCTemplateAdapter : BaseAdapter<CMCTemplate>
    {
        Activity context;

        List<CMCTemplate> templates = new List<CMCTemplate>();

        public CMCTemplateAdapter(Activity context)
        {
            this.context = context;

            templates = DataAccess.Database.Table<CMCTemplate>().OrderBy(d => d.MessageType).ThenBy(d => d.Description).ToList();
        }

        public override CMCTemplate this[int position] => templates[position];

        public override int Count => templates.Count;

        /// <summary>
        /// Every row reports id 0, so callers must find the chosen template by its position or
        /// through the indexer, not by its id.
        /// </summary>
        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.CmcMessageTemplateListItem, null);

            view.FindViewById<TextView>(Resource.Id.templateDescTextView).Text = this.templates[position].Description;
            view.FindViewById<TextView>(Resource.Id.messageTypeTextView).Text = this.templates[position].MessageType.ToDescription();

            return view;
        }
    }
}
