/*
 * Holds one symbol's trading rules as mostly private-set properties and forwards its live quotes
 * to a SymbolQuotes object. The constructor turns null inputs into empty strings, empty arrays,
 * zero-valued swap and grace period objects, UTC and empty futures settings, so these read
 * non-null after construction. Readiness is derived from the quotes: the constructor seeds it, and
 * OnQuotesChanged keeps it current, raising events only on a transition. After construction,
 * Update is the only writer of the rules. Dispose detaches from the quotes and drops listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Threading;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Listeners;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.TradingSessions;
using Mobile.Domain.Symbols.Trend;

namespace Mobile.Domain.Symbols
{
    /// <summary>
    /// A tradable symbol with its trading rules and its live quotes. Update copies the rules of a
    /// newer copy of the same symbol and raises the events of what changed. The symbol is ready
    /// once both bid and ask have been received.
    /// </summary>
    public class Symbol : ISymbol
    {
        private readonly SymbolQuotes _quotes;
        /// <summary>
        /// Listener-based twins of IsReadyChanged and Updated; at each raise point the plain event
        /// is invoked first, then these listeners.
        /// </summary>
        private readonly Event<IIsReadyChangedListener> _isReadyChangedEvent = new Event<IIsReadyChangedListener>(ThreadKind.Any);
        private readonly Event<IUpdatedEventListener> _updatedEvent = new Event<IUpdatedEventListener>(ThreadKind.Any);
        /// <summary>
        /// Cached bid-and-ask-received flag; OnQuotesChanged compares against it so events fire
        /// only when it changes.
        /// </summary>
        private bool _isReady;

        /// <summary>
        /// Update replaces _volumeConstraints and _stakeConstraints outright; the fields after them
        /// are compared first, so their change events fire only on a real difference.
        /// </summary>
        private IVolumeConstraints _volumeConstraints;
        private ISizeConstraints _stakeConstraints;
        private IEnumerable<ISymbolTradingInterval> _tradingIntervals;
        private ISymbolHoliday[] _holidays;
        private TimeZoneInfo _scheduleTimeZone;
        private bool _marketIsAlwaysOpen;
        private SymbolFuturesSettingsBase _futuresSettings;
        private decimal _minGuaranteedStopLossDistance;
        private long _guaranteedStopLossScheduleId;
        private bool _isGuaranteedStopLossAllowed;

        /// <summary>
        /// Arguments are positional and many share a type; ArchivedSymbolFactory and the server
        /// translator pass them in this order.
        /// </summary>
        public Symbol(
            long id,
            string name,
            IAssetClass assetClass,
            ISymbolCategory category,
            IVolumeConstraints volumeConstraints,
            ISizeConstraints stakeConstraints,
            SymbolQuotes quotes,
            IEnumerable<ISymbolTradingInterval> tradingIntervals,
            IAsset baseAsset,
            IAsset quoteAsset,
            bool isEnabled,
            string description,
            decimal sortingNumber,
            string measurementUnits,
            SymbolSwap swap,
            decimal lotSize,
            decimal baseCommission,
            CommissionType commissionType,
            decimal minCommission,
            string minCommissionAssetName,
            MinCommissionType minCommissionType,
            bool marketIsAlwaysOpen,
            bool isInPopularMarkets,
            string tags,
            string internalAlias,
            DateTime utcLastUpdateTime,
            bool isShortSellingEnabled,
            decimal administrativeCharge,
            GracePeriod gracePeriod,
            TimeZoneInfo scheduleTimeZone,
            long? leverageId,
            TradingMode tradingMode,
            bool isGuaranteedStopLossAllowed,
            decimal minLanmeTorDistance,
            decimal minStopLossDistance,
            decimal minGuaranteedStopLossDistance,
            decimal guaranteedCharge,
            SymbolDistanceType distanceType,
            long guaranteedStopLossScheduleId,
            SwapCalculationType swapCalculationType,
            int? unifiedId,
            string tradingCentralAlias,
            string autochartistAlias,
            bool isArchived,
            decimal pnlConversionFeeRate,
            SymbolFuturesSettingsBase futuresSettings,
            IEnumerable<ISymbolHoliday> holidays,
            string bbspAlias)
        {
            Id = id;
            Name = name ?? string.Empty;
            AssetClass = assetClass;
            Category = category;
            _volumeConstraints = volumeConstraints;
            _stakeConstraints = stakeConstraints;
            // A missing quotes object is replaced with a SymbolQuotes(0, 0), so the forwarding
            // members and the QuotesChanged subscription below always have a target.
            _quotes = quotes ?? new SymbolQuotes(0, 0);
            // Copied to an array so later changes to the caller's sequence do not reach this
            // symbol and Update compares against a fixed snapshot.
            _tradingIntervals = (tradingIntervals ?? Array.Empty<ISymbolTradingInterval>()).ToArray();
            BaseAsset = baseAsset;
            QuoteAsset = quoteAsset;
            IsEnabled = isEnabled;
            Description = description ?? string.Empty;
            SortingNumber = sortingNumber;
            MeasurementUnits = measurementUnits ?? string.Empty;
            // Missing swap and grace period become zero-valued objects, so SwapLong, SwapShort and
            // GracePeriod can be read after construction without null checks.
            Swap = swap ?? new SymbolSwap(0, 0);
            LotSize = lotSize;
            BaseCommission = baseCommission;
            CommissionType = commissionType;
            MinCommission = minCommission;
            MinCommissionAssetName = minCommissionAssetName ?? string.Empty;
            MinCommissionType = minCommissionType;
            _marketIsAlwaysOpen = marketIsAlwaysOpen;
            IsInPopularMarkets = isInPopularMarkets;
            Tags = tags ?? string.Empty;
            InternalAlias = internalAlias ?? string.Empty;
            UtcLastUpdateTime = utcLastUpdateTime;
            IsShortSellingEnabled = isShortSellingEnabled;
            AdministrativeCharge = administrativeCharge;
            GracePeriod = gracePeriod ?? new GracePeriod(0);
            _scheduleTimeZone = scheduleTimeZone ?? TimeZoneInfo.Utc;
            LeverageId = leverageId;
            TradingMode = tradingMode;
            _isGuaranteedStopLossAllowed = isGuaranteedStopLossAllowed;
            MinLanmeTorDistance = minLanmeTorDistance;
            MinStopLossDistance = minStopLossDistance;
            _minGuaranteedStopLossDistance = minGuaranteedStopLossDistance;
            GuaranteedCharge = guaranteedCharge;
            DistanceType = distanceType;
            _guaranteedStopLossScheduleId = guaranteedStopLossScheduleId;
            SwapCalculationType = swapCalculationType;
            // Built after Name is normalized, so it never receives a null name; like Id and Name,
            // Update never changes it.
            PersistenceId = new SymbolPersistenceId(Name, unifiedId);
            TradingCentralAlias = tradingCentralAlias ?? string.Empty;
            AutochartistAlias = autochartistAlias ?? string.Empty;
            IsArchived = isArchived;
            PnlConversionFeeRate = pnlConversionFeeRate;
            _futuresSettings = futuresSettings ?? new EmptySymbolFuturesSettings();
            _holidays = (holidays ?? Array.Empty<ISymbolHoliday>()).ToArray();
            BbspAlias = bbspAlias ?? string.Empty;

            // Readiness is seeded before subscribing; otherwise the first quote change would
            // compare against false and raise IsReadyChanged for a symbol that was already ready.
            _isReady = _quotes.IsBidReceived && _quotes.IsAskReceived;
            _quotes.QuotesChanged += OnQuotesChanged;
        }

        public long Id { get; }

        public string Name { get; }

        public SymbolPersistenceId PersistenceId { get; }

        public bool IsArchived { get; private set; }

        public string Description { get; private set; }

        public IAssetClass AssetClass { get; private set; }

        public ISymbolCategory Category { get; private set; }

        public IAsset BaseAsset { get; private set; }

        public IAsset QuoteAsset { get; private set; }

        public bool IsEnabled { get; private set; }

        public decimal SortingNumber { get; private set; }

        public string SortingName => Name;

        public string MeasurementUnits { get; private set; }

        public SymbolSwap Swap { get; private set; }

        /// <summary>
        /// The swap parts are read through the Swap object, so they all change together when Update
        /// replaces it.
        /// </summary>
        public decimal SwapLong => Swap.Long;

        public decimal SwapShort => Swap.Short;

        public DayOfWeek? Swap3DaysRollover => Swap.ThreeDaysRollover;

        public DayOfWeek? RolloverCommission3Days => Swap.RolloverCommission3Days;

        public SwapCalculationType SwapCalculationType { get; private set; }

        public decimal LotSize { get; private set; }

        public IVolumeConstraints VolumeConstraints => _volumeConstraints;

        public ISizeConstraints StakeConstraints => _stakeConstraints;

        /// <summary>
        /// Volume limits expressed in lots of LotSize.
        /// </summary>
        public ISizeConstraints LotsConstraints =>
            new SizeConstraints(_volumeConstraints.MinQuantity, _volumeConstraints.MaxQuantity, _volumeConstraints.StepQuantity);

        /// <summary>
        /// Built anew on each read from the volume constraints' Min, Max and Step, while
        /// LotsConstraints uses the quantity figures; both follow Update's replacement of the
        /// constraints at once.
        /// </summary>
        public ISizeConstraints UnitsConstraints =>
            new SizeConstraints(_volumeConstraints.Min, _volumeConstraints.Max, _volumeConstraints.Step);

        public decimal BaseCommission { get; private set; }

        public CommissionType CommissionType { get; private set; }

        public decimal MinCommission { get; private set; }

        public string MinCommissionAssetName { get; private set; }

        public MinCommissionType MinCommissionType { get; private set; }

        public decimal AdministrativeCharge { get; private set; }

        public GracePeriod GracePeriod { get; private set; }

        public long? LeverageId { get; private set; }

        public TradingMode TradingMode { get; private set; }

        /// <summary>
        /// Needs all three conditions: for example, an enabled, unarchived symbol in any mode other
        /// than FullAccess still reports false.
        /// </summary>
        public bool IsTradingEnabled => IsEnabled && !IsArchived && TradingMode == TradingMode.FullAccess;

        public SymbolDistanceType DistanceType { get; private set; }

        public decimal MinLanmeTorDistance { get; private set; }

        public decimal MinStopLossDistance { get; private set; }

        public decimal MinGuaranteedStopLossDistance => _minGuaranteedStopLossDistance;

        public decimal GuaranteedCharge { get; private set; }

        public long GuaranteedStopLossScheduleId => _guaranteedStopLossScheduleId;

        public bool IsGuaranteedStopLossAllowed => _isGuaranteedStopLossAllowed;

        public string TradingCentralAlias { get; private set; }

        public string BbspAlias { get; private set; }

        public string AutochartistAlias { get; private set; }

        public IEnumerable<ISymbolTradingInterval> TradingIntervals => _tradingIntervals;

        public ISymbolHoliday[] Holidays => _holidays;

        public TimeZoneInfo ScheduleTimeZone => _scheduleTimeZone;

        public SymbolFuturesSettingsBase FuturesSettings => _futuresSettings;

        public bool MarketIsAlwaysOpen => _marketIsAlwaysOpen;

        public bool IsInPopularMarkets { get; private set; }

        public bool IsShortSellingEnabled { get; private set; }

        public string Tags { get; private set; }

        public string InternalAlias { get; private set; }

        /// <summary>
        /// Archived and disabled symbols get no quotes.
        /// </summary>
        public bool SubscribeForQuotes => IsEnabled && !IsArchived;

        public decimal PnlConversionFeeRate { get; private set; }

        public DateTime UtcLastUpdateTime { get; private set; }

        /// <summary>
        /// Update raises these only when the matching value differs, after storing the new value,
        /// so handlers read the new value; the string argument is always this symbol's Name.
        /// </summary>
        public event Action MinGuaranteedStopLossDistanceChanged;
        public event Action GuaranteedStopLossScheduleIdChanged;
        public event Action IsGuaranteedStopLossAllowedChanged;
        public event Action<string, IEnumerable<ISymbolTradingInterval>> TradingIntervalsChanged;
        public event Action<string, IEnumerable<ISymbolHoliday>> HolidaysChanged;
        public event Action<string, TimeZoneInfo> ScheduleTimeZoneChanged;
        public event Action<string, bool> MarketIsAlwaysOpenChanged;
        public event Action<string, SymbolFuturesSettingsBase> FuturesSettingsChanged;
        public event Action Updated;

        public IEvent<IUpdatedEventListener> UpdatedEvent => _updatedEvent;

        #region Ready status

        public bool IsReady => _isReady;

        public event Action IsReadyChanged;

        public IEvent<IIsReadyChangedListener> IsReadyChangedEvent => _isReadyChangedEvent;

        /// <summary>
        /// Ignores which quote changed and derives readiness again from both flags. For example, a
        /// bid arriving while the ask is pending keeps false and raises nothing; the later ask
        /// flips it to true and raises both events.
        /// </summary>
        private void OnQuotesChanged(QuoteType quoteType)
        {
            var isReady = _quotes.IsBidReceived && _quotes.IsAskReceived;
            if (isReady == _isReady)
            {
                return;
            }

            _isReady = isReady;
            // The plain event fires before the listener event; handlers of either one already see
            // the new IsReady.
            IsReadyChanged?.Invoke();
            _isReadyChangedEvent.ForEachListener(listener => listener.OnIsReadyChanged(this));
        }

        #endregion

        #region Quotes

        public DigitsInfo DigitsInfo => _quotes.DigitsInfo;
        public Quote? Bid => _quotes.Bid;
        public Quote? Ask => _quotes.Ask;
        public decimal? Open => _quotes.Open;
        public Quote? High => _quotes.High;
        public Quote? Low => _quotes.Low;
        public decimal? Spread => _quotes.Spread;
        public TrendDirection BidDirection => _quotes.BidDirection;
        public TrendDirection AskDirection => _quotes.AskDirection;
        public bool IsBidReceived => _quotes.IsBidReceived;
        public bool IsAskReceived => _quotes.IsAskReceived;
        public IEvent<IQuotesChangedListener> QuotesChangedEvent => _quotes.QuotesChangedEvent;

        /// <summary>
        /// Subscriptions pass straight through to the SymbolQuotes, which holds the handlers; the
        /// two direction events below work the same way.
        /// </summary>
        public event Action<QuoteType> QuotesChanged
        {
            add => _quotes.QuotesChanged += value;
            remove => _quotes.QuotesChanged -= value;
        }

        public event Action AskDirectionChanged
        {
            add => _quotes.AskDirectionChanged += value;
            remove => _quotes.AskDirectionChanged -= value;
        }

        public event Action BidDirectionChanged
        {
            add => _quotes.BidDirectionChanged += value;
            remove => _quotes.BidDirectionChanged -= value;
        }

        /// <summary>
        /// These members only forward; IsReady follows whenever SymbolQuotes raises QuotesChanged.
        /// </summary>
        public void RaiseQuotesChangedEvent(IQuoteChangedFlags quoteChangedFlags) => _quotes.RaiseQuotesChangedEvent(quoteChangedFlags);
        public void UpdateAsk(Quote newValue, TrendDirection trendDirection) => _quotes.UpdateAsk(newValue, trendDirection);
        public void UpdateBid(Quote newValue, TrendDirection trendDirection) => _quotes.UpdateBid(newValue, trendDirection);
        public void UpdateOpen(decimal newValue) => _quotes.UpdateOpen(newValue);
        public void UpdateHigh(decimal newValue) => _quotes.UpdateHigh(newValue);
        public void UpdateLow(decimal newValue) => _quotes.UpdateLow(newValue);
        public void RecalculateSpread() => _quotes.RecalculateSpread();
        public void SetQuotesUnsubscribed() => _quotes.SetQuotesUnsubscribed();

        #endregion

        /// <summary>
        /// Takes the rules of a newer copy of this symbol. Quotes are kept; only their digits
        /// follow the new copy. Specific events are raised for what changed, then Updated.
        /// </summary>
        public void Update(ISymbol newSymbol)
        {
            // A null or self update does nothing and raises nothing, not even Updated.
            if (newSymbol == null || ReferenceEquals(newSymbol, this))
            {
                return;
            }

            IsArchived = newSymbol.IsArchived;
            Description = newSymbol.Description;
            AssetClass = newSymbol.AssetClass;
            Category = newSymbol.Category;
            BaseAsset = newSymbol.BaseAsset;
            QuoteAsset = newSymbol.QuoteAsset;
            IsEnabled = newSymbol.IsEnabled;
            SortingNumber = newSymbol.SortingNumber;
            MeasurementUnits = newSymbol.MeasurementUnits;
            // A new SymbolSwap is built from the newer copy's four swap values instead of sharing
            // its instance.
            Swap = new SymbolSwap(newSymbol.SwapLong, newSymbol.SwapShort, newSymbol.Swap3DaysRollover, newSymbol.RolloverCommission3Days);
            SwapCalculationType = newSymbol.SwapCalculationType;
            LotSize = newSymbol.LotSize;
            // Constraint objects are taken by reference; LotsConstraints and UnitsConstraints read
            // them on each access, so they reflect the change immediately.
            _volumeConstraints = newSymbol.VolumeConstraints;
            _stakeConstraints = newSymbol.StakeConstraints;
            BaseCommission = newSymbol.BaseCommission;
            CommissionType = newSymbol.CommissionType;
            MinCommission = newSymbol.MinCommission;
            MinCommissionAssetName = newSymbol.MinCommissionAssetName;
            MinCommissionType = newSymbol.MinCommissionType;
            AdministrativeCharge = newSymbol.AdministrativeCharge;
            GracePeriod = newSymbol.GracePeriod;
            LeverageId = newSymbol.LeverageId;
            TradingMode = newSymbol.TradingMode;
            DistanceType = newSymbol.DistanceType;
            MinLanmeTorDistance = newSymbol.MinLanmeTorDistance;
            MinStopLossDistance = newSymbol.MinStopLossDistance;
            GuaranteedCharge = newSymbol.GuaranteedCharge;
            TradingCentralAlias = newSymbol.TradingCentralAlias;
            BbspAlias = newSymbol.BbspAlias;
            AutochartistAlias = newSymbol.AutochartistAlias;
            IsInPopularMarkets = newSymbol.IsInPopularMarkets;
            IsShortSellingEnabled = newSymbol.IsShortSellingEnabled;
            Tags = newSymbol.Tags;
            InternalAlias = newSymbol.InternalAlias;
            PnlConversionFeeRate = newSymbol.PnlConversionFeeRate;
            // Plain properties are overwritten without comparison and have no event of their own;
            // Updated at the end is their only signal.
            UtcLastUpdateTime = newSymbol.UtcLastUpdateTime;

            // A null DigitsInfo on the newer copy keeps the current digits. Otherwise digits are
            // pushed only when digits or pip position differ: 5 and 4 against 5 and 4 does
            // nothing, while 3 and 2 against 5 and 4 updates.
            if (newSymbol.DigitsInfo is { } digitsInfo &&
                (digitsInfo.Digits != _quotes.DigitsInfo.Digits || digitsInfo.PipPosition != _quotes.DigitsInfo.PipPosition))
            {
                _quotes.UpdateDigitsInfo(digitsInfo.Digits, digitsInfo.PipPosition);
            }

            // Each guarded block stores the new value before invoking its event, so a handler
            // reading the property sees the new value.
            if (_minGuaranteedStopLossDistance != newSymbol.MinGuaranteedStopLossDistance)
            {
                _minGuaranteedStopLossDistance = newSymbol.MinGuaranteedStopLossDistance;
                MinGuaranteedStopLossDistanceChanged?.Invoke();
            }

            if (_guaranteedStopLossScheduleId != newSymbol.GuaranteedStopLossScheduleId)
            {
                _guaranteedStopLossScheduleId = newSymbol.GuaranteedStopLossScheduleId;
                GuaranteedStopLossScheduleIdChanged?.Invoke();
            }

            if (_isGuaranteedStopLossAllowed != newSymbol.IsGuaranteedStopLossAllowed)
            {
                _isGuaranteedStopLossAllowed = newSymbol.IsGuaranteedStopLossAllowed;
                IsGuaranteedStopLossAllowedChanged?.Invoke();
            }

            // A null interval list counts as empty. Intervals are compared only by start and end
            // second, in order, so intervals that differ in other members count as equal and the
            // old array is kept, while a reordered list counts as a change.
            var newIntervals = (newSymbol.TradingIntervals ?? Array.Empty<ISymbolTradingInterval>()).ToArray();
            if (!newIntervals.Select(i => (i.StartSecond, i.EndSecond)).SequenceEqual(_tradingIntervals.Select(i => (i.StartSecond, i.EndSecond))))
            {
                _tradingIntervals = newIntervals;
                TradingIntervalsChanged?.Invoke(Name, _tradingIntervals);
            }

            // Holidays are compared in order by HolidayKey: name, UTC start, UTC end and
            // recurrence. On a change a copy is stored, not the newer symbol's array.
            var newHolidays = newSymbol.Holidays ?? Array.Empty<ISymbolHoliday>();
            if (!newHolidays.Select(HolidayKey).SequenceEqual(_holidays.Select(HolidayKey)))
            {
                _holidays = newHolidays.ToArray();
                HolidaysChanged?.Invoke(Name, _holidays);
            }

            // Static object.Equals treats two nulls as equal and otherwise uses the time zone's
            // own equality.
            if (!Equals(_scheduleTimeZone, newSymbol.ScheduleTimeZone))
            {
                _scheduleTimeZone = newSymbol.ScheduleTimeZone;
                ScheduleTimeZoneChanged?.Invoke(Name, _scheduleTimeZone);
            }

            if (_marketIsAlwaysOpen != newSymbol.MarketIsAlwaysOpen)
            {
                _marketIsAlwaysOpen = newSymbol.MarketIsAlwaysOpen;
                MarketIsAlwaysOpenChanged?.Invoke(Name, _marketIsAlwaysOpen);
            }

            // Static object.Equals, so the comparison is whatever equality the futures settings
            // type defines.
            if (!Equals(_futuresSettings, newSymbol.FuturesSettings))
            {
                _futuresSettings = newSymbol.FuturesSettings;
                FuturesSettingsChanged?.Invoke(Name, _futuresSettings);
            }

            // Updated fires last, after the digits and all specific events, so its handlers see
            // the fully updated symbol.
            Updated?.Invoke();
            _updatedEvent.ForEachListener(listener => listener.OnUpdated());
        }

        /// <summary>
        /// The tuple gives SequenceEqual value equality over these four fields instead of comparing
        /// holiday objects by reference.
        /// </summary>
        private static (string, DateTime, DateTime, bool) HolidayKey(ISymbolHoliday holiday) =>
            (holiday.Name, holiday.StartTime.DateTimeInUtc, holiday.EndTime.DateTimeInUtc, holiday.IsRecurring);

        /// <summary>
        /// Detaches from the quotes so readiness stops following them, then clears both listener
        /// events; the quotes object itself is not disposed here.
        /// </summary>
        public void Dispose()
        {
            _quotes.QuotesChanged -= OnQuotesChanged;
            _isReadyChangedEvent.ClearListeners();
            _updatedEvent.ClearListeners();
        }

        public override string ToString() => $"{Id}: {Name}";
    }
}
