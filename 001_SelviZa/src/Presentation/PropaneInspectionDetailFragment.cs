/*
 * Shows three editable lists (tanks, regulators and appliances) for a propane inspection. Each
 * list's rows come from a list held on the hosting PropaneInspectionActivity. OnCreateView wires
 * the controls and then calls GetData, which builds the adapters and disables the Edit and Delete
 * buttons. Tapping a row turns those buttons on. Add and Edit hand a detail fragment to the
 * activity's SetFragment, passing -1 for a new item or else the selected row index. Delete asks
 * for confirmation, removes the item from the activity's list and calls GetData again.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Presentation;
using System;
using System.Collections.Generic;

namespace SelviZa.Presentation
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PropaneInspectionDetailFragment : Fragment
    {
        /// <summary>
        /// Kept after inflation because the delete dialogs take their Context from it.
        /// </summary>
        private View view;

        /// <summary>
        /// The tank row click handler reads EquipmentID through this adapter's indexer, so it must
        /// match what lstTanks currently shows.
        /// </summary>
        private PropaneInspectionTankListFragmentRowAdapter tankAdapter;
        private ListView lstTanks;
        private ImageButton btnTankEdit;
        private ImageButton btnTankDelete;

        private PropaneInspectionRegulatorListFragmentRowAdapter regulatorAdapter;
        private ListView lstRegulators;
        private ImageButton btnRegulatorEdit;
        private ImageButton btnRegulatorDelete;

        private PropaneInspectionApplianceListFragmentRowAdapter applianceAdapter;
        private ListView lstAppliances;
        private ImageButton btnApplianceEdit;
        private ImageButton btnApplianceDelete;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            view = inflater.Inflate(Resource.Layout.PropaneInspection_Detail, container, false);

            lstTanks = view.FindViewById<ListView>(Resource.Id.lstTanks);
            lstTanks.FastScrollEnabled = true;
            lstTanks.ItemClick += lstTanks_ItemClick;
            // Single choice mode makes CheckedItemPosition follow the last tapped row; the Edit
            // and Delete handlers rely on it and treat -1 as no selection.
            lstTanks.ChoiceMode = ChoiceMode.Single;
            lstTanks.SetSelector(Resource.Color.mango_menu_background_select_highlight);
            // The Add button is not stored in a field because nothing disables it.
            view.FindViewById<ImageButton>(Resource.Id.btnTankAdd).Click += btnTankAdd_Click;
            btnTankEdit = view.FindViewById<ImageButton>(Resource.Id.btnTankEdit);
            btnTankEdit.Click += btnTankEdit_Click;
            btnTankDelete = view.FindViewById<ImageButton>(Resource.Id.btnTankDelete);
            btnTankDelete.Click += btnTankDelete_Click;

            lstRegulators = view.FindViewById<ListView>(Resource.Id.lstRegulators);
            lstRegulators.FastScrollEnabled = true;
            lstRegulators.ItemClick += lstRegulators_ItemClick;
            lstRegulators.ChoiceMode = ChoiceMode.Single;
            lstRegulators.SetSelector(Resource.Color.mango_menu_background_select_highlight);
            view.FindViewById<ImageButton>(Resource.Id.btnRegulatorAdd).Click += btnRegulatorAdd_Click;
            btnRegulatorEdit = view.FindViewById<ImageButton>(Resource.Id.btnRegulatorEdit);
            btnRegulatorEdit.Click += btnRegulatorEdit_Click;
            btnRegulatorDelete = view.FindViewById<ImageButton>(Resource.Id.btnRegulatorDelete);
            btnRegulatorDelete.Click += btnRegulatorDelete_Click;

            lstAppliances = view.FindViewById<ListView>(Resource.Id.lstAppliances);
            lstAppliances.FastScrollEnabled = true;
            lstAppliances.ItemClick += lstAppliances_ItemClick;
            lstAppliances.ChoiceMode = ChoiceMode.Single;
            lstAppliances.SetSelector(Resource.Color.mango_menu_background_select_highlight);
            view.FindViewById<ImageButton>(Resource.Id.btnApplianceAdd).Click += btnApplianceAdd_Click;
            btnApplianceEdit = view.FindViewById<ImageButton>(Resource.Id.btnApplianceEdit);
            btnApplianceEdit.Click += btnApplianceEdit_Click;
            btnApplianceDelete = view.FindViewById<ImageButton>(Resource.Id.btnApplianceDelete);
            btnApplianceDelete.Click += btnApplianceDelete_Click;

            // Must run after the FindViewById calls above, because GetData writes to the Edit and
            // Delete buttons.
            GetData();

            return view;
        }

        /// <summary>
        /// Rebuilds all three adapters from the activity's current lists and disables all six
        /// Edit/Delete buttons. Deleting from any one list therefore also disables the buttons of
        /// the other two lists until a row is tapped again.
        /// </summary>
        private void GetData()
        {
            btnTankEdit.Enabled = false;
            btnTankDelete.Enabled = false;
            tankAdapter = new PropaneInspectionTankListFragmentRowAdapter(Activity, ((PropaneInspectionActivity)Activity).PropaneTanks);
            lstTanks.Adapter = tankAdapter;

            btnRegulatorEdit.Enabled = false;
            btnRegulatorDelete.Enabled = false;
            regulatorAdapter = new PropaneInspectionRegulatorListFragmentRowAdapter(Activity, ((PropaneInspectionActivity)Activity).PropaneRegulators);
            lstRegulators.Adapter = regulatorAdapter;

            btnApplianceEdit.Enabled = false;
            btnApplianceDelete.Enabled = false;
            applianceAdapter = new PropaneInspectionApplianceListFragmentRowAdapter(Activity, ((PropaneInspectionActivity)Activity).PropaneAppliances);
            lstAppliances.Adapter = applianceAdapter;
        }

        private void lstTanks_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            btnTankEdit.Enabled = true;
            // Edit is always allowed, but Delete is enabled only for a row whose EquipmentID is
            // -1. For example, a tank with EquipmentID 42 can be edited but not deleted.
            btnTankDelete.Enabled = tankAdapter[e.Position].EquipmentID == -1;
        }

        /// <summary>
        /// An index of -1 tells the detail fragment that it is adding a tank, not editing an
        /// existing one.
        /// </summary>
        private void btnTankAdd_Click(object sender, EventArgs e)
        {
            ((PropaneInspectionActivity)Activity).SetFragment(Resource.String.propaneInspection_AddTank, new PropaneInspectionTankDetailFragment(-1), true);
        }

        private void btnTankEdit_Click(object sender, EventArgs e)
        {
            if (lstTanks.CheckedItemPosition > -1)
            {
                // The position is copied before ClearChoices, because clearing resets
                // CheckedItemPosition to -1. The cleared choice means no row shows as selected
                // when this list is displayed again.
                int selectedIndex = lstTanks.CheckedItemPosition;
                lstTanks.ClearChoices();
                ((PropaneInspectionActivity)Activity).SetFragment(Resource.String.propaneInspection_EditTank, new PropaneInspectionTankDetailFragment(selectedIndex), true);
            }
        }

        private void btnTankDelete_Click(object sender, EventArgs e)
        {
            if (lstTanks.CheckedItemPosition > -1)
            {
                // The prompt resource is a format string whose placeholder is filled with the item
                // noun, here the tank label. The Yes lambda reads CheckedItemPosition when Yes is
                // pressed, not when the dialog opens.
                Dialog alertDialog = new AlertDialog.Builder(view.Context).SetMessage(string.Format(GetString(Resource.String.message_Prompt_AreYouSure), GetString(Resource.String.propaneInspection_Tank))).SetPositiveButton(Resource.String.button_Yes, (alertDialogSender, alertDialogEventArgs) =>
                {
                    ((PropaneInspectionActivity)Activity).PropaneTanks.Remove(((PropaneInspectionActivity)Activity).PropaneTanks[lstTanks.CheckedItemPosition]);
                    // Rebinding makes the list reflect the removal and disables the buttons until
                    // a new row is tapped.
                    GetData();
                }).SetNegativeButton(Resource.String.button_No, (alertDialogSender, alertDialogEventArgs) => { }).SetCancelable(true).Create();
                // No and cancelling via back or an outside tap both close the dialog without
                // changing any list.
                alertDialog.Show();
            }
        }

        private void lstRegulators_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            btnRegulatorEdit.Enabled = true;
            // Regulators follow the same rule as tanks: Delete is enabled only when EquipmentID is
            // -1.
            btnRegulatorDelete.Enabled = regulatorAdapter[e.Position].EquipmentID == -1;
        }

        private void btnRegulatorAdd_Click(object sender, EventArgs e)
        {
            ((PropaneInspectionActivity)Activity).SetFragment(Resource.String.propaneInspection_AddRegulator, new PropaneInspectionRegulatorDetailFragment(-1), true);
        }

        private void btnRegulatorEdit_Click(object sender, EventArgs e)
        {
            if (lstRegulators.CheckedItemPosition > -1)
            {
                // Captured before ClearChoices for the same reason as in the tank Edit handler.
                int selectedIndex = lstRegulators.CheckedItemPosition;
                lstRegulators.ClearChoices();
                ((PropaneInspectionActivity)Activity).SetFragment(Resource.String.propaneInspection_EditRegulator, new PropaneInspectionRegulatorDetailFragment(selectedIndex), true);
            }
        }

        private void btnRegulatorDelete_Click(object sender, EventArgs e)
        {
            if (lstRegulators.CheckedItemPosition > -1)
            {
                Dialog alertDialog = new AlertDialog.Builder(view.Context).SetMessage(string.Format(GetString(Resource.String.message_Prompt_AreYouSure), GetString(Resource.String.propaneInspection_Regulator))).SetPositiveButton(Resource.String.button_Yes, (alertDialogSender, alertDialogEventArgs) =>
                {
                    ((PropaneInspectionActivity)Activity).PropaneRegulators.Remove(((PropaneInspectionActivity)Activity).PropaneRegulators[lstRegulators.CheckedItemPosition]);
                    // This rebinds all three lists, not just regulators.
                    GetData();
                }).SetNegativeButton(Resource.String.button_No, (alertDialogSender, alertDialogEventArgs) => { }).SetCancelable(true).Create();
                alertDialog.Show();
            }
        }

        private void lstAppliances_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            btnApplianceEdit.Enabled = true;
            // Appliances have no EquipmentID check, so any tapped appliance can be both edited and
            // deleted.
            btnApplianceDelete.Enabled = true;
        }

        private void btnApplianceAdd_Click(object sender, EventArgs e)
        {
            ((PropaneInspectionActivity)Activity).SetFragment(Resource.String.propaneInspection_AddAppliance, new PropaneInspectionApplianceDetailFragment(-1), true);
        }

        private void btnApplianceEdit_Click(object sender, EventArgs e)
        {
            if (lstAppliances.CheckedItemPosition > -1)
            {
                int selectedIndex = lstAppliances.CheckedItemPosition;
                // Clearing happens before navigating, so the list shows no stale selection when it
                // is displayed again.
                lstAppliances.ClearChoices();
                ((PropaneInspectionActivity)Activity).SetFragment(Resource.String.propaneInspection_EditAppliance, new PropaneInspectionApplianceDetailFragment(selectedIndex), true);
            }
        }

        private void btnApplianceDelete_Click(object sender, EventArgs e)
        {
            if (lstAppliances.CheckedItemPosition > -1)
            {
                Dialog alertDialog = new AlertDialog.Builder(view.Context).SetMessage(string.Format(GetString(Resource.String.message_Prompt_AreYouSure), GetString(Resource.String.propaneInspection_Appliance))).SetPositiveButton(Resource.String.button_Yes, (alertDialogSender, alertDialogEventArgs) =>
                {
                    ((PropaneInspectionActivity)Activity).PropaneAppliances.Remove(((PropaneInspectionActivity)Activity).PropaneAppliances[lstAppliances.CheckedItemPosition]);
                    // After the appliance is removed, all three lists are rebuilt and every
                    // Edit/Delete button is disabled.
                    GetData();
                }).SetNegativeButton(Resource.String.button_No, (alertDialogSender, alertDialogEventArgs) => { }).SetCancelable(true).Create();
                alertDialog.Show();
            }
        }
    }
}
