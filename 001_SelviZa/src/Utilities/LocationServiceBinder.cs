/*
 * Binder handed to clients of the location service; it exposes the service instance and a bound
 * flag that the connection sets and clears.
 */
using Android.OS;

namespace SelviZa.Utilities
{
    public class LocationServiceBinder : Binder
    {
        protected LocationService service;

        public LocationService Service
        {
            get
            {
                return service;
            }
        }

        public bool IsBound { get; set; }

        public LocationServiceBinder(LocationService service)
        {
            this.service = service;
        }
    }
}
