/*
 * Drives a sale at one customer stop, from product entry through to saving. OnCreate resolves the
 * customer through the scheduled or customer stop, starts the shared QuickEntryInvoice for it and
 * wires the many buttons. UpdateTotals rebuilds the line list from the invoice's current stop
 * whenever control returns. Child screens are started with resource IDs as request codes, and
 * OnActivityResult dispatches on those codes, with the editing field carrying the row each reply
 * belongs to. Finishing runs through Next, which steps from out of stock to confirm sale, and then
 * Save; the saved and printing flags let OnPause and OnResume close the screen once printing has
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Product entry at a stop: starts the stop's invoice, lists its default products and lines,
    /// takes products by code with a quantity, and runs the sale to its end: out of stock,
    /// promotions, payment, confirm sale, save and print. Started with ScheduledStopID (on route)
    /// or CustomerStopID (off route, cash or new customer, with SalesTaxCodeID for the latter).
    /// </summary>
    [Activity(Label = "@string/QuickEntryActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.QuickEntryActivity)]
    public class QuickEntryActivity : SelviZaActivity
    {
        // The steps run when the sale is finished, in this order; each screen's Ok result moves on.
        enum Step { OutOfStock, ShoppingCart, Promotions, Contract, Payment, ConfirmSale }

        /// <summary>
        /// The stop's invoice, taken from QuickEntryInvoice after Create; every list and total
        /// below is read from its CurrentStop.
        /// </summary>
        Invoice invoice;
        ListView lstDefaultProduct;
        EditText txtProductCode;
        /// <summary>
        /// A mixed list of DefaultProductListItem and TransactionInvoiceDetail objects, in the same
        /// order as the list view, so a click position indexes it directly.
        /// </summary>
        List<object> rows = new List<object>();
        /// <summary>
        /// The row a pending child screen applies to. It may be a default product, an invoice line
        /// or a deposit item, and each reply casts it to the type its request expects.
        /// </summary>
        object editing;
        /// <summary>
        /// The product chosen by code, held until its quantity screen replies, because that reply
        /// is read only for the quantity.
        /// </summary>
        long pendingProductID;
        /// <summary>
        /// When true, the payment screen opens as forced: for a cash customer, or for a COD
        /// customer when the handheld pops up payment for COD customers.
        /// </summary>
        bool forcingPayment;
        /// <summary>
        /// printing is set once printing starts; the next OnPause turns it into saved, and the
        /// OnResume after that finishes the stop.
        /// </summary>
        bool saved, printing;

        /// <summary>
        /// Opens quick entry for a stop: Sale, OffRoute and OnRoute take a customer stop (OnRoute a
        /// scheduled stop), Edit a serviced scheduled stop, whose saved invoice is reprinted.
        /// </summary>
        public static void ServiceCustomer(Activity activity, ServiceType type, long id, TransactionType salesType)
        {
            // Edit opens no entry screen. It only reprints the stop's saved invoice, and does
            // nothing when either the stop or its invoice header is missing.
            if (type == ServiceType.Edit)
            {
                var scheduledStop = Database.Find<ScheduledStop>(id);
                if (scheduledStop != null && scheduledStop.TransactionInvoiceHeaderID.HasValue)
                    Invoice.Reprint(activity, scheduledStop.TransactionInvoiceHeaderID.Value);
                return;
            }
            Intent intent = new Intent(activity, typeof(QuickEntryActivity));
            // A sale to a customer with an open stop on today's route services that stop.
            var openStop = type == ServiceType.Sale ? Database.Table<ScheduledStop>().Where(d => d.CustomerStopID == id && !d.Deleted && d.TransactionInvoiceHeaderID == null).FirstOrDefault() : null;
            if (openStop != null)
            {
                // Switching to OnRoute makes the extra below ScheduledStopID, so OnCreate loads
                // the scheduled stop and reaches the customer stop through it.
                type = ServiceType.OnRoute;
                id = openStop.ID;
            }
            intent.PutExtra(type == ServiceType.OnRoute ? "ScheduledStopID" : "CustomerStopID", id);
            intent.PutExtra("SalesType", (int)salesType);
            // The caller gets this screen's Ok result on request code btnRouteInput once the stop
            // is saved.
            activity.StartActivityForResult(intent, Resource.Id.btnRouteInput);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.QuickEntry);

            // Without a ScheduledStopID extra the lookup uses 0, and when it yields no stop, the
            // CustomerStopID extra picks the customer stop instead.
            ScheduledStop scheduledStop = Database.Find<ScheduledStop>(Intent.GetLongExtra("ScheduledStopID", 0));
            CustomerStop customerStop = CustomerStop.Get(scheduledStop != null ? scheduledStop.CustomerStopID : Intent.GetLongExtra("CustomerStopID", 0));
            Customer customer = customerStop == null ? null : Customer.Get(customerStop.CustomerID);
            // Without a customer the screen closes before Create runs, so no invoice is started.
            if (customer == null)
            {
                Toast.MakeText(this, Resource.String.CustomerNotFound, ToastLength.Long).Show();
                Finish();
                return;
            }
            // A new customer's sales tax code, chosen in the wizard, replaces the placeholder stop's.
            long salesTaxCodeID = Intent.GetLongExtra("SalesTaxCodeID", -1L);
            // The -1 default, or any value of 0 or less, keeps the stop's own tax code.
            if (salesTaxCodeID > 0)
                customerStop.SalesTaxId = salesTaxCodeID;

            // Starts the shared invoice. When the SalesType extra is absent, the handheld's
            // default sales type is used.
            QuickEntryInvoice.Instance.Create(this, scheduledStop, customer, customerStop, (TransactionType)Intent.GetIntExtra("SalesType", (int)HandheldClassSettings.SalesType));
            invoice = QuickEntryInvoice.Instance.CustomerInvoice;
            forcingPayment = Intent.GetBooleanExtra("CashCustomer", false) || (customer.COD && HandheldClassSettings.PopUpPaymentForCODCustomers);

            FindViewById<TextView>(Resource.Id.txtCustomer).Text = customerStop.Name;
            FindViewById<TextView>(Resource.Id.txtCustomerAddress).Text = customerStop.Address1;
            FindViewById<TextView>(Resource.Id.txtCustomerCityStateZIP).Text = customerStop.City + ", " + customerStop.State + " " + customerStop.ZIP;
            TextView lblCreditButton = FindViewById<TextView>(Resource.Id.lblCreditButton);
            lblCreditButton.Text = customer.Status();
            // The credit label is hidden when Status returns empty text.
            lblCreditButton.Visibility = lblCreditButton.Text.Length > 0 ? ViewStates.Visible : ViewStates.Gone;
            lblCreditButton.Click += (s, e) => StartActivity(typeof(CreditButtonActivity));

            lstDefaultProduct = FindViewById<ListView>(Resource.Id.lstDefaultProduct);
            lstDefaultProduct.ItemClick += lstDefaultProduct_ItemClick;
            lstDefaultProduct.ItemLongClick += lstDefaultProduct_ItemLongClick;

            txtProductCode = FindViewById<EditText>(Resource.Id.txtProductCode);
            txtProductCode.SetImeActionLabel(GetString(Resource.String.ok), Android.Views.InputMethods.ImeAction.Done);
            txtProductCode.EditorAction += txtProductCode_EditorAction;

            FindViewById<ImageButton>(Resource.Id.btnShoppingCart).Click += (s, e) => StartActivityForResult(typeof(ShoppingCartActivity), Resource.Layout.ShoppingCart);
            FindViewById<ImageButton>(Resource.Id.btnHistory).Click += btnHistory_Click;
            FindViewById<ImageButton>(Resource.Id.btnPromo).Click += (s, e) => StartActivityForResult(typeof(PromotionalAvailableActivity), Resource.Id.btnPromo);
            FindViewById<ImageButton>(Resource.Id.btnSkip).Click += (s, e) => StartActivityForResult(typeof(ChooseSkipReasonActivity), Resource.Id.btnSkip);
            FindViewById<ImageButton>(Resource.Id.btnSave).Click += (s, e) => Next(Step.OutOfStock);
            FindViewById<ImageButton>(Resource.Id.btnReturns).Click += (s, e) => StartActivityForResult(typeof(DepositTypeDisplayActivity), Resource.Id.btnReturns);
            FindViewById<ImageButton>(Resource.Id.btnWorkTime).Click += (s, e) => StartActivity(typeof(ViewWorkTimeActivity));
            FindViewById<ImageButton>(Resource.Id.btnPhotos).Click += (s, e) => StartActivity(typeof(CustomerPhotosActivity));
            FindViewById<ImageButton>(Resource.Id.btnInstructions).Click += (s, e) => StartActivity(new Intent(this, typeof(DriverInstructionsActivity)).PutExtra("CustomerStopID", customerStop.ID));
            FindViewById<ImageButton>(Resource.Id.btnSalesNotes).Click += (s, e) => StartActivity(new Intent(this, typeof(NotesActivity)).PutExtra("CustomerStopID", customerStop.ID));
            ImageButton btnRMLive = FindViewById<ImageButton>(Resource.Id.btnRMLive);
            btnRMLive.Visibility = HandheldClassSettings.RMLiveModule ? ViewStates.Visible : ViewStates.Gone;
            btnRMLive.Click += (s, e) => StartActivity(new Intent(this, typeof(CustomerNotificationActivity)).PutExtra("CustomerStopId", customerStop.ID));
            TextView txtRents = FindViewById<TextView>(Resource.Id.txtRents);
            txtRents.Visibility = invoice.CurrentStop.RentEquipment.Any() && !HandheldClassSettings.HideRentsFromQuickEntry ? ViewStates.Visible : ViewStates.Gone;
            txtRents.Click += (s, e) => StartActivity(typeof(RentActivity));
            FindViewById<TextView>(Resource.Id.txtPAR).Click += txtPAR_Click;
            ListView lstCustomerEquipment = FindViewById<ListView>(Resource.Id.lstCustomerEquipment);
            // Equipment that cannot be found shows as an empty line, which keeps the list aligned
            // with CustomerEquipment for the click handler below.
            lstCustomerEquipment.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, invoice.CurrentStop.CustomerEquipment.Select(d => Database.Find<Equipment>(d.EquipmentID)?.SerialNumber ?? "").ToList());
            lstCustomerEquipment.ItemClick += (s, e) => StartActivity(new Intent(this, typeof(EquipmentInformationActivity)).PutExtra("EquipmentID", invoice.CurrentStop.CustomerEquipment[e.Position].EquipmentID));

            // First fill of the line list and the totals.
            UpdateTotals();

            // On arrival: the distance from the truck to the stop when it is beyond the warning
            // distance (each warning recorded), then the stop's alert on top.
            Android.Locations.Location location = HandheldClassSettings.AutoGPSWarning > 0 ? Utilities.MangoServices.Current.LocationService.CurrentLocation : null;
            // Skipped when the warning distance is 0 or less, when no current location is known,
            // or when the stop's coordinates do not parse as numbers.
            if (location != null && double.TryParse(customerStop.Latitude, out double latitude) && double.TryParse(customerStop.Longitude, out double longitude))
            {
                double distance = Calculation.Distance(location.Latitude, location.Longitude, latitude, longitude);
                if (distance > HandheldClassSettings.AutoGPSWarning)
                {
                    // Each arrival beyond the warning distance is logged with the truck's position
                    // and the distance before the warning screen opens.
                    TransactionDatabase.Insert(new TransactionAutoGPSWarning { RouteId = customerStop.RouteId, Latitude = location.Latitude, Longitude = location.Longitude, Distance = distance });
                    StartActivity(typeof(GPSDistanceWarningActivity));
                }
            }
            // The message is stored even when its screen is not shown.
            BusinessLayer.Messages.AlertMessage = customerStop.AlertMessage;
            if (!HandheldClassSettings.HideAlertMessage && !string.IsNullOrWhiteSpace(customerStop.AlertMessage))
                StartActivity(typeof(AlertMessageActivity));
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Back from printing the saved invoice: the stop is done.
            if (saved)
            {
                SetResult(Result.Ok);
                Finish();
            }
            else if (invoice != null)
                UpdateTotals();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Leaving the screen while printing marks the sale saved, so the following OnResume
            // closes it.
            if (printing)
            {
                printing = false;
                saved = true;
            }
        }

        /// <summary>
        /// Refills the line list and the totals from the invoice.
        /// </summary>
        public void UpdateTotals()
        {
            // Default products come first, then the stop's invoice and forward-sale lines not
            // already tied to a default product, so each line appears once.
            rows = invoice.CurrentStop.DefaultProducts.Cast<object>()
                .Concat(invoice.CurrentStop.Details.Concat(invoice.CurrentStop.ForwardSaleDetails).Where(d => !invoice.CurrentStop.DefaultProducts.Any(p => p.InvoiceDetail == d)))
                .ToList();
            // Each row is rendered by RowText; for example, a default product shows as [code]
            // description, quantity and @ price.
            lstDefaultProduct.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, rows.Select(RowText).ToList());
            FindViewById<LinearLayout>(Resource.Id.llNoProducsMessage).Visibility = rows.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
            // Hiding prices on quick entry blanks the invoice total as well.
            FindViewById<TextView>(Resource.Id.txtInvoiceTotal).Text = BranchSettings.HidePriceInformationOnQuickEntry ? "" : GetString(Resource.String.InvoiceTotalLabel) + " " + invoice.InvoiceTotal.ToTotalString(true);
            TextView lblAccountBalance = FindViewById<TextView>(Resource.Id.lblAccountBalance);
            lblAccountBalance.Visibility = HandheldClassSettings.HideAccountBalanceFromQuickEntry ? ViewStates.Gone : ViewStates.Visible;
            lblAccountBalance.Text = GetString(Resource.String.lblBalancePlusInvoice) + " " + invoice.NewAccountBalance.ToTotalString(true);
        }

        string RowText(object row)
        {
            var item = row as DefaultProductListItem;
            var detail = row as TransactionInvoiceDetail;
            // The price is left out when the branch hides prices; otherwise it is the default
            // product's price or the line's.
            string price = BranchSettings.HidePriceInformationOnQuickEntry ? "" : " @ " + (item != null ? item.Price : detail.Price).ToPriceString(true);
            return item != null
                ? "[" + item.Code + "] " + item.Description + "  " + item.Quantity.ToQuantityString(item.Product) + price
                : "[" + detail.Product.DisplayCode + "] " + detail.Product.Description + "  " + detail.Quantity.ToQuantityString(detail.Product) + price;
        }

        void txtProductCode_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // The editor action is marked as consumed whatever was typed.
            e.Handled = true;
            string code = txtProductCode.Text.Trim();
            // An unknown code gets a message, and its text stays in the field so it can be
            // corrected.
            Product product = Product.Get(code);
            if (product == null)
            {
                new AlertDialog.Builder(this).SetMessage(Resource.String.PleaseEnterAValidProductCode).SetPositiveButton(Resource.String.OK, (s, a) => { }).Create().Show();
                return;
            }
            // Remembered here because the quantity reply is read only for Quantity and SaveMore.
            pendingProductID = product.ID;
            Intent intent = new Intent(this, typeof(ShoppingCartEnterQuantityActivity));
            intent.PutExtra("ProductID", product.ID);
            // The current quantity is the sum of all of this product's lines on the stop; for
            // example, lines of 2 and 3 pass 5.
            intent.PutExtra("CurrentQty", (double)invoice.CurrentStop.Details.Where(d => d.ProductID == product.ID).Sum(d => d.Quantity));
            StartActivityForResult(intent, Resource.Id.txtProductCode);
        }

        /// <summary>
        /// A default product's quantity goes through its pop-up; any other line's through the
        /// quantity entry.
        /// </summary>
        void lstDefaultProduct_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The tapped row stays in editing until the quantity reply, which hands it to
            // SetQuantity.
            editing = rows[e.Position];
            var item = editing as DefaultProductListItem;
            Intent intent;
            if (item != null)
            {
                intent = new Intent(this, typeof(DefaultProductQuantityPopupActivity));
                intent.PutExtra("ProductID", item.ProductID);
                intent.PutExtra("CurrentQuantity", (double)item.Quantity);
            }
            else
            {
                var detail = (TransactionInvoiceDetail)editing;
                intent = new Intent(this, typeof(ShoppingCartEnterQuantityActivity));
                intent.PutExtra("ProductID", detail.ProductID);
                intent.PutExtra("CurrentQty", (double)detail.Quantity);
            }
            StartActivityForResult(intent, Resource.Id.lstDefaultProduct);
        }

        void lstDefaultProduct_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            editing = rows[e.Position];
            var item = editing as DefaultProductListItem;
            var detail = editing as TransactionInvoiceDetail;
            // A default product's price has its pop-up; another line picks one of its price levels.
            Intent intent = new Intent(this, item != null ? typeof(DefaultProductPricePopupActivity) : typeof(ChoosePriceLevelActivity));
            intent.PutExtra("ProductID", item != null ? item.ProductID : detail.ProductID);
            intent.PutExtra("CurrentPrice", (double)(item != null ? item.Price : detail.Price));
            // 0 stands for no gratis reason, and the reply maps 0 back to null.
            intent.PutExtra("GratisReasonID", (item != null ? item.GratisReasonID : detail.GratisReasonID) ?? 0);
            // Only a default product offers a permanent price change.
            intent.PutExtra("AllowPermanentPriceChange", item != null);
            // Both kinds of row reply on the same request code; the reply tells them apart by the
            // type held in editing.
            StartActivityForResult(intent, Resource.Id.txtDefaultProductPrice);
        }

        void txtPAR_Click(object sender, EventArgs e)
        {
            // PAR input needs a default product as the last row tapped; any other row, or none at
            // all, gets the message.
            var item = editing as DefaultProductListItem;
            if (item == null)
                Toast.MakeText(this, Resource.String.PleaseChooseAValidDefaultProductBeforeAttemptingToInputPARValues, ToastLength.Long).Show();
            else
                StartActivity(new Intent(this, typeof(PARInputActivity)).PutExtra("ProductID", item.ProductID));
        }

        void btnHistory_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(ViewHistoryActivity));
            intent.PutExtra("CustomerStopID", invoice.CurrentStop.CustomerStop.ID);
            StartActivity(intent);
        }

        void SetQuantity(object row, decimal quantity)
        {
            var item = row as DefaultProductListItem;
            if (item != null)
            {
                // A default product gets its invoice line added on first use, before its quantity
                // is set.
                if (item.InvoiceDetail == null)
                    invoice.CurrentStop.Add(item);
                item.Quantity = quantity;
                // An order line cut below what was ordered needs its reduction reason.
                if (item.DeliveryOrderProduct && HandheldClassSettings.RequireOrderReductionReason && quantity < item.OriginalOrderQuantity
                    && (quantity == 0 || !HandheldClassSettings.OnlyRequireOrderReducitonReasonForQtyZero))
                {
                    // For example, ordered 10 and set to 4 asks for a reason unless reasons are
                    // required only at zero; set to 0, it always asks. Returning here skips the
                    // return-code check.
                    StartActivityForResult(typeof(ChooseOrderReductionCodeActivity), Resource.Id.lstOrderReductionCodes);
                    return;
                }
            }
            else
                ((TransactionInvoiceDetail)row).Quantity = quantity;
            // Either kind of row reaches ReturnCode through its invoice line, with saveMore false,
            // so focus stays where it is.
            ReturnCode(row as TransactionInvoiceDetail ?? item.InvoiceDetail, false);
        }

        /// <summary>
        /// A returned (negative) quantity needs its return code when the handheld asks for one.
        /// </summary>
        void ReturnCode(TransactionInvoiceDetail detail, bool saveMore)
        {
            // saveMore goes to the code screen and comes back in its reply, which then moves focus
            // to the product code field.
            if (detail.Quantity < 0 && HandheldClassSettings.RequireReturnCodes)
            {
                // editing switches to the line itself, because the lstReturns reply casts it to an
                // invoice line.
                editing = detail;
                StartActivityForResult(new Intent(this, typeof(ChooseInventoryCodeActivity)).PutExtra("SaveMore", saveMore), Resource.Id.lstReturns);
            }
            else if (saveMore)
                txtProductCode.RequestFocus();
        }

        /// <summary>
        /// Finishing the sale: each step either opens its screen (whose Ok result comes back to run
        /// the next step) or passes straight on.
        /// </summary>
        void Next(Step step)
        {
            // A case with nothing to show moves on with goto, so a call starting at OutOfStock can
            // run straight through to ConfirmSale; a skip enters at ConfirmSale directly.
            switch (step)
            {
                case Step.OutOfStock:
                    // Opened only when an out-of-stock action is set and some product is on the
                    // out-of-stock list.
                    if (HandheldClassSettings.OutOfStockAction != OutOfStockValue.None && new OutOfStockHelper().GetOutOfStockList().Any())
                    {
                        StartActivityForResult(typeof(OutOfStockActivity), Resource.Layout.OutOfStock);
                        return;
                    }
                    goto case Step.ShoppingCart;
                case Step.ShoppingCart:
                    // The cart preview is forced only until QuickEntryInvoice records that the
                    // cart has been seen.
                    if (HandheldClassSettings.ForcePreviewOfShoppingCart && !QuickEntryInvoice.Instance.HasSeenShoppingCart)
                    {
                        StartActivityForResult(typeof(ShoppingCartActivity), Resource.Layout.ShoppingCart);
                        return;
                    }
                    goto case Step.Promotions;
                case Step.Promotions:
                    // Opened when any promotion not yet taken applies to the current lines.
                    if (BuyGets.GetAvailiblePromotions(invoice.Customer, invoice.GetDetailsForPromotions(), invoice.PromotionalDealsTaken).Any())
                    {
                        StartActivityForResult(typeof(PromotionalAvailableActivity), Resource.Layout.PromotionalAvailable);
                        return;
                    }
                    goto case Step.Contract;
                case Step.Contract:
                    // On a restricted contract the driver is asked, and the sale waits for the next tap.
                    if (!invoice.ValidateContractPricing(this))
                        return;
                    goto case Step.Payment;
                case Step.Payment:
                    // There is no payment for a skipped stop or a future order, or when payment
                    // entry is turned off.
                    if (!HandheldClassSettings.DisablePaymentEntry && invoice.Header.SkipReasonProductID == null && invoice.Header.SaleType != TransactionType.FutureOrder)
                    {
                        Intent intent = new Intent(this, typeof(PaymentActivity));
                        intent.PutExtra("CustomerStopID", invoice.CurrentStop.CustomerStop.ID);
                        intent.PutExtra("ForcingPayment", forcingPayment);
                        StartActivityForResult(intent, Resource.Layout.Payment);
                        return;
                    }
                    goto case Step.ConfirmSale;
                case Step.ConfirmSale:
                    StartActivityForResult(typeof(ConfirmSaleActivity), Resource.Layout.ConfirmSale);
                    return;
            }
        }

        /// <summary>
        /// A failed save shows an error and leaves the sale open. Otherwise the invoice is closed
        /// and then either printed or the screen finished at once.
        /// </summary>
        void Save(int printCopies)
        {
            if (!invoice.Save())
            {
                new AlertDialog.Builder(this).SetMessage(Resource.String.ErrorInQuickEntry).SetPositiveButton(Resource.String.OK, (s, a) => { }).Create().Show();
                return;
            }
            invoice.CloseInvoice(true);
            if (printCopies > 0)
            {
                // Set before InitializePrint, so that any pause from this point on marks the sale
                // saved.
                printing = true;
                invoice.InitializePrint(printCopies, false, this);
            }
            else
            {
                saved = true;
                SetResult(Result.Ok);
                Finish();
            }
        }

        public override void OnBackPressed()
        {
            // Back is ignored while the shared invoice blocks exit; otherwise the invoice is
            // closed with false, unlike the true used after a save.
            if (QuickEntryInvoice.Instance.BlockQuickEntryExit)
                return;
            invoice.CloseInvoice(false);
            base.OnBackPressed();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            bool ok = resultCode == Result.Ok;
            switch (requestCode)
            {
                case Resource.Id.txtProductCode:
                    if (ok)
                    {
                        // The product is read again by the ID kept when its code was entered.
                        Product product = Product.Get(pendingProductID);
                        decimal quantity = (decimal)data.GetDoubleExtra("Quantity", 0);
                        // The line is priced for this customer, stop and quantity at the moment of
                        // entry.
                        var detail = invoice.CurrentStop.Add(product.ID, quantity, Pricing.Price(invoice.Customer, invoice.CurrentStop.CustomerStop, product, null, quantity), null, LineItemType.Miscellaneous);
                        txtProductCode.Text = "";
                        ReturnCode(detail, data.GetBooleanExtra("SaveMore", false));
                    }
                    break;
                case Resource.Id.lstDefaultProduct:
                    if (ok)
                        SetQuantity(editing, (decimal)(data.HasExtra("NewQuantity") ? data.GetDoubleExtra("NewQuantity", 0) : data.GetDoubleExtra("Quantity", 0)));
                    break;
                case Resource.Id.lstReturns:
                    if (ok)
                    {
                        ((TransactionInvoiceDetail)editing).ReturnCode = data.GetStringExtra("ReturnCode");
                        if (data.GetBooleanExtra("SaveMore", false))
                            txtProductCode.RequestFocus();
                    }
                    break;
                case Resource.Id.lstOrderReductionCodes:
                    if (ok)
                        ((DefaultProductListItem)editing).InvoiceDetail.OrderReductionCode = data.GetStringExtra("ReturnCode");
                    break;
                case Resource.Id.btnReturns:
                    if (ok)
                    {
                        // The chosen deposit becomes editing so that its quantity reply can reach
                        // it.
                        editing = invoice.CurrentStop.DepositListItems[data.GetIntExtra("DepositIndex", 0)];
                        var deposit = (CustomerDepositListItem)editing;
                        StartActivityForResult(new Intent(this, typeof(DepositReturnQuantityPopupActivity)).PutExtra("ProductID", deposit.ProductID).PutExtra("CurrentQuantity", (double)deposit.ReturnedQuantity), Resource.Id.nudEmptyReturnQuantity);
                    }
                    break;
                case Resource.Id.nudEmptyReturnQuantity:
                    if (ok)
                    {
                        // Returned empties credit the deposit: the deposit line goes negative.
                        var deposit = (CustomerDepositListItem)editing;
                        // For example, returning 3 empties sets the deposit line to -3; the line
                        // is added on the first return.
                        deposit.ReturnedQuantity = (long)data.GetDoubleExtra("NewQuantity", 0);
                        (deposit.InvoiceDetail ?? invoice.CurrentStop.Add(deposit)).Quantity = -deposit.ReturnedQuantity;
                    }
                    break;
                case Resource.Id.txtDefaultProductPrice:
                    if (ok)
                    {
                        // NewPrice is used when present, otherwise Input.
                        decimal price = (data.GetStringExtra("NewPrice") ?? data.GetStringExtra("Input")).ToDecimal();
                        long gratisReasonID = data.GetLongExtra("GratisReasonID", 0);
                        var item = editing as DefaultProductListItem;
                        if (item != null)
                        {
                            if (item.InvoiceDetail == null)
                                invoice.CurrentStop.Add(item);
                            item.Price = price;
                            // A gratis reason of 0 in the reply means none.
                            item.GratisReasonID = gratisReasonID > 0 ? gratisReasonID : (long?)null;
                            item.PermanentPriceChange = data.GetBooleanExtra("PermDefPrice", false);
                            // Marks the line as priced by hand.
                            item.InvoiceDetail.PriceOverride = true;
                        }
                        else
                        {
                            var detail = (TransactionInvoiceDetail)editing;
                            detail.Price = price;
                            detail.GratisReasonID = gratisReasonID > 0 ? gratisReasonID : (long?)null;
                            detail.PriceOverride = true;
                        }
                    }
                    break;
                case Resource.Id.btnSkip:
                    // A skip reply without a product ID changes nothing.
                    if (ok && data != null && data.GetLongExtra("ProductID", 0) > 0)
                    {
                        long skipReasonProductID = data.GetLongExtra("ProductID", 0);
                        invoice.Header.SkipReasonProductID = skipReasonProductID;
                        invoice.Header.SkipReasonID = Product.Get(skipReasonProductID)?.SkipReasonId;
                        // Any earlier skip line is dropped, so the invoice holds a single one, at
                        // quantity 1 and price 0.
                        invoice.CurrentStop.Details.RemoveAll(d => d.Type == LineItemType.SkipReason);
                        invoice.CurrentStop.Add(skipReasonProductID, 1M, 0M, null, LineItemType.SkipReason);
                        // A skipped stop goes straight to confirm sale, past the stock, cart,
                        // promotion, contract and payment steps.
                        Next(Step.ConfirmSale);
                    }
                    break;
                case Resource.Layout.OutOfStock:
                    // Cancelling the out-of-stock or cart screen stops the sequence and leaves the
                    // driver on the entry screen.
                    if (ok) Next(Step.ShoppingCart);
                    break;
                case Resource.Layout.ShoppingCart:
                    if (ok) Next(Step.Promotions);
                    break;
                case Resource.Layout.PromotionalAvailable:
                    // Any reply from promotions, Ok or not, moves on to the contract check.
                    Next(Step.Contract);
                    break;
                case Resource.Layout.Payment:
                    // Back from the payment returns to the entry; no payment is an amount of 0.
                    if (ok)
                        Next(Step.ConfirmSale);
                    break;
                case Resource.Layout.ConfirmSale:
                    if (ok)
                        Save(data.GetIntExtra("PrintCopies", 0));
                    else
                        invoice.CurrentStop.Details.RemoveAll(d => d.Type == LineItemType.SkipReason);
                    break;
            }
            // The list is refreshed after every reply unless the sale has been saved or is
            // printing.
            if (!saved && !printing)
                UpdateTotals();
        }
    }
}
