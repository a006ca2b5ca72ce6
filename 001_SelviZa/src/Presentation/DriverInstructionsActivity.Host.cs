/*
 * Loads the customer stop from the "CustomerStopID" extra, and the delivery order from the first
 * scheduled stop for it that has one. Both go into static fields that the fragments read. Five
 * tabs share one fragment container, and selecting a tab returns to view mode. The menu button
 * toggles between view and edit: entering edit unlocks the address fragment or swaps in a note
 * editor, and leaving edit saves and restores the stored tab. Back while editing drops the edit
 * instead of closing the screen. The button's tag, "VIEW" or "EDIT", mirrors the editing flag.
 */
using System.Linq;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The stop's driver instructions ("CustomerStopID"; the delivery order is the one scheduled
    /// for that stop), one tab a fragment of DriverInstructionsActivity.cs. The menu button edits
    /// the tab shown and, pressed again, saves: the delivery address as the route's
    /// TransactionDeliveryAddress, the directions or site instructions as a
    /// TransactionDriverInstructions (and on the stop). Back leaves an edit unsaved.
    /// </summary>
    [Activity(Label = "@string/DriverInstructionsActivity", ScreenOrientation = ScreenOrientation.Portrait), SelviZaActivityAttribute(TitleResourceId = Resource.String.DriverInstructionsActivity)]
    public class DriverInstructionsActivity : SelviZaActivity
    {
        /// <summary>
        /// Static, so other screens such as CreditButtonActivity can set them too; whichever screen
        /// sets them last wins.
        /// </summary>
        public static CustomerStop CustomerStop;
        public static DeliveryOrder DeliveryOrder;

        /// <summary>
        /// Indexes into tabFragments, matching the order of the tab texts.
        /// </summary>
        private const int AddressTab = 0, DirectionsTab = 1, InstructionsTab = 2;
        private readonly DeliveryAddressFragment deliveryAddressFragment = new DeliveryAddressFragment();
        private Fragment[] tabFragments;
        private DriverInstructionsEditNoteFragment editNoteFragment;
        private ImageButton btnMenu;
        private int currentTab;
        private bool editing;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.DriverInstructions);

            long customerStopID = Intent.GetLongExtra("CustomerStopID", 0);
            // If no stop is found, CustomerStop stays null and the menu button does nothing.
            CustomerStop = Database.Find<CustomerStop>(customerStopID);
            // FirstOrDefault and ?. leave the delivery order null when no scheduled stop for this
            // stop has one.
            DeliveryOrder = Database.Table<ScheduledStop>().Where(d => d.CustomerStopID == customerStopID && d.DeliveryOrderID != null).FirstOrDefault()?.DeliveryOrder;

            // The address fragment reads the tag when it makes its view.
            btnMenu = FindViewById<ImageButton>(Resource.Id.btnMenu);
            btnMenu.Tag = new Java.Lang.String("VIEW");
            btnMenu.Click += btnMenu_Click;

            tabFragments = new Fragment[] { deliveryAddressFragment, new DirectionsFragment(), new InstructionsFragment(), new MessagesFragment(), new OpenHoursFragment() };
            int[] tabTexts = { Resource.String.DeliveryAddress, Resource.String.DriverInstructions, Resource.String.SiteInstructions, Resource.String.Alert, Resource.String.OpenHours };

            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            for (int i = 0; i < tabFragments.Length; i++)
            {
                // Copied per loop pass so each tab's handler keeps its own index rather than the
                // loop's final value.
                int tabIndex = i;
                ActionBar.Tab tab = ActionBar.NewTab();
                tab.SetText(tabTexts[i]);
                tab.TabSelected += (sender, e) =>
                {
                    currentTab = tabIndex;
                    // Switching tabs abandons an unsaved edit.
                    editing = false;
                    btnMenu.Tag = new Java.Lang.String("VIEW");
                    e.FragmentTransaction.Replace(Resource.Id.fragment_container, tabFragments[tabIndex]);
                };
                ActionBar.AddTab(tab);
            }
        }

        private void btnMenu_Click(object sender, System.EventArgs e)
        {
            if (CustomerStop == null)
                return;

            // In edit mode a press saves and shows the stored tab again; the toggle below then
            // turns editing off.
            if (editing)
            {
                Save();
                ShowTab();
            }
            else if (currentTab == AddressTab)
                deliveryAddressFragment.SetControls(true);
            else
            {
                // Tab 0 of the note editor is the directions, any other the site instructions.
                editNoteFragment = new DriverInstructionsEditNoteFragment { CurrentTab = currentTab == DirectionsTab ? 0 : 1 };
                // The editor stays in place of the tab's fragment until a save or Back restores
                // the tab.
                FragmentManager.BeginTransaction().Replace(Resource.Id.fragment_container, editNoteFragment).Commit();
            }

            // Reached on every press except when the stop is null, so each press flips between
            // view and edit.
            editing = !editing;
            btnMenu.Tag = new Java.Lang.String(editing ? "EDIT" : "VIEW");
        }

        private void Save()
        {
            if (currentTab == AddressTab)
            {
                // One delivery address per route: an existing row is updated, otherwise a new one
                // with ID 0 is inserted.
                var address = TransactionDatabase.Find<TransactionDeliveryAddress>(d => d.RouteId == CustomerStop.RouteId) ?? new TransactionDeliveryAddress { RouteId = CustomerStop.RouteId };
                address.Name = deliveryAddressFragment.txtName.Text;
                address.Address1 = deliveryAddressFragment.txtAddress1.Text;
                address.Address2 = deliveryAddressFragment.txtAddress2.Text;
                address.City = deliveryAddressFragment.txtCity.Text;
                address.State = deliveryAddressFragment.txtState.Text;
                address.ZIP = deliveryAddressFragment.txtZIP.Text;
                address.EmailAddress = deliveryAddressFragment.txtEmailAddress.Text;
                if (address.ID == 0)
                    TransactionDatabase.Insert(address);
                else
                    TransactionDatabase.Update(address);
            }
            else
            {
                string message = editNoteFragment.txtEdit.Text;
                // Each save inserts a new instruction record rather than replacing one, and the
                // stop's own copy is also updated in the main database.
                TransactionDatabase.Insert(new TransactionDriverInstructions { CustomerStopID = CustomerStop.ID, RouteId = CustomerStop.RouteId, Type = currentTab == DirectionsTab ? DriverInstructionsType.Driver : DriverInstructionsType.Site, Message = message });

                if (currentTab == DirectionsTab)
                    CustomerStop.DriverDirections = message;
                else
                    CustomerStop.SiteInstructions = message;
                Database.Update(CustomerStop);
            }
        }

        /// <summary>
        /// Shows the current tab again as stored, read-only.
        /// </summary>
        private void ShowTab()
        {
            btnMenu.Tag = new Java.Lang.String("VIEW");
            // Hides the keyboard the edit may have left open.
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            FragmentManager.BeginTransaction().Replace(Resource.Id.fragment_container, tabFragments[currentTab]).Commit();
        }

        public override void OnBackPressed()
        {
            if (!editing)
            {
                base.OnBackPressed();
                return;
            }

            // Cleared before ShowTab, so nothing is saved and the restored tab is read-only.
            editing = false;
            ShowTab();
        }
    }
}
