global using MangoMobileActivity = SelviZa.SelviZaActivity;
global using MangoMobileActivityAttribute = SelviZa.SelviZaActivityAttribute;

using System;
using System.Linq;
using Android.App;
using Android.OS;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa
{
    /// <summary>
    /// Names the string resource an activity shows as its title.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SelviZaActivityAttribute : Attribute
    {
        public int TitleResourceId { get; set; }
    }

    /// <summary>
    /// Base of the app's screens: sets the title from SelviZaActivityAttribute, hands on the
    /// settings and databases of DataAccess, and holds the checks made before a route is started
    /// or the truck unloaded.
    /// </summary>
    public class SelviZaActivity : Activity
    {
        public static HandheldClass HandheldClassSettings { get { return DataAccess.HandheldClassSettings; } }
        public static Branch BranchSettings { get { return DataAccess.BranchSettings; } }
        public static TodaysRoute TodaysRouteSettings { get { return DataAccess.TodaysRouteSettings; } }
        public static MangoDatabase Database { get { return DataAccess.Database; } }
        public static MangoDatabase TransactionDatabase { get { return DataAccess.TransactionDatabase; } }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var attribute = (SelviZaActivityAttribute)Attribute.GetCustomAttribute(GetType(), typeof(SelviZaActivityAttribute));
            if (attribute != null && attribute.TitleResourceId != 0)
                Title = GetString(attribute.TitleResourceId);
        }

        /// <summary>
        /// False, with the string resource to show in messageResource, while the day is not ready
        /// to unload: stops left unserviced when all must be served, no ending mileage when mileage
        /// is forced (unless ignoreMileageChecks), or a forced afternoon vehicle inspection not yet
        /// done or printed.
        /// </summary>
        public bool IsOkayToUnload(bool ignoreMileageChecks, ref int messageResource)
        {
            if (HandheldClassSettings.ForceServiceOfAllStops && Database.Table<ScheduledStop>().Any(d => !d.Deleted && d.TransactionInvoiceHeaderID == null))
                messageResource = Resource.String.ServiceAllStopsRequiredBeforeUnload;
            else if (!ignoreMileageChecks && HandheldClassSettings.ForceMileageInput && TodaysRouteSettings.EndingMileage == 0)
                messageResource = Resource.String.EndingMileageRequired;
            else if (HandheldClassSettings.ForceAfternoonVehicleInspection && !TodaysRouteSettings.AfternoonVehicleInspection)
                messageResource = Resource.String.AfternoonVehicleInspectionRequiredBeforeComplete;
            else if (HandheldClassSettings.ForcePrintAfternoonVehicleInspection && !TodaysRouteSettings.PrintAfternoonVehicleInspection)
                messageResource = Resource.String.PrintAfternoonVehicleInspectionRequiredBeforeComplete;
            else
                return true;
            return false;
        }

        /// <summary>
        /// False, with the message to show in errorMessage, while the morning steps forced by the
        /// handheld class are not done: the beginning mileage and the morning vehicle inspection and
        /// its print. The message ends with what the form was about to do.
        /// </summary>
        public bool IsOkayToStartRoute(ref string errorMessage, MangoMobileForm form)
        {
            int messageResource;
            if (HandheldClassSettings.ForceMileageInput && TodaysRouteSettings.StartingMileage == 0)
                messageResource = Resource.String.BeginningMileageRequired;
            else if (HandheldClassSettings.ForceMorningVehicleInspection && !TodaysRouteSettings.MorningVehicleInspection)
                messageResource = Resource.String.VehicleInspectionRequired;
            else if (HandheldClassSettings.ForcePrintMorningVehicleInspection && !TodaysRouteSettings.PrintMorningVehicleInspection)
                messageResource = Resource.String.PrintVehicleInspectionRequired;
            else
                return true;

            errorMessage = GetString(messageResource, GetString(form == MangoMobileForm.MorningLoad ? Resource.String.beforeVerifyingTheLoad
                : form == MangoMobileForm.RouteInput ? Resource.String.beforeMakingDeliveries : Resource.String.beforeConfirmingTheLoad));
            return false;
        }
    }
}
