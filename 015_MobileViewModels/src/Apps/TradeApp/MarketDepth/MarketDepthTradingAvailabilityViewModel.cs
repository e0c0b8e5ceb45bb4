/*
 * Tracks whether trading is open for one symbol. When it is closed, it exposes the next session's
 * start as user-time text and the time left until then. Two calculated fields read these from the
 * trading sessions calculator and give null until the calculator is ready. A clock tick each
 * second re-checks the open state and refreshes both fields. Symbol updates, session
 * invalidations, the calculator's ready change and a switch to closed refresh them too. Dispose
 * detaches every handler attached in the constructor and disposes the session value source.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain;
using Mobile.Domain.Symbols.TradingSessions;
using Mobile.Domain.Symbols;
using System;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Time;
using Mobile.ViewModels.Base;
using Mobile.Domain.ValueSources;
using Mobile.Domain.User;
using Mobile.LocalizedStrings;
using ISymbol = Mobile.Domain.Symbols.ISymbol;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth
{
    [Export(InstanceKind.Dependency, typeof(IMarketDepthTradingAvailabilityViewModel))]
    public sealed class MarketDepthTradingAvailabilityViewModel : ViewModel, IMarketDepthTradingAvailabilityViewModel, ISecondPassedEventListener
    {
        private readonly IActiveStateClockService _clockService;
        private readonly ICalculatedField<string> _startTimeOfNextSessionText;
        private readonly ISymbol _symbol;
        private readonly ICalculatedField<TimeSpan?> _timeToNextOpenSession;
        private readonly ITradingSessionsCalculator _tradingSessionsCalculator;
        /// <summary>
        /// Used only for its Invalidated event and for disposal; its value is not read here.
        /// </summary>
        private readonly IValueSourcePerDependency<bool?> _tradingSessionValueSource;
        private readonly IUserTimeService _userTimeService;
        /// <summary>
        /// Written only through IsTradingActive and only while the calculator is ready, so it stays
        /// false until then.
        /// </summary>
        private bool _isTradingActive;

        public MarketDepthTradingAvailabilityViewModel(
            ISymbol symbol,
            ISymbolTradingSessionValueSourceFactory symbolTradingSessionValueSourceFactory,
            ITradingSessionsCalculator tradingSessionsCalculator,
            IUserTimeService userTimeService,
            IActiveStateClockService clockService)
        {
            _symbol = symbol;
            _clockService = clockService;
            _tradingSessionsCalculator = tradingSessionsCalculator;
            _userTimeService = userTimeService;

            _tradingSessionValueSource = symbolTradingSessionValueSourceFactory.CreateValueSource(_symbol);
            _tradingSessionValueSource.Invalidated += RaiseTimersPropertyChanged;

            _symbol.Updated += RaiseTimersPropertyChanged;

            _tradingSessionsCalculator.IsReadyChanged += OnTradingSessionsCalculatorIsReadyChanged;

            _startTimeOfNextSessionText =
                this.CreateCalculatedField(nameof(StartTimeOfNextSessionText), GetFormattedTextForStartOfNextSession);

            _timeToNextOpenSession =
                this.CreateCalculatedField(nameof(TimeToNextOpenSession), CalculateTimeToNextOpenSession);

            // Registered as a weak reference so the clock does not hold this view model; Dispose
            // still removes the listener explicitly.
            _clockService.SecondPassedEvent.AddListener(this, forceWeakReference: true);

            // Sets the initial state at once instead of waiting for the first tick.
            UpdateIsTradingActiveIfReady();
        }

        public bool IsTradingActive
        {
            get => _isTradingActive;

            private set
            {
                // SetProperty returns true only on an actual change, so the follow-up runs on
                // transitions, not on every tick.
                if (SetProperty(ref _isTradingActive, value))
                {
                    OnIsTradingActiveValueChanged();
                }
            }
        }

        public string StartTimeOfNextSessionText => _startTimeOfNextSessionText.Value;

        public TimeSpan? TimeToNextOpenSession => _timeToNextOpenSession.Value;

        /// <summary>
        /// The open state is updated first, so a switch to closed triggers its own refresh, and
        /// then both fields refresh again regardless.
        /// </summary>
        public void OnSecondPassed()
        {
            UpdateIsTradingActiveIfReady();
            RaiseTimersPropertyChanged();
        }

        private string GetFormattedTextForStartOfNextSession()
        {
            var startOfNextSession = CalculateStartOfNextSession();
            if (startOfNextSession == null)
            {
                return null;
            }

            // Fixed patterns put the day first and use a 24-hour clock.
            var date = startOfNextSession.Value.ToString("dd/MM/yyyy");
            var time = startOfNextSession.Value.ToString("HH:mm:ss");
            return MobileStrings.NextSessionStartsOn_0_At_1.Format(date, time);
        }

        private DateTime? CalculateStartOfNextSession()
        {
            if (!_tradingSessionsCalculator.IsReady)
            {
                return null;
            }

            var startOfNextSession = _tradingSessionsCalculator.GetStartTimeOfNextSession(_symbol);
            // The calculator's time is converted to the user's time before formatting; the
            // remaining time is a span and is not converted.
            return _userTimeService.ConvertToUserTime(startOfNextSession);
        }

        private TimeSpan? CalculateTimeToNextOpenSession()
        {
            if (_tradingSessionsCalculator.IsReady)
            {
                return _tradingSessionsCalculator.GetTimeTillNextSession(_symbol);
            }

            return null;
        }

        /// <summary>
        /// When readiness flips, both fields recompute and so move to or from null.
        /// </summary>
        private void OnTradingSessionsCalculatorIsReadyChanged()
        {
            _startTimeOfNextSessionText.Refresh();
            _timeToNextOpenSession.Refresh();
        }

        private void OnIsTradingActiveValueChanged()
        {
            // Only closing refreshes here; on opening, the fields keep their values until the next
            // tick refreshes them.
            if (!IsTradingActive)
            {
                _startTimeOfNextSessionText.Refresh();
                _timeToNextOpenSession.Refresh();
            }
        }

        private void UpdateIsTradingActiveIfReady()
        {
            if (_tradingSessionsCalculator.IsReady)
            {
                IsTradingActive = _tradingSessionsCalculator.IsMarketOpenNow(_symbol);
            }
        }

        private void RaiseTimersPropertyChanged()
        {
            _startTimeOfNextSessionText.Refresh();
            _timeToNextOpenSession.Refresh();
        }

        /// <summary>
        /// Unhooks the clock, value source, symbol and calculator before disposing the value source
        /// it created.
        /// </summary>
        public override void Dispose()
        {
            _clockService.SecondPassedEvent.RemoveListener(this);
            _tradingSessionValueSource.Invalidated -= RaiseTimersPropertyChanged;
            _symbol.Updated -= RaiseTimersPropertyChanged;
            _tradingSessionsCalculator.IsReadyChanged -= OnTradingSessionsCalculatorIsReadyChanged;
            _tradingSessionValueSource.Dispose();
            base.Dispose();
        }
    }
}
