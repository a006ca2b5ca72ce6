/*
 * Gives each transaction a fresh GUID and reads its route GUID from today's route settings.
 */
using System;

using SelviZa.Common.DataLayer.Utility;


namespace SelviZa.BusinessLayer.Interface
{
    public class Transaction
    {
        public Guid RouteGuid => DataAccess.TodaysRouteSettings.Guid; 
        public Guid GUID { get; set; } = Guid.NewGuid();
    }
}
