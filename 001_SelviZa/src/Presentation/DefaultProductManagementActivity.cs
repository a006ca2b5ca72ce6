/*
 * Lists the current stop's default products and tracks one selected row in position, where -1
 * means none. Tapping a row selects it and loads its quantity into the quantity box. Confirming
 * the box writes a non-negative quantity back as a permanent change. A product code is looked up
 * and, if it exists and isn't already a default, is added both to the default list and to the
 * stop, then selected. Each change rebuilds the list through Show, which also enables the controls
 * for the selection.
 */
using System;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The stop's default products: a product typed by code is added as a new default (and a line
    /// of the invoice), a tapped default can take a new default quantity or be removed. The
    /// changes are saved with the invoice.
    /// </summary>
    [Activity(Label = "@string/DefaultProductManagementActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.DefaultProductManagementActivity)]
    public class DefaultProductManagementActivity : SelviZaActivity
    {
        ListView lstDefaultProduct;
        EditText txtQuantity;
        /// <summary>
        /// Index into Stop.DefaultProducts of the selected row; -1 disables the quantity box and
        /// the delete button.
        /// </summary>
        int position = -1;

        /// <summary>
        /// Read again on each use, so edits land on whatever stop the invoice currently holds.
        /// </summary>
        InvoiceDetailData Stop { get { return QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop; } }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DefaultProductManagement);

            lstDefaultProduct = FindViewById<ListView>(Resource.Id.lstDefaultProduct);
            lstDefaultProduct.ChoiceMode = ChoiceMode.Single;
            lstDefaultProduct.ItemClick += (sender, e) =>
            {
                position = e.Position;
                // Format 0.## drops trailing zeros: 12.50 shows as 12.5, and 3 shows as 3.
                txtQuantity.Text = Stop.DefaultProducts[position].DefaultQuantity.ToString("0.##");
                Enable();
            };
            txtQuantity = FindViewById<EditText>(Resource.Id.txtQuantity);
            txtQuantity.EditorAction += (sender, e) =>
            {
                decimal quantity;
                // Nothing changes without a selection, for text that isn't a number, or for a
                // negative value; zero is accepted.
                if (position < 0 || !decimal.TryParse(txtQuantity.Text, out quantity) || quantity < 0)
                    return;
                Stop.DefaultProducts[position].DefaultQuantity = quantity;
                Stop.DefaultProducts[position].PermanentQuantityChange = true;
                Show();
            };
            FindViewById<EditText>(Resource.Id.txtProductCode).EditorAction += (sender, e) => Add(((EditText)sender).Text.Trim());
            FindViewById<ImageButton>(Resource.Id.btnDeleteDefaultProduct).Click += (sender, e) =>
            {
                // Taken before the dialog so the confirmed removal acts on the tapped item; the
                // selection is then cleared because that index no longer holds.
                var item = Stop.DefaultProducts[position];
                new AlertDialog.Builder(this)
                    .SetTitle(Resource.String.RemoveDefaultProductPromptHeader)
                    .SetMessage(string.Format(GetString(Resource.String.RemoveDefaultProductPrompt), item.Code, item.Description))
                    .SetPositiveButton(Resource.String.ButtonYes, (s, a) => { Stop.RemoveDefaultProduct(item); position = -1; Show(); })
                    .SetNegativeButton(Resource.String.ButtonNo, (s, a) => { })
                    .Create().Show();
            };
            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += (sender, e) => { SetResult(Result.Ok); Finish(); };
            Show();
        }

        void Add(string code)
        {
            var product = Product.Get(code);
            if (product == null)
            {
                Toast.MakeText(this, Resource.String.PleaseEnterAValidProductCode, ToastLength.Long).Show();
                return;
            }
            if (Stop.DefaultProducts.Any(d => d.ProductID == product.ID))
            {
                Toast.MakeText(this, Resource.String.AlreadyADefaultProduct, ToastLength.Long).Show();
                return;
            }
            var item = new DefaultProductListItem { Added = true, ProductID = product.ID };
            Stop.DefaultProducts.Add(item);
            Stop.Add(item);
            Toast.MakeText(this, Resource.String.ItemAddedToDefaultProducts, ToastLength.Short).Show();
            // The new item is last in the list, so it becomes the selection.
            position = Stop.DefaultProducts.Count - 1;
            Show();
        }

        void Enable()
        {
            txtQuantity.Enabled = position >= 0;
            // Defaults tied to a delivery order detail can't be deleted; only rows with no
            // DeliveryOrderDetailID enable the button.
            FindViewById<ImageButton>(Resource.Id.btnDeleteDefaultProduct).Enabled = position >= 0 && Stop.DefaultProducts[position].DeliveryOrderDetailID == null;
        }

        void Show()
        {
            // A fresh adapter is built from the current list each time, so added, removed and
            // changed rows all appear.
            lstDefaultProduct.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, Stop.DefaultProducts.Select(d =>
                string.Format(GetString(Resource.String.DefaultProductRow), d.Code, d.Description, d.DefaultQuantity.ToString("0.##"))).ToList());
            // Checks the selected row again, since a new adapter starts with nothing checked.
            if (position >= 0)
                lstDefaultProduct.SetItemChecked(position, true);
            Enable();
        }
    }
}
