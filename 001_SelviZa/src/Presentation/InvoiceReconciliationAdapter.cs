/*
 * Feeds an Android list from InvoiceReconciliation.Data rows, each drawn through one shared row
 * layout that holds five sections. The list is kept by reference as given to the constructor, and
 * Count and the indexer read it directly, so the row count and contents follow whatever the list
 * holds when the list view asks. GetView reuses a recycled view when offered one, hides every
 * section, then shows only the one matching the row's Type and fills its text from Column1 to
 * Column3. Any exception while filling a row is logged and shown as a centered long toast.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Android.Util;

namespace SelviZa.Presentation
{
    public class InvoiceReconciliationAdapter : BaseAdapter<InvoiceReconciliation.Data>
    {
        /// <summary>
        /// Rows in display order; position n in the list view is dataList[n].
        /// </summary>
        List<InvoiceReconciliation.Data> dataList;
        /// <summary>
        /// Supplies the LayoutInflater when no recycled view is offered, and the context for the
        /// error toast.
        /// </summary>
        Activity activity;

        public InvoiceReconciliationAdapter(Activity activity, List<InvoiceReconciliation.Data> dataList)
        {
            this.activity = activity;
            this.dataList = dataList;
        }

        public override int Count
        {
            get
            {
                return dataList.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return default(Java.Lang.Object);
        }

        public override InvoiceReconciliation.Data this[int position]
        {
            get
            {
                return dataList[position];
            }
        }

        /// <summary>
        /// The id is just the position, so ids shift whenever rows are inserted or removed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // convertView is a row recycled from another position and may still show a different
            // Type's section; a new view is inflated only when none is offered.
            var view = convertView ?? activity.LayoutInflater.Inflate(
                Resource.Layout.lvinventoryitemdetailscustomertasktimeterms, null);

            try
            {
                // All five sections are hidden first because a recycled view keeps its old
                // visibility; a view last used for a Header row and now reused for an
                // InvoiceDetail row would otherwise show both.
                view.FindViewById<LinearLayout>(Resource.Id.header).Visibility = ViewStates.Gone;
                view.FindViewById<LinearLayout>(Resource.Id.subitemHeader).Visibility = ViewStates.Gone;
                view.FindViewById<LinearLayout>(Resource.Id.reconInvoiceDetail).Visibility = ViewStates.Gone;
                view.FindViewById<LinearLayout>(Resource.Id.reconInvoiceTotal).Visibility = ViewStates.Gone;
                view.FindViewById<LinearLayout>(Resource.Id.reconInvoicePayment).Visibility = ViewStates.Gone;

                // A Type not handled below falls to default and leaves every section hidden,
                // giving a blank row.
                switch (dataList[position].Type)
                {
                    case InvoiceReconciliation.Type.Header:
                        view.FindViewById<LinearLayout>(Resource.Id.header).Visibility = ViewStates.Visible;
                        // Both header lines use localized format strings with the column value as
                        // the only argument.
                        view.FindViewById<TextView>(Resource.Id.headerInfo1).Text = string.Format(view.Context.GetString(Resource.String.InvoiceReconciliation_Header), dataList[position].Column1);
                        view.FindViewById<TextView>(Resource.Id.headerInfo2).Text = string.Format(view.Context.GetString(Resource.String.InvoiceReconciliation_MangoId), dataList[position].Column2);
                        break;

                    case InvoiceReconciliation.Type.SubItem:
                        view.FindViewById<LinearLayout>(Resource.Id.subitemHeader).Visibility = ViewStates.Visible;
                        // The three leading spaces indent sub-item, total and payment labels
                        // beneath their header.
                        view.FindViewById<TextView>(Resource.Id.subitemHeaderNameText).Text = "   " + dataList[position].Column1;
                        break;

                    case InvoiceReconciliation.Type.InvoiceDetail:
                        view.FindViewById<LinearLayout>(Resource.Id.reconInvoiceDetail).Visibility = ViewStates.Visible;
                        view.FindViewById<TextView>(Resource.Id.reconInvoiceDetail_DateText).Text = dataList[position].Column1;
                        view.FindViewById<TextView>(Resource.Id.reconInvoiceDetail_InvoiceText).Text = " - " + dataList[position].Column2;
                        // The localized Amount label is joined with the raw Column3 text, so
                        // "12.50" shows as " <Amount> 12.50".
                        view.FindViewById<TextView>(Resource.Id.reconInvoiceDetail_AmountText).Text = " " + view.Context.GetString(Resource.String.Amount) + " " + dataList[position].Column3;
                        break;

                    case InvoiceReconciliation.Type.InvoiceTotal:
                        view.FindViewById<LinearLayout>(Resource.Id.reconInvoiceTotal).Visibility = ViewStates.Visible;
                        view.FindViewById<TextView>(Resource.Id.reconInvoiceTotal_DateText).Text = "   " + dataList[position].Column1;
                        view.FindViewById<TextView>(Resource.Id.reconInvoiceTotal_AmountText).Text = dataList[position].Column2;
                        break;

                    case InvoiceReconciliation.Type.InvoicePayment:
                        view.FindViewById<LinearLayout>(Resource.Id.reconInvoicePayment).Visibility = ViewStates.Visible;
                        view.FindViewById<TextView>(Resource.Id.reconInvoicePayment_DateText).Text = "   " + dataList[position].Column1;
                        view.FindViewById<TextView>(Resource.Id.reconInvoicePayment_AmountText).Text = dataList[position].Column2;
                        break;

                    // Total reuses the header section but writes Column1 and Column2 as they are,
                    // without format strings.
                    case InvoiceReconciliation.Type.Total:
                        view.FindViewById<LinearLayout>(Resource.Id.header).Visibility = ViewStates.Visible;
                        view.FindViewById<TextView>(Resource.Id.headerInfo1).Text = dataList[position].Column1;
                        view.FindViewById<TextView>(Resource.Id.headerInfo2).Text = dataList[position].Column2;
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // view is assigned before the try, so its context is usable here; the log and the
                // toast both carry position, message and stack trace.
                Log.Error("MangoMobile", $"Error setting list row [{position}]  - " + ex.Message + " (" + ex.StackTrace + ")");
                Toast toast = Toast.MakeText(this.activity, string.Format(view.Context.GetString(Resource.String.ErrorSettingRow), position, ex.Message, ex.StackTrace), ToastLength.Long);
                toast.SetGravity(GravityFlags.Center, 0, 0);
                toast.Show();
            }

            // The view is returned even after an error, possibly with a section only partly
            // filled.
            return view;
        }
    }
}
