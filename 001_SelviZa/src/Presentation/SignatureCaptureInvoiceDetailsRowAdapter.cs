/*
 * Turns the summary rows built by SignatureCaptureActivity into list items.
 * SignatureCaptureInvoiceDetailData holds one row: a Type plus either LineText or the quantity,
 * code and description fields. Its NewLine overloads build spacer, type-only, plain-text and
 * typed-text rows. The adapter uses a single row layout that contains one section per row type;
 * for each position it hides every section, then shows and fills the one matching Type. GetItem
 * returns null and GetItemId returns 0, so the list view depends only on Count and GetView.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    public class SignatureCaptureInvoiceDetailsRowAdapter : BaseAdapter
    {
        private Activity activity;
        private List<SignatureCaptureInvoiceDetailData> detailList;

        public SignatureCaptureInvoiceDetailsRowAdapter(Activity activity, List<SignatureCaptureInvoiceDetailData> detailList)
        {
            this.activity = activity;
            this.detailList = detailList;
        }

        public override int Count
        {
            // Count comes straight from the list passed in, so rows added to that list later are
            // counted too.
            get { return detailList.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled convertView may still show the section of its previous row, which is why
            // every section is reset to Gone before one is made visible.
            var view = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.SignatureCaptureInvoiceDetailRows, null);

            view.FindViewById<LinearLayout>(Resource.Id.llDetailHeader).Visibility = ViewStates.Gone;
            view.FindViewById<LinearLayout>(Resource.Id.llDetail).Visibility = ViewStates.Gone;
            view.FindViewById<LinearLayout>(Resource.Id.llEquipmentHeader).Visibility = ViewStates.Gone;
            view.FindViewById<LinearLayout>(Resource.Id.llEquipmentService).Visibility = ViewStates.Gone;
            view.FindViewById<LinearLayout>(Resource.Id.llText).Visibility = ViewStates.Gone;
            view.FindViewById<LinearLayout>(Resource.Id.llSpacer).Visibility = ViewStates.Gone;

            SignatureCaptureInvoiceDetailData data = detailList[position];
            // Text rows, and any type not listed here, fall through to the default plain-text
            // section.
            switch (data.Type)
            {
                case SignatureCaptureInvoiceDetailType.DetailHeader:
                    view.FindViewById<LinearLayout>(Resource.Id.llDetailHeader).Visibility = ViewStates.Visible;

                    // The detail header section has no fields to fill; only its static layout
                    // content is shown.
                    break;

                case SignatureCaptureInvoiceDetailType.Detail:
                    view.FindViewById<LinearLayout>(Resource.Id.llDetail).Visibility = ViewStates.Visible;
                    view.FindViewById<TextView>(Resource.Id.txtSignatureInvoiceDetailQuantity).Text = data.Quantity;
                    view.FindViewById<TextView>(Resource.Id.txtSignatureInvoiceDetailProductCode).Text = data.ProductCode;
                    view.FindViewById<TextView>(Resource.Id.txtSignatureInvoiceDetailProductDescription).Text = data.ProductDescription;

                    break;

                case SignatureCaptureInvoiceDetailType.EquipmentHeader:
                    view.FindViewById<LinearLayout>(Resource.Id.llEquipmentHeader).Visibility = ViewStates.Visible;
                    view.FindViewById<TextView>(Resource.Id.txtSignatureInvoiceDetailEquipmentSerialNumber).Text = data.LineText;

                    break;

                case SignatureCaptureInvoiceDetailType.EquipmentService:
                    view.FindViewById<LinearLayout>(Resource.Id.llEquipmentService).Visibility = ViewStates.Visible;
                    view.FindViewById<TextView>(Resource.Id.txtSignatureInvoiceDetailEquipmentServiceDescription).Text = data.LineText;

                    break;

                case SignatureCaptureInvoiceDetailType.Spacer:
                    // Spacer rows carry no text; they only make the spacer section visible.
                    view.FindViewById<LinearLayout>(Resource.Id.llSpacer).Visibility = ViewStates.Visible;

                    break;

                default:    // Text
                    view.FindViewById<LinearLayout>(Resource.Id.llText).Visibility = ViewStates.Visible;
                    view.FindViewById<TextView>(Resource.Id.txtSignatureInvoiceDetailText).Text = data.LineText;

                    break;
            }

            return view;
        }
    }

    public class SignatureCaptureInvoiceDetailData
    {
        public static SignatureCaptureInvoiceDetailData NewLine()
        {
            // Called with no arguments, NewLine gives a Spacer row, not an empty Text row.
            return new SignatureCaptureInvoiceDetailData() { Type = SignatureCaptureInvoiceDetailType.Spacer };
        }

        public static SignatureCaptureInvoiceDetailData NewLine(SignatureCaptureInvoiceDetailType type)
        {
            return new SignatureCaptureInvoiceDetailData() { Type = type };
        }

        public static SignatureCaptureInvoiceDetailData NewLine(string lineText)
        {
            return new SignatureCaptureInvoiceDetailData() { Type = SignatureCaptureInvoiceDetailType.Text, LineText = lineText };
        }

        public static SignatureCaptureInvoiceDetailData NewLine(SignatureCaptureInvoiceDetailType type, string lineText)
        {
            return new SignatureCaptureInvoiceDetailData() { Type = type, LineText = lineText };
        }

        /// <summary>
        /// With these defaults, a row built without a type shows as Text, and unset text fields
        /// display as empty strings rather than null.
        /// </summary>
        public SignatureCaptureInvoiceDetailType Type { get; set; } = SignatureCaptureInvoiceDetailType.Text;
        public string LineText { get; set; } = "";

        public string Quantity { get; set; } = "";
        public string ProductCode { get; set; } = "";
        public string ProductDescription { get; set; } = "";
    }
}
