/*
 * Full symbol model combining readiness, disposal, an id, sorting, update notification, writable
 * quotes and a last-update time. On top of these it adds trading, commission, swap, distance,
 * size, schedule and asset data. Several settings have their own change events, while Update takes
 * a whole replacement symbol and Updated signals a general change. Schedule-related events pass a
 * string alongside the new value.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Equality;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Sorting;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.TradingSessions;
using Mobile.Domain.Trading;

namespace Mobile.Domain.Symbols
{
    public interface ISymbol :
        IReadyStatusProvider,
        IDisposable,
        IDomainObjectWithId,
        ISortable,
        INotifyUpdatedEvent,
        IWritableSymbolQuotes,
        IHasUtcLastUpdateTime
    {
        SymbolPersistenceId PersistenceId { get; }

        /// <summary>
        /// Both rollover days are nullable DayOfWeek values, so check HasValue before use.
        /// </summary>
        DayOfWeek? Swap3DaysRollover { get; }
        DayOfWeek? RolloverCommission3Days { get; }
        decimal SwapShort { get; }
        decimal SwapLong { get; }
        IVolumeConstraints VolumeConstraints { get; }
        decimal BaseCommission { get; }
        CommissionType CommissionType { get; }

        decimal MinCommission { get; }
        string MinCommissionAssetName { get; }
        MinCommissionType MinCommissionType { get; }

        decimal AdministrativeCharge { get; }

        GracePeriod GracePeriod { get; }

        long? LeverageId { get; }

        bool IsTradingEnabled { get; }

        TradingMode TradingMode { get; }

        SymbolDistanceType DistanceType { get; }
        decimal MinLanmeTorDistance { get; }
        decimal MinStopLossDistance { get; }

        decimal MinGuaranteedStopLossDistance { get; }

        decimal GuaranteedCharge { get; }

        long GuaranteedStopLossScheduleId { get; }

        /// <summary>
        /// Three separate constraint sets cover stake, lots and units sizing, each with a minimum,
        /// maximum and step.
        /// </summary>
        ISizeConstraints StakeConstraints { get; }
        ISizeConstraints LotsConstraints { get; }
        ISizeConstraints UnitsConstraints { get; }

        SwapCalculationType SwapCalculationType { get; }

        string TradingCentralAlias { get; }
        string BbspAlias { get; }
        string AutochartistAlias { get; }

        string MeasurementUnits { get; }

        IAssetClass AssetClass { get; }
        ISymbolCategory Category { get; }

        decimal LotSize { get; }

        bool IsEnabled { get; }

        string Description { get; }

        IAsset BaseAsset { get; }

        IAsset QuoteAsset { get; }

        IEnumerable<ISymbolTradingInterval> TradingIntervals { get; }

        TimeZoneInfo ScheduleTimeZone { get; }

        SymbolFuturesSettingsBase FuturesSettings { get; }

        bool MarketIsAlwaysOpen { get; }

        bool IsInPopularMarkets { get; }
        
        bool IsShortSellingEnabled { get; }

        string Tags { get; }

        string InternalAlias { get; }

        bool SubscribeForQuotes { get; }

        bool IsGuaranteedStopLossAllowed { get;}

        event Action MinGuaranteedStopLossDistanceChanged;

        event Action GuaranteedStopLossScheduleIdChanged;

        event Action IsGuaranteedStopLossAllowedChanged;

        /// <summary>
        /// The intervals, holidays, time zone, always-open and futures events each carry a string
        /// first argument followed by the new value.
        /// </summary>
        event Action<string, IEnumerable<ISymbolTradingInterval>> TradingIntervalsChanged;

        event Action<string, IEnumerable<ISymbolHoliday>> HolidaysChanged;

        event Action<string, TimeZoneInfo> ScheduleTimeZoneChanged;

        event Action<string, bool> MarketIsAlwaysOpenChanged;

        event Action<string, SymbolFuturesSettingsBase> FuturesSettingsChanged;

        event Action Updated;

        /// <summary>
        /// Update takes a whole ISymbol, the same pattern ILightSymbol uses.
        /// </summary>
        void Update(ISymbol newSymbol);

        string Name { get;}

        bool IsArchived { get; }

        decimal PnlConversionFeeRate { get; }

        /// <summary>
        /// Holidays is an array, while TradingIntervals is an IEnumerable.
        /// </summary>
        ISymbolHoliday[] Holidays { get; }
    }
}
