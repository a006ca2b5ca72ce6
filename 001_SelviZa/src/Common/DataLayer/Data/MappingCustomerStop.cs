/*
 * Carries one customer stop's map data as a Java object that can be written to and read from JSON.
 */
using Newtonsoft.Json;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// With OptIn, only members marked [JsonProperty] are serialized, so members inherited from
    /// Java.Lang.Object are left out.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class MappingCustomerStop : Java.Lang.Object
    {
        /// <summary>
        /// Defaults to an empty string rather than null when not set or absent from the JSON.
        /// </summary>
        [JsonProperty] public string Status { get; set; } = "";
        [JsonProperty] public long? ScheduledStopId { get; set; }
        [JsonProperty] public long CustomerStopId { get; set; }
        [JsonProperty] public string CustomerName { get; set; }
        [JsonProperty] public string CustomerAddress { get; set; }
        [JsonProperty] public string CustomerCityStateZip { get; set; }
        [JsonProperty] public double Latitude { get; set; }
        [JsonProperty] public double Longitude { get; set; }
        [JsonProperty] public bool Serviced { get; set; }
        [JsonProperty] public int Capacity { get; set; }
        [JsonProperty] public int PercentFull { get; set; }
        [JsonProperty] public bool Monitored { get; set; }
        [JsonProperty] public int BatteryLevel { get; set; }
        [JsonProperty] public int StatusColor { get; set; }
        [JsonProperty] public int StatusTextColor { get; set; }
        [JsonProperty] public bool WillCall { get; set; }
        /// <summary>
        /// AlarmLow defaults to 70 and AlarmCritical to 20 when not set or absent from the input
        /// JSON.
        /// </summary>
        [JsonProperty] public int AlarmLow { get; set; } = 70;
        [JsonProperty] public int AlarmCritical { get; set; } = 20;
        [JsonProperty] public bool Suspended { get; set; }
        [JsonProperty] public double OnHandQuantity { get; set; }
        [JsonProperty] public int StopColor { get; set; }
    }
}
