/*
 * Holds a maintenance window as two long values that are read from and written to the JSON keys
 * maintenanceStart and maintenanceEnd. It also exposes both as DateTime properties, which
 * UnixTimeFormatHelper converts on every read.
 */
using System;
using System.Text.Json.Serialization;
using Mobile.Infrastructure.Server.Connection.Maintenance;
using Core.Tools.Time;

namespace Mobile.Infrastructure.Maintenance
{
    [Serializable]
    public class MaintenancePeriodInfo : IMaintenancePeriodInfo
    {
        /// <summary>
        /// With no arguments, both stored values stay 0 until their setters run, as happens when
        /// the downloader deserializes into this type.
        /// </summary>
        public MaintenancePeriodInfo()
        {
        }

        public MaintenancePeriodInfo(DateTime maintenanceStart, DateTime maintenanceEnd)
        {
            MaintenanceStartUnixFormat = UnixTimeFormatHelper.GetTotalSecondsFrom1970(maintenanceStart);
            MaintenanceEndUnixFormat = UnixTimeFormatHelper.GetTotalSecondsFrom1970(maintenanceEnd);
        }

        [JsonPropertyName("maintenanceStart")]
        public long MaintenanceStartUnixFormat { get; set; }

        [JsonPropertyName("maintenanceEnd")]
        public long MaintenanceEndUnixFormat { get; set; }

        [JsonIgnore]
        public DateTime MaintenanceStart => UnixTimeFormatHelper.GetDateTimeFromSeconds(MaintenanceStartUnixFormat);

        [JsonIgnore]
        public DateTime MaintenanceEnd => UnixTimeFormatHelper.GetDateTimeFromSeconds(MaintenanceEndUnixFormat);
    }
}
