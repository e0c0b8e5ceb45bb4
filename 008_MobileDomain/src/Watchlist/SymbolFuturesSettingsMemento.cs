/*
 * Persisted futures settings holding an optional expiration time; the map converts a loaded value
 * to UTC and keeps null as null.
 */
namespace Mobile.Domain.Watchlist
{
    using Core.Mapper.Configuration;
    using System;

    public class SymbolFuturesSettingsMemento
    {
        public DateTime? ExpirationDateTimeMinutesUtc { get; set; }
    }

    internal class SymbolFuturesSettingsMementoMap : ClassMap<SymbolFuturesSettingsMemento>
    {
        public SymbolFuturesSettingsMementoMap()
        {
            Map(t => t.ExpirationDateTimeMinutesUtc, (t, value) => t.ExpirationDateTimeMinutesUtc = value?.ToUniversalTime());
        }
    }
}
