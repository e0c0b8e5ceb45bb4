/*
 * Formats a symbol's futures last trade time, shifted by the user's time offset, as display text
 * for a futures settings row. It is computed at construction and recomputed on each symbol update
 * and each change in the time service's readiness. It falls back to a dash while the time service
 * isn't ready or the symbol has no last trade time. Dispose removes both subscriptions.
 */
using Mobile.Domain.Equality;
using Mobile.Domain.Symbols;
using Mobile.Domain.Time;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Symbols.Info;
using Mobile.Domain.Listeners;

namespace Mobile.ViewModels.Symbols
{
    public sealed class LastTradeDateTimeInMinutesViewModel
        : ViewModel,
            ISymbolFuturesSettingsValueViewModel,
            IUpdatedEventListener
    {
        private readonly ISymbol _symbol;
        private readonly IUserTimeService _userTimeService;
        /// <summary>
        /// Holds the formatted last trade time shown through Value.
        /// </summary>
        private string _expirationDateTimeInMinutes;

        public LastTradeDateTimeInMinutesViewModel(ISymbol symbol, IUserTimeService userTimeService)
        {
            _symbol = symbol;
            _userTimeService = userTimeService;
            _symbol.UpdatedEvent.AddListener(this);
            _userTimeService.IsReadyChanged += Recalculate;
            _expirationDateTimeInMinutes = CalculateValue();
            // Title is read once here and stored, so later reads return this same string.
            Title = MobileStrings.LastTradeDate;
        }

        public string Value
        {
            get { return _expirationDateTimeInMinutes; }
            private set { this.SetProperty(ref _expirationDateTimeInMinutes, value, nameof(Value)); }
        }

        public string Title { get; }

        public void OnUpdated()
        {
            Value = CalculateValue();
        }

        private void Recalculate()
        {
            Value = CalculateValue();
        }

        private string CalculateValue()
        {
            if (!_userTimeService.IsReady)
                return "-";
            if (_symbol.FuturesSettings.LastTradeDateTimeMinutesUtc == null)
                return "-";
            // Adds the user offset to the UTC value; for example, 23:00 UTC with +02:00 rolls over
            // to 01:00 on the next day, and the day part of the text changes with it.
            var date = _symbol.FuturesSettings.LastTradeDateTimeMinutesUtc.Value.Add(_userTimeService.UserTimeOffset);
            return date.ToString("dd MMM HH:mm");
        }

        public override void Dispose()
        {
            _symbol.UpdatedEvent.RemoveListener(this);
            _userTimeService.IsReadyChanged -= Recalculate;
            base.Dispose();
        }
    }
}
