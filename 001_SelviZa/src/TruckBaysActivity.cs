/*
 * Runs the bay screen for truck loading, reloading, taking inventory, ad hoc load requests and
 * route load orders, using the load type and employee type from the starting intent. OnCreate
 * shows and wires the header buttons for that mode, then numbers and shows the bay buttons for the
 * current truck. A bay tap opens a product entry screen for that bay in list or code mode; the
 * result from that screen sets the driver and checker load or unload flags on today's route. Ad
 * hoc mode rebuilds its TruckInventory rows from stock levels minus what is already on the truck,
 * and load order mode returns Ok once some checker quantity is saved. A background service is
 * paused on create and resumed in Finish only if that pause succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using SelviZa.Presentation;
using SelviZa.Utilities;

namespace SelviZa
{
    /// <summary>
    /// Portrait-only screen; every mode shares the truck_bays layout and only changes which header
    /// controls are visible and wired.
    /// </summary>
    [Activity(Label = "@string/TruckBaysActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class TruckBaysActivity : SelviZaActivity
    {
        #region Member Variables
        /// <summary>
        /// Shown only to drivers during the morning and afternoon loads; in every other mode it is
        /// hidden.
        /// </summary>
        Button btnProductionBatch;
        /// <summary>
        /// Holds the sixteen bay buttons in layout order; ShowBayButtons sets each visible button's
        /// Tag to a bay number, which btnBayClick sends to the entry screen.
        /// </summary>
        List<Button> bayButtons;
        /// <summary>
        /// Toggles between product list and product code entry, and its image shows the current
        /// mode.
        /// </summary>
        ImageButton btnListOrCode;
        ImageButton btnPrint;
        /// <summary>
        /// Looked up and wired only in load order mode, so it stays null in the other modes.
        /// </summary>
        ImageButton btnSendLoad;
        /// <summary>
        /// Looked up only in ad hoc and load order modes; LoadAdHocQuantities and lblLoadDatee_Set
        /// write to it, and both are reached only from those modes.
        /// </summary>
        TextView lblLoadDate;
        /// <summary>
        /// Null unless the intent carried a non-zero TruckInventoryReloadID; btnBayClick passes it
        /// on as 0 when null, which reads back as absent in the same way.
        /// </summary>
        long? truckInventoryReloadID;
        EmployeeType employeeType;
        TruckLoadType truckLoadType;
        /// <summary>
        /// True only when the pause call in OnCreate returned true, so Finish resumes only a
        /// service that this screen paused.
        /// </summary>
        bool pauseSucceeded;
        /// <summary>
        /// Read from the intent and only handed on to the product entry screen.
        /// </summary>
        bool forceVerification;
        /// <summary>
        /// Set by every allowed bay tap and cleared at the end of SaveTakeInventory; with take
        /// inventory mode it decides whether leaving must first prompt to save.
        /// </summary>
        bool isDirty;
        bool truckToTruckTransfer;
        /// <summary>
        /// True means bay taps open the product list screen; false means they open the product code
        /// screen.
        /// </summary>
        bool listInput = true;
        /// <summary>
        /// Replaced in OnCreate for ad hoc and load order modes, then changed by the date pickers;
        /// it is also sent to each bay screen and to the load report.
        /// </summary>
        DateTime loadOrderDate = DateHelper.CurrentTime; //Date being used for load order planning
        /// <summary>
        /// Set from the intent only in load order mode; in every other mode it stays empty when
        /// passed to bay screens.
        /// </summary>
        string loadRoute = "";
        Button btnAdHoc;
        /// <summary>
        /// Decided once in OnCreate; when false, bay taps show a toast instead of opening entry.
        /// </summary>
        bool allowLoadEntryAndModification;
        /// <summary>
        /// Makes the first ad hoc load prompt appear even when the chosen date equals the current
        /// planning date.
        /// </summary>
        bool firstAdHocLoad = true;

        ILogging logging = Logging.SetupLogging();
        #endregion

        #region OnCreate
        /// <summary>
        /// Create this activity and setup the ui
        /// </summary>
        /// <param name="bundle"></param>
        protected override void OnCreate(Bundle bundle)
        {
            // The base call must run first, before the view is set or any extras are read.
            base.OnCreate(bundle);

            // Check for a truck inventory reload id
            long intentTruckInventoryReloadID = Intent.GetLongExtra("TruckInventoryReloadID", 0);
            // Zero is the GetLongExtra default, so a missing extra and an explicit 0 both leave
            // the field null.
            if (intentTruckInventoryReloadID != 0)
            {
                truckInventoryReloadID = intentTruckInventoryReloadID;
            }

            // Missing extras fall back to the enum value 0 for both the employee type and the load
            // type.
            employeeType = (EmployeeType)Intent.GetIntExtra("EmployeeType", 0);
            truckLoadType = (TruckLoadType)Intent.GetIntExtra("TruckLoadType", 0);
            forceVerification = Intent.GetBooleanExtra("ForceVerification", false);
            truckToTruckTransfer = Intent.GetBooleanExtra("TruckToTruck", false);
            // Entry is blocked only when all three hold: the user is a driver, the type is a
            // morning or afternoon load, and LoadTruckByLoadOrder is on. Any other employee type,
            // load type or setting leaves it allowed.
            allowLoadEntryAndModification = employeeType != EmployeeType.Driver || (truckLoadType != TruckLoadType.TruckLoadMorning && truckLoadType != TruckLoadType.TruckLoadAfternoon) || !HandheldClassSettings.LoadTruckByLoadOrder;

            // Only the title depends on this switch; reload and load pairs share a title, and any
            // unlisted type gets the default title.
            switch (truckLoadType)
            {
                case TruckLoadType.TruckLoadMorning:
                case TruckLoadType.TruckLoadAfternoon:
                    Title = GetString(employeeType == EmployeeType.Driver ? Resource.String.DriverLoadTitle : Resource.String.TruckLoadTitle);
                    break;
                case TruckLoadType.TruckReloadMorning:
                case TruckLoadType.TruckReloadAfternoon:
                    Title = GetString(employeeType == EmployeeType.Driver ? Resource.String.DriverReloadTitle : Resource.String.TruckReloadTitle);
                    break;
                case TruckLoadType.TakeInventory:
                    Title = GetString(Resource.String.TakeInventoryTitle);
                    break;
                case TruckLoadType.AdHoc:
                    Title = GetString(Resource.String.AdHocTitle);
                    break;
                default:
                    Title = GetString(Resource.String.DefaultLoadTitle);
                    break;
            }

            // The layout must be set before any FindViewById call below, or those lookups find
            // nothing.
            SetContentView(Resource.Layout.truck_bays);

            btnProductionBatch = FindViewById<Button>(Resource.Id.btnProductionBatch);
            btnPrint = FindViewById<ImageButton>(Resource.Id.btnPrint);
            btnAdHoc = FindViewById<Button>(Resource.Id.btnAdHoc);
            // Hidden by default; only ad hoc mode with at least one stored stock level shows it
            // again.
            btnAdHoc.Visibility = ViewStates.Gone;

            // Take inventory mode turns the print button into the inventory save-and-print action
            // and hides the truck, equipment and production batch controls.
            if (truckLoadType == TruckLoadType.TakeInventory)
            {
                FindViewById<ImageButton>(Resource.Id.btnTruck).Visibility = ViewStates.Invisible;
                btnPrint.SetImageResource(Resource.Drawable.inventory_print);
                btnPrint.Click += btnTakeInventory_Click;
                FindViewById<ImageButton>(Resource.Id.btnEquipment).Visibility = ViewStates.Invisible;
                btnProductionBatch.Visibility = ViewStates.Invisible;
            }
            else if (truckLoadType == TruckLoadType.AdHoc)
            {
                btnPrint.Click += btnPrint_Click;
                FindViewById<ImageButton>(Resource.Id.btnTruck).Visibility = ViewStates.Gone;
                FindViewById<ImageButton>(Resource.Id.btnEquipment).Visibility = ViewStates.Invisible;
                btnProductionBatch.Visibility = ViewStates.Invisible;

                // Counts every stored ad hoc stock level; with none, the load button stays hidden,
                // since there would be nothing to build rows from.
                int count = DataAccess.Database.Table<AdHocStockLevel>().Count();
                if (count > 0)
                {
                    btnAdHoc.Visibility = ViewStates.Visible;
                    btnAdHoc.Click += btnAdHoc_Click;
                }

                // What date are we planning for
                lblLoadDate = FindViewById<TextView>(Resource.Id.lblLoadDate);
                lblLoadDate.Visibility = ViewStates.Visible;
                if (HandheldClassSettings.AllowLoadOrderScheduling)
                {
                    lblLoadDate.Click += lblLoadDate_Click;
                }
                // A saved date on today's route wins over the class default scheduling date.
                loadOrderDate = (TodaysRouteSettings.LoadOrderDate.HasValue)
                                    ? TodaysRouteSettings.LoadOrderDate.Value
                                    : HandheldClassSettings.DefaultLoadOrderSchedulingDate;
                // Year 1 is the year of default(DateTime), so an unset date falls back to
                // tomorrow.
                if (loadOrderDate.Year == 1)
                {
                    loadOrderDate = DateHelper.CurrentTime.AddDays(1);
                }
                lblLoadDate.Text = string.Format(GetString(Resource.String.RequestedDateFormat), loadOrderDate.ToShortDateString());
            }
            else if (truckLoadType == TruckLoadType.LoadOrder)
            {
                btnPrint.Click += btnPrint_Click;
                FindViewById<ImageButton>(Resource.Id.btnTruck).Visibility = ViewStates.Gone;
                FindViewById<ImageButton>(Resource.Id.btnEquipment).Visibility = ViewStates.Gone;
                btnSendLoad = FindViewById<ImageButton>(Resource.Id.btnSendLoad);
                btnSendLoad.Visibility = ViewStates.Visible;
                btnSendLoad.Click += btnSendLoad_Click;
                btnProductionBatch.Visibility = ViewStates.Invisible;
                btnAdHoc.Visibility = ViewStates.Invisible;

                // Load order mode cannot work without a route, because every load order row is
                // matched by route code.
                loadRoute = Intent.GetStringExtra("LoadRoute");
                if (String.IsNullOrWhiteSpace(loadRoute))
                {
                    // Leaves before the bay buttons are set up and before the pause, so
                    // pauseSucceeded stays false and Finish resumes nothing.
                    SetResult(Result.Canceled);
                    Finish();
                    return;
                }

                // What date is being loaded
                lblLoadDate = FindViewById<TextView>(Resource.Id.lblLoadDate);
                lblLoadDate.Visibility = ViewStates.Visible;
                if (HandheldClassSettings.AllowLoadOrderScheduling)
                {
                    lblLoadDate.Click += lblLoadDate_Click;
                }
                String requestDate = Intent.GetStringExtra("LoadDate");
                // TryParse leaves loadOrderDate at its default when it fails; a missing or
                // unreadable LoadDate extra becomes tomorrow at midnight.
                if (!DateTime.TryParse(requestDate, out loadOrderDate)) {
                    loadOrderDate = DateTime.Today.AddDays(1);
                }
                lblLoadDate.Text = string.Format(GetString(Resource.String.RequestedDateFormat), loadOrderDate.ToShortDateString());
            }
            else
            {
                FindViewById<ImageButton>(Resource.Id.btnTruck).Click += btnTruck_Click;
                btnPrint.Click += btnPrint_Click;

                btnProductionBatch.Click += btnProductionBatch_Click;
                // Matches the check inside btnProductionBatch_Click, so the button is visible only
                // when a tap will act.
                btnProductionBatch.Visibility = employeeType == EmployeeType.Driver && (truckLoadType == TruckLoadType.TruckLoadMorning || truckLoadType == TruckLoadType.TruckLoadAfternoon) ? ViewStates.Visible : ViewStates.Invisible;

                // When equipment movement is blocked, or when verification is not required during
                // a reload, checkers get a disabled equipment button; drivers and every other case
                // get the click handler bound.
                if (HandheldClassSettings.BlockEquipmentMovement || (HandheldClassSettings.EquipmentVerificationRequired == false && (truckLoadType == TruckLoadType.TruckReloadMorning || truckLoadType == TruckLoadType.TruckReloadAfternoon)))
                {
                    if (employeeType == EmployeeType.Checker)
                    {
                        FindViewById<ImageButton>(Resource.Id.btnEquipment).Enabled = false;
                    }
                    else
                    {
                        FindViewById<ImageButton>(Resource.Id.btnEquipment).Click += btnEquipmentLoad_Click;
                    }
                }
                else
                {
                    FindViewById<ImageButton>(Resource.Id.btnEquipment).Click += btnEquipmentLoad_Click;
                }
            }

            btnListOrCode = FindViewById<ImageButton>(Resource.Id.btnListOrCode);
            btnListOrCode.Click += btnListOrCode_Click;
            // The starting input mode comes from the class setting, and the toggle button below
            // can flip it at any time.
            if (HandheldClassSettings.ChooseProductUsingCode)
            {
                listInput = false;
                btnListOrCode.SetImageResource(Resource.Drawable.btn_code);
            }
            else
            {
                listInput = true;
                btnListOrCode.SetImageResource(Resource.Drawable.btn_list);
            }

            // Applies after every mode branch, so a checker never sees the truck button, even
            // where a branch above wired its click.
            if (employeeType == EmployeeType.Checker)
            {
                // Only allow drivers to move equipment
                FindViewById<ImageButton>(Resource.Id.btnTruck).Visibility = ViewStates.Gone;
            }

            // The list order must match the layout order, because ShowBayButtons assigns numbers
            // by index.
            bayButtons = new List<Button>();
            bayButtons.Add(FindViewById<Button>(Resource.Id.btnBay1));
            bayButtons.Add(FindViewById<Button>(Resource.Id.btnBay2));
            bayButtons.Add(FindViewById<Button>(Resource.Id.btnBay3));
            bayButtons.Add(FindViewById<Button>(Resource.Id.btnBay4));
            bayButtons.Add(FindViewById<Button>(Resource.Id.btnBay5));
            bayButtons.Add(FindViewById<Button>(Resource.Id.btnBay6));
            bayButtons.Add(FindViewById<Button>(Resource.Id.btnBay7));
            bayButtons.Add(FindViewById<Button>(Resource.Id.btnBay8));
            bayButtons.Add(FindViewById<Button>(Resource.Id.btnBay9));
            bayButtons.Add(FindViewById<Button>(Resource.Id.btnBay10));
            bayButtons.Add(FindViewById<Button>(Resource.Id.btnBay11));
            bayButtons.Add(FindViewById<Button>(Resource.Id.btnBay12));
            bayButtons.Add(FindViewById<Button>(Resource.Id.btnBay13));
            bayButtons.Add(FindViewById<Button>(Resource.Id.btnBay14));
            bayButtons.Add(FindViewById<Button>(Resource.Id.btnBay15));
            bayButtons.Add(FindViewById<Button>(Resource.Id.btnBay16));
            // The loop bound of sixteen matches the number of buttons added above.
            for (int i = 0; i < 16; i++)
            {
                bayButtons[i].Click += btnBayClick;
            }

            // Needs bayButtons filled first, or ShowBayButtons does nothing.
            ShowBayButtons();

            //Pause RMLive
            pauseSucceeded = MangoServices.Current.RMLiveService?.Pause() ?? false;
        }
        #endregion

        #region btnSendLoad_Click
        /// <summary>
        /// Process request for load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSendLoad_Click(object sender, EventArgs e)
        {
            // Counts only rows of this route and date that carry a checker quantity above zero;
            // rows whose quantity is zero do not make the order sendable.
            int loadRequestQuantities = DataAccess.Database.Table<TruckInventory>().Where(data => data.LoadType == TruckLoadType.LoadOrder
                && data.LoadRouteCode == loadRoute
                && data.LoadDate == loadOrderDate
                && data.QuantityChecker > 0).Count();
            // With nothing entered, the screen stays open and only shows a message.
            if (loadRequestQuantities <= 0)
            {
                new AlertDialog.Builder(this)
                    .SetMessage(Resource.String.LoadOrderNoQuantitiesToSave)
                    .SetNeutralButton(Resource.String.GenericOK, (System.EventHandler<DialogClickEventArgs>)((s, eventArgs) => { }))
                    .Create()
                    .Show();
                return;
            }

            // Sending only returns Ok and closes the screen; the caller that started this activity
            // is left to act on that result.
            new AlertDialog.Builder(this)
                .SetMessage(string.Format(GetString(Resource.String.LoadOrderSendRequest), loadRoute))
                .SetPositiveButton(Resource.String.GenericYes, (alertDialogSender, alertDialogEventArgs) =>
                {
                    SetResult(Result.Ok);
                    Finish();
                })
                .SetNegativeButton(Resource.String.GenericNo, (alertDialogSender, alertDialogEventArgs) => { })
                .Create()
                .Show();
        }
        #endregion

        #region btnAdHoc_Click
        /// <summary>
        /// Load the Ad Hoc setup a day before it applies
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdHoc_Click(object sender, EventArgs e)
        {
            // The picker opens on the current planning date, and a past date is raised to today
            // before the load runs.
            DatePickerFragment newFragment = DatePickerFragment.NewInstance(loadOrderDate, time => {
                                                                                                    time = (time.Date >= DateTime.Today) ? time : DateTime.Today; //Date must be today (we won't ever allow retroactively loading!)

                                                                                                    LoadAdHocQuantities(time);
                                                                                                });
            // The picker is shown through the activity's fragment manager under the fragment's own
            // tag.
            newFragment.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Load Ad Hoc quantities (after confirming this is okay if activity has already been active, because if not if we've just started we want to ask the question)
        /// </summary>
        /// <param name="loadDate"></param>
        private void LoadAdHocQuantities(DateTime loadDate)
        {
            // After the first call, the prompt appears only when the picked date differs from the
            // current planning date, so picking the same date again does nothing. The flag is
            // cleared before the answer, so declining the first prompt also uses it up.
            if (firstAdHocLoad || loadDate != loadOrderDate)
            {
                firstAdHocLoad = false;
                // Can't be cancelled by tapping outside, so the user must answer yes or no.
                new AlertDialog.Builder(this)
                    .SetMessage(Resource.String.AdHocLoadQuestion)
                    .SetPositiveButton(Resource.String.GenericYes, (alertDialogSender, alertDialogEventArgs) =>
                    {
                        // A second clamp to today, so the planning date and label never show a
                        // past day.
                        loadOrderDate = (loadDate.Date >= DateTime.Today) ? loadDate : DateTime.Today; //Date must be today (we won't ever allow retroactively loading!)
                        lblLoadDate.Text = string.Format(GetString(Resource.String.RequestedDateFormat), loadOrderDate.ToShortDateString());

                        // Stock levels hold one quantity per weekday, and this day picks which
                        // quantity applies.
                        DayOfWeek loadDayOfWeek = loadOrderDate.DayOfWeek;
                        // Every existing ad hoc row is removed first, so a new load replaces the
                        // old request rather than adding to it.
                        DataAccess.Database.Execute("DELETE FROM TruckInventory WHERE LoadType = ?", TruckLoadType.AdHoc);

                        //Get the ad hoc data
                        List<AdHocStockLevel> adHocs = DataAccess.Database.Table<AdHocStockLevel>().ToList();

                        //Get all loaded, picked up, or delivered quantities
                        List<TruckStatusData> truckStatus = new TruckStatusHelper().GetTruckStatusData(true, true, false, false); //Load, pickup, unload
                        // Rows are collected here and written in one batch at the end of the
                        // handler.
                        List<TruckInventory> inventoryToAdd = new List<TruckInventory>();

                        //Cache Products For Resue
                        Dictionary<long, Product> productCache = DataAccess.Database.Table<Product>().ToList().ToDictionary(d => d.ID, d => d);

                        // Two ways to build the rows: with perpetual inventory, quantities are
                        // merged into the lowest base product and split into reference units;
                        // otherwise each stock level gives its own row after subtracting what is
                        // already loaded.
                        if (HandheldClassSettings.PerpetualInventoryModule)
                        {
                            //Perpetual Inventory works with Max quantities, and meaning doesn't have a base relation (not matching standard products)
                            // Products will be combined then truncated to base relation, following some logic for remainder (leftovers) if they have them)
                            List<OutOfStockHelper.OutOfStockCombinedProduct> combinedProducts = new List<OutOfStockHelper.OutOfStockCombinedProduct>();
                            // Stock levels whose product is not in the cache are skipped in this
                            // branch.
                            foreach (AdHocStockLevel stockLevel in adHocs)
                            {
                                Product lookUpProduct;
                                if (productCache.TryGetValue(stockLevel.ProductID, out lookUpProduct))
                                {
                                    // Every product with the same bottom relation product adds
                                    // into one combined entry, so related pack sizes merge into
                                    // one base total.
                                    Product lowestBaseRealtionProduct = lookUpProduct.GetBottomRelationProduct();
                                    decimal quantity = stockLevel.GetDayOfWeekQuantity(loadDayOfWeek);
                                    OutOfStockHelper.OutOfStockCombinedProduct combinedProduct = combinedProducts.Find(find => find.Product.ID == lowestBaseRealtionProduct.ID);
                                    if (combinedProduct == null)
                                    {
                                        combinedProduct = new OutOfStockHelper.OutOfStockCombinedProduct();
                                        combinedProduct.Product = lowestBaseRealtionProduct;
                                        // The first stock level seen for a base product starts the
                                        // total; later ones are added in the else branch after
                                        // conversion to the lowest base.
                                        combinedProduct.Quantity = lookUpProduct.GetQuantityInLowestBase(quantity);

                                        combinedProducts.Add(combinedProduct);
                                    }
                                    else
                                    {
                                        combinedProduct.Quantity += lookUpProduct.GetQuantityInLowestBase(quantity);
                                    }
                                }
                            }

                            //Subtract All Existing Quantities (since max isn't dependent upon them)
                            foreach (OutOfStockHelper.OutOfStockCombinedProduct combinedProduct in combinedProducts)
                            {
                                // Starts from the merged total in lowest base units, before loaded
                                // quantities are subtracted.
                                decimal thisQuantity = combinedProduct.Quantity;
                                Product remainderProduct = new Product();
                                if (truckStatus.Any(d => d.Product.ID == combinedProduct.Product.ID))
                                { //Any loaded quantity, subtract it (and remainder)

                                    thisQuantity -= Math.Floor(truckStatus.Find(d => d.Product.ID == combinedProduct.Product.ID).Quantity / (remainderProduct.BaseRelationQuantity > 0 ? remainderProduct.BaseRelationQuantity : 1)); //Want full number of product baseRelationReference types
                                }

                                // A total that is zero or below after the subtraction adds no
                                // rows.
                                if (thisQuantity > 0)
                                {
                                    // For a base product that is not itself the load reference,
                                    // the reference product is the one whose
                                    // BaseRelationProductCode equals this product's code.
                                    if (combinedProduct.Product.BaseRelationLoadReference == false)
                                    { //If it isn't the reference product, load the full reference products and keep the remainder
                                        Product relationProduct = DataAccess.Database.Find<Product>(d => d.BaseRelationLoadReference && d.BaseRelationProductCode == combinedProduct.Product.Code);
                                        // The quantity check above zero also keeps the division
                                        // and the modulo below from dividing by zero.
                                        if (relationProduct != null && relationProduct.BaseRelationQuantity > 0)
                                        {
                                            // Whole reference units are loaded first; for example
                                            // a total of 10 with a relation quantity of 4 gives
                                            // Math.Floor(10 / 4) = 2 reference units here.
                                            inventoryToAdd.Add(new TruckInventory()
                                            {
                                                LoadType = TruckLoadType.AdHoc,
                                                ProductID = relationProduct.ID,
                                                ProductCode = relationProduct.Code,
                                                QuantityDriver = Math.Floor(thisQuantity / relationProduct.BaseRelationQuantity), //Add quantity of baseRelationReference (eg 4 etc.)
                                                Bay = 1,
                                                QuantityChecker = Math.Floor(thisQuantity / relationProduct.BaseRelationQuantity),
                                                Transferred = false
                                            });

                                            // Keeps what is left after the whole units; with the
                                            // same numbers 10 % 4 = 2 base units, which the next
                                            // check adds as a second row.
                                            thisQuantity %= relationProduct.BaseRelationQuantity; //Remainder
                                        }
                                    }

                                    // Any leftover, or the full total when no reference product
                                    // was found, is loaded as the base product itself.
                                    if (thisQuantity > 0)
                                    {
                                        // Each ad hoc row goes to bay 1 with matching driver and
                                        // checker quantities.
                                        inventoryToAdd.Add(new TruckInventory()
                                        {
                                            LoadType = TruckLoadType.AdHoc,
                                            ProductID = combinedProduct.Product.ID,
                                            ProductCode = combinedProduct.Product.Code,
                                            QuantityDriver = thisQuantity,
                                            Bay = 1,
                                            QuantityChecker = thisQuantity,
                                            Transferred = false
                                        });
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Unlike the perpetual branch, each stock level here gives its own row
                            // and nothing is merged.
                            foreach (AdHocStockLevel stockLevel in adHocs)
                            {
                                decimal quantity = stockLevel.GetDayOfWeekQuantity(loadDayOfWeek);

                                // The new instance is replaced by TryGetValue, which sets it to
                                // null when the product is not cached.
                                Product lookUpProduct = new Product();
                                // A stock level with no cached product skips the subtraction but
                                // can still add a row with its own product ID and code.
                                if (productCache.TryGetValue(stockLevel.ProductID, out lookUpProduct))
                                {
                                    //Off of base product (if exists) or otherwise off the product itself... xxx products (by themselves) get loaded first
                                    string productSearchCode = !String.IsNullOrWhiteSpace(lookUpProduct.BaseRelationProductCode) ? lookUpProduct.BaseRelationProductCode : lookUpProduct.Code;
                                    if (truckStatus.Any(d => d.Code == productSearchCode))
                                    { //Anything loaded, don't load (if loaded is equal to or greater then what we would load)
                                        // Subtracts whole units; for example 12 loaded with a
                                        // relation quantity of 6 takes 2 off the requested
                                        // quantity, and a relation quantity of zero divides by 1.
                                        quantity -= Math.Floor(truckStatus.Find(d => d.Code == productSearchCode).Quantity / (lookUpProduct.BaseRelationQuantity > 0 ? lookUpProduct.BaseRelationQuantity : 1)); //Want full number of product baseRelationReference types
                                    }
                                }

                                // When the truck already holds as much as or more than requested,
                                // the result is zero or below and no row is added.
                                if (quantity > 0)
                                {
                                    inventoryToAdd.Add(new TruckInventory()
                                    {
                                        LoadType = TruckLoadType.AdHoc,
                                        ProductID = stockLevel.ProductID,
                                        ProductCode = stockLevel.ProductCode,
                                        QuantityDriver = quantity,
                                        Bay = 1,
                                        QuantityChecker = quantity,
                                        Transferred = false
                                    });
                                }
                            }
                        }

                        // The insert is skipped when no row survived the subtractions.
                        if (inventoryToAdd.Any()) DataAccess.Database.InsertAll(inventoryToAdd);

                    })
                    .SetNegativeButton(Resource.String.GenericNo, (alertDialogSender, alertDialogEventArgs) => { })
                    .SetCancelable(false)
                    .Create()
                    .Show();
            }
        }
        #endregion

        #region OnClicks and Related (lblLoadDate_Click, lblLoadDatee_Set, OnBackPressed, btnTakeInventory_Click, SaveTakeInventory, Finish, btnProductionBatch_Click, btnEquipmentLoad_Click)

        /// <summary>
        /// Opens Date Picker for load orders
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblLoadDate_Click(object sender, EventArgs e)
        {
            // Android's DatePickerDialog counts months from zero, hence the minus one.
            DatePickerDialog dialog = new DatePickerDialog(this, lblLoadDatee_Set, loadOrderDate.Year, loadOrderDate.Month - 1, loadOrderDate.Day);
            dialog.Show();
        }

        /// <summary>
        /// Sets the load order date
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblLoadDatee_Set(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // The picked date replaces the planning date right away; later bay taps, prints and
            // sends all use it.
            loadOrderDate = e.Date;
            // The time of day is dropped before the compare, so today itself is accepted.
            if (loadOrderDate.Date < DateHelper.CurrentTime.Date)
            {
                loadOrderDate = DateHelper.CurrentTime.Date; //Don't let load orders be set prior to today
            }
            lblLoadDate.Text = string.Format(GetString(Resource.String.RequestedDateFormat), loadOrderDate.ToShortDateString());
        }

        /// <summary>
        /// Override of the back button. Certain functions should be completed before leaving this screen.
        /// </summary>
        public override void OnBackPressed()
        {
            // Leaving take inventory with unsaved changes first asks to save; answering No leaves
            // without saving.
            if (isDirty && truckLoadType == TruckLoadType.TakeInventory)
            {
                // Forcefully save take inventory changes
                new AlertDialog.Builder(this).SetMessage(Resource.String.TakeInventWarning)
                .SetPositiveButton(Resource.String.GenericYes, (alertDialogSender, alertDialogEventArgs) => { SaveTakeInventory(true); })
                .SetNegativeButton(Resource.String.GenericNo, (alertDialogSender, alertDialogEventArgs) => { base.OnBackPressed(); })
                .Create().Show();
            }
            else if (truckLoadType == TruckLoadType.AdHoc)
            {
                //Save off date
                TodaysRouteSettings.LoadOrderDate = loadOrderDate;
                // The ad hoc planning date is saved to today's route on leaving, so OnCreate can
                // restore it next time.
                DataAccess.Database.SaveItem<TodaysRoute>(TodaysRouteSettings);

                base.OnBackPressed();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        /// <summary>
        /// When take inventory button is hit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTakeInventory_Click(object sender, EventArgs e)
        {
            // Here the screen is not closed afterward, unlike the back button path.
            SaveTakeInventory(false);
        }

        /// <summary>
        /// Save the take inventory
        /// </summary>
        /// <param name="needToClose">Determines also if to close this activity after messages</param>
        private void SaveTakeInventory(bool needToClose, bool skipClearInventoryCheck = false)
        {
            // The zero-quantity check runs only once: its confirmation calls this method again
            // with the skip flag set.
            if (isDirty && skipClearInventoryCheck == false)
            { //If changes were made and its not come from "no changes were made but I want to print!" (because you could not take inventory, or no products, hit print, then wait for a re-print), then change takeinventory report status
                decimal totalQuantity;

                try
                {
                    // Adds up the checker quantities across all take inventory rows.
                    totalQuantity = DataAccess.Database.Table<TruckInventory>().Where(data => data.LoadType == TruckLoadType.TakeInventory)
                                                                                     .Sum(data => data.QuantityChecker);
                }
                catch
                {
                    // Any exception from the sum query counts as a total of zero, which leads to
                    // the confirmation below.
                    totalQuantity = 0;
                }

                // A total of zero needs confirmation; Yes re-enters with the skip flag, and No
                // leaves isDirty set, so the user is asked again later.
                if (totalQuantity == 0)
                {
                    new AlertDialog.Builder(this)
                        .SetMessage(Resource.String.AreYouSureSaveTakeInventory2)
                        .SetPositiveButton(Resource.String.GenericYes, (alertDialogSender, alertDialogEventArgs) => { SaveTakeInventory(needToClose, true); })
                        .SetNegativeButton(Resource.String.GenericNo, (alertDialogSender, alertDialogEventArgs) => { })
                        .SetCancelable(false)
                        .Create()
                        .Show();
                    return;
                }
            }

            // Only a save with changes marks the take inventory as printed on today's route.
            if (isDirty)
            {
                TodaysRouteSettings.TakeInventoryPrinted = true;
                DataAccess.Database.SaveItem<TodaysRoute>(TodaysRouteSettings);
            }

            //Ask if they want to print now
            new AlertDialog.Builder(this)
                .SetMessage(GetString(Resource.String.PrintInventoryReportMessage, GetString(isDirty ? Resource.String.TakeInventory_Print_PrePrint : Resource.String.TakeInventory_Print_PostPrint)))
                .SetPositiveButton(Resource.String.GenericYes, (alertDialogSender, alertDialogEventArgs) =>
                {
                    PrintLoadReport printReport = new PrintLoadReport();
                    printReport.ReportingType = PrintLoadReport.ReportType.TakeInventory;
                    printReport.TruckLoadType = TruckLoadType.TakeInventory;
                    printReport.PrintCopies = 1;
                    // One copy is printed; the close below runs right after the print starts.
                    printReport.InitializePrint(this);
                    //Close activity, should only come here if they were asked to close , or on dialog after print fired
                    if (needToClose)
                        OnBackPressed();
                })
                .SetNegativeButton(Resource.String.GenericNo, (alertDialogSender, alertDialogEventArgs) =>
                {
                    //Close activity, should only come here if they were asked to close , or on dialog after print fired
                    if (needToClose)
                        OnBackPressed();
                })
                .Create()
                .Show();

            // Runs as soon as the prompt is shown, not when it is answered, which is what lets the
            // later OnBackPressed call close the screen.
            isDirty = false;
        }

        /// <summary>
        /// To make sure RMLive is not paused
        /// </summary>
        public override void Finish()
        {
            // Nothing is resumed when this screen's pause did not succeed, including the early
            // exit in load order mode.
            if (pauseSucceeded)
            {
                if (MangoServices.Current.RMLiveService != null)
                {
                    logging.Debug(LoggingType.RMLive, "TruckBaysActivity - Inside - Finish()");
                    MangoServices.Current.RMLiveService.Resume();
                }
                else if (HandheldClassSettings.RMLiveModule)
                {
                    // Only logged: the module is on but the service is gone, so there is nothing
                    // to resume.
                    logging.Debug(LoggingType.RMLive, "TruckBaysActivity - ***POTENTIAL ISSUE*** - Finish()");
                }
            }
            // The base Finish runs in every case, after any resume.
            base.Finish();
        }

        /// <summary>
        /// Process our btn taps
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnProductionBatch_Click(object sender, EventArgs e)
        {
            // Also checked here, so a tap on the button in any other state does nothing.
            if (employeeType == EmployeeType.Driver)
            {
                StartActivity(typeof(ProductionBatchActivity));
            }
        }
        /// <summary>
        /// Process our btn taps
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEquipmentLoad_Click(object sender, EventArgs e)
        {
            // Loading types go to the driver or checker equipment load screen; every other type,
            // reloads included, goes to the unload screen.
            if (truckLoadType == TruckLoadType.TruckLoadMorning || truckLoadType == TruckLoadType.TruckLoadAfternoon)
            {
                if (employeeType == EmployeeType.Driver)
                {
                    Intent i = new Intent(this, typeof(EquipmentLoadActivity));
                    i.PutExtra("TruckLoadType", System.Convert.ToInt32(truckLoadType));
                    StartActivity(i);
                }
                else
                {
                    Intent i = new Intent(this, typeof(EquipmentLoadCheckerActivity));
                    i.PutExtra("TruckLoadType", System.Convert.ToInt32(truckLoadType));
                    StartActivity(i);
                }
            }
            else
            {
                Intent i = new Intent(this, typeof(EquipmentUnloadActivity));
                i.PutExtra("TruckLoadType", System.Convert.ToInt32(truckLoadType));
                StartActivity(i);
            }
        }

        /// <summary>
        /// Setup our bay buttons
        /// </summary>
        private void ShowBayButtons()
        {
            if (bayButtons != null)
            {
                // The class default is used unless today's truck and its truck class are both
                // found, in which case the class's DefaultBays wins.
                int maxBays = HandheldClassSettings.DefaultNumberOfBays;
                Truck theTruck = DataAccess.Database.Find<Truck>(TodaysRouteSettings.TruckID);
                if (theTruck != null)
                {
                    TruckClass theTruckClass = DataAccess.Database.Find<TruckClass>(theTruck.TruckClassID);
                    if (theTruckClass != null)
                    {
                        maxBays = theTruckClass != null ? theTruckClass.DefaultBays : maxBays;
                    }
                }

                //Adjust if this is a Load Order (lock to one button for now)
                if (truckLoadType == TruckLoadType.LoadOrder)
                {
                    // Load order mode always shows a single bay.
                    maxBays = 1;
                }

                // Numbers alternate by index: even indexes count up from 1 and odd indexes count
                // down from maxBays. For example with 5 bays the buttons read 1, 5, 2, 4, 3.
                int odd = 0;
                int even = maxBays;
                for (int i = 0; i < maxBays; i++)
                {
                    if (i % 2 == 0)
                    {
                        bayButtons[i].Tag = ++odd;
                    }
                    else
                    {
                        bayButtons[i].Tag = even--;
                    }
                    bayButtons[i].Text = bayButtons[i].Tag.ToString();
                    bayButtons[i].Visibility = ViewStates.Visible;
                }
                // Buttons beyond the bay count are removed from the layout, not just made
                // invisible.
                for (int i = maxBays; i < 16; i++)
                {
                    bayButtons[i].Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Handle our print click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnPrint_Click(object sender, EventArgs e)
        {
            // A single copy is printed on every call.
            int copies = 1;

            new AlertDialog.Builder(this)
            .SetMessage(Resource.String.PrintLoadReport)
            .SetPositiveButton(Resource.String.GenericYes, (alertDialogSender, alertDialogEventArgs) =>
            {
                // MorningDriver is also the report for every load type not matched below.
                PrintLoadReport.ReportType reportType = PrintLoadReport.ReportType.MorningDriver;
                if (truckLoadType == TruckLoadType.TruckLoadMorning || truckLoadType == TruckLoadType.TruckLoadAfternoon)
                {
                    reportType = employeeType == EmployeeType.Driver ? PrintLoadReport.ReportType.MorningDriver : PrintLoadReport.ReportType.MorningChecker;
                }
                else if (truckLoadType == TruckLoadType.TruckReloadMorning || truckLoadType == TruckLoadType.TruckReloadAfternoon)
                {
                    reportType = employeeType == EmployeeType.Driver ? PrintLoadReport.ReportType.ReloadDriver : PrintLoadReport.ReportType.ReloadChecker;
                }
                else if (truckLoadType == TruckLoadType.AdHoc)
                {
                    reportType = PrintLoadReport.ReportType.LoadRequest;
                }
                else if (truckLoadType == TruckLoadType.LoadOrder)
                {
                    reportType = PrintLoadReport.ReportType.LoadOrder;
                }
                PrintLoadReport printReport = new PrintLoadReport();
                printReport.ReportingType = reportType;
                printReport.TruckLoadType = truckLoadType;
                printReport.TruckInventoryReloadID = truckInventoryReloadID;
                printReport.PrintCopies = copies;
                // Load orders print for the route given in the intent; the other types print for
                // today's route.
                printReport.RouteCode = truckLoadType == TruckLoadType.LoadOrder ? loadRoute : TodaysRouteSettings.RouteCode;
                // The planning date is sent for every type, even the ones that do not change it.
                printReport.RequestDate = loadOrderDate;
                printReport.InitializePrint(this);
            })
            .SetNegativeButton(Resource.String.GenericNo, (alertDialogSender, alertDialogEventArgs) => { })
            .Create().Show();
        }
        #endregion

        #region OnActivityResult (btnTruck_Click, btnListOrCode_Click)

        /// <summary>
        /// Refreshes the bays after a truck change and records the load as entered after bay entry
        /// </summary>
        /// <param name="requestCode"></param>
        /// <param name="resultCode"></param>
        /// <param name="data"></param>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Request codes are view IDs: btnTruck marks the truck checkout screen, and btnBay1
            // marks every bay entry screen, whatever bay was tapped.
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == Resource.Id.btnTruck)
            {
                // A truck change can change the truck class and so the number of bays.
                ShowBayButtons();
            }
            else if (requestCode == Resource.Id.btnBay1)
            {
                // The result code is not checked, so returning from bay entry sets the flags even
                // when that screen was cancelled. Only the morning load and the afternoon reload
                // set flags here.
                switch (truckLoadType)
                {
                    case TruckLoadType.TruckLoadMorning:

                        // When both driver and checker entries are required, the driver's return
                        // marks the driver load done; the checker load is marked too only when
                        // verification is not required for this load.
                        if ((HandheldClassSettings.RequireEntryToDriverAndCheckerUnloadPriorToVerification) && employeeType == EmployeeType.Driver)
                        {
                            TodaysRouteSettings.DriverLoad = true; //if driver loaded first then tells truck during the driver only loadout process, that i need verification

                            if (!HandheldClassSettings.LoadVerificationRequired || HandheldClassSettings.MorningLoadVerificationNotRequired)
                            { //If loading is required assume the checker will manually load later

                                TodaysRouteSettings.CheckerLoad = true;
                            }

                            // Each branch writes the route settings back to the database right
                            // away.
                            DataAccess.Database.Update(TodaysRouteSettings);
                        }
                        else
                        {
                            // Every checker return, and every driver return when separate entries
                            // are not required, marks the checker load done.
                            TodaysRouteSettings.CheckerLoad = true;

                            DataAccess.Database.Update(TodaysRouteSettings);
                        }
                        break;

                    case TruckLoadType.TruckReloadAfternoon:

                        // Mirrors the morning case for the afternoon unload, using the afternoon
                        // verification setting.
                        if ((HandheldClassSettings.RequireEntryToDriverAndCheckerUnloadPriorToVerification) && employeeType == EmployeeType.Driver)
                        {
                            TodaysRouteSettings.DriverUnload = true; //if driver loaded first then tells truck during the driver only loadout process, that i need verification

                            if (!HandheldClassSettings.LoadVerificationRequired || HandheldClassSettings.AfternoonVerificationNotRequired)
                            { //If loading is required assume the checker will manually load later
                                TodaysRouteSettings.CheckerUnload = true;
                            }

                            DataAccess.Database.Update(TodaysRouteSettings);
                        }
                        else
                        {
                            TodaysRouteSettings.CheckerUnload = true;

                            DataAccess.Database.Update(TodaysRouteSettings);

                        }

                        break;
                }
            }
        }

        /// <summary>
        /// This handles the button on the menu that is switching trucks in the morning or the afternoon.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTruck_Click(object sender, EventArgs e)
        {
            // Only the morning load starts its screen for a result, so the bays refresh after a
            // truck checkout.
            switch (truckLoadType)
            {
                case TruckLoadType.TruckLoadMorning:
                    StartActivityForResult(typeof(TruckCheckOutActivity), Resource.Id.btnTruck);
                    break;
                case TruckLoadType.TruckReloadMorning:
                case TruckLoadType.TruckLoadAfternoon:
                    StartActivity(typeof(TruckReloadMileageActivity));
                    break;
                default:
                    StartActivity(typeof(TruckCheckInActivity)); //Check our mileage, meter etc!
                    break;
            }
        }

        /// <summary>
        /// Handles the switch toggling the type of input the user is selecting (products from a list or via a scanned barcode).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnListOrCode_Click(object sender, EventArgs e)
        {
            // The image is set to the mode being switched to, before the flag flips.
            if (listInput)
            {
                btnListOrCode.SetImageResource(Resource.Drawable.btn_code);
            }
            else
            {
                btnListOrCode.SetImageResource(Resource.Drawable.btn_list);
            }
            listInput = !listInput;
        }
        #endregion

        #region btnBayClick

        /// <summary>
        /// This handles the bay buttons (right, left, and the middle bay).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBayClick(object sender, EventArgs e)
        {
            // Bay buttons are the only views wired to this handler; the null check covers any
            // other sender.
            Button b = sender as Button;
            if (b != null)
            {
                if (allowLoadEntryAndModification)
                {
                    // Set before the entry screen even opens, so leaving take inventory afterward
                    // asks to save even if nothing was entered.
                    isDirty = true;
                    Intent i;
                    if (listInput)
                    {
                        i = new Intent(this, typeof(TruckProductListActivity));
                    }
                    else
                    {
                        i = new Intent(this, typeof(TruckProductCodeActivity));
                    }
                    // Tag holds the bay number from ShowBayButtons, not the button's index.
                    i.PutExtra("BayNumber", System.Convert.ToInt32(b.Tag));
                    // A null reload ID is sent as 0, which the receiving side treats the same as a
                    // missing extra.
                    i.PutExtra("TruckInventoryReloadID", truckInventoryReloadID.GetValueOrDefault());
                    i.PutExtra("EmployeeType", System.Convert.ToInt32(employeeType));
                    i.PutExtra("TruckLoadType", System.Convert.ToInt32(truckLoadType));
                    i.PutExtra("ForceVerification", forceVerification);
                    i.PutExtra("LoadRoute", loadRoute);
                    // The date is sent as a short date string, and OnCreate's load order branch
                    // parses that form back with TryParse.
                    i.PutExtra("LoadDate", loadOrderDate.ToShortDateString());
                    i.PutExtra("TruckToTruck", truckToTruckTransfer);
                    StartActivityForResult(i, Resource.Id.btnBay1);
                }
                else
                {
                    // Reached only when entry is blocked for a driver whose truck must be loaded
                    // by load order.
                    Android.Widget.Toast.MakeText(this, "You must use Load Orders for load entry!", Android.Widget.ToastLength.Short).Show();
                }
            }
        }
        #endregion
    }
}
