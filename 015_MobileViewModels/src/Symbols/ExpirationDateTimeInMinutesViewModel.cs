/*
 * Formats a symbol's futures expiration time, shifted by the user's time offset, as display text
 * for a futures settings row. The value is computed in the constructor. It is recomputed whenever
 * the symbol signals an update or the user time service's readiness changes, and both
 * subscriptions are removed in Dispose. Until the time service is ready, or while the symbol has
 * no expiration time, the value is a dash.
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
    public sealed class ExpirationDateTimeInMinutesViewModel
        : ViewModel,
            ISymbolFuturesSettingsValueViewModel,
            IUpdatedEventListener
    {
        private readonly ISymbol _symbol;
        private readonly IUserTimeService _userTimeService;
        private string _expirationDateTimeInMinutes;

        public ExpirationDateTimeInMinutesViewModel(ISymbol symbol, IUserTimeService userTimeService)
        {
            _symbol = symbol;
            _userTimeService = userTimeService;
            _symbol.UpdatedEvent.AddListener(this);
            _userTimeService.IsReadyChanged += Recalculate;
            // Sets the backing field directly, so the first value raises no property change
            // notification.
            _expirationDateTimeInMinutes = CalculateValue();
        }

        public string Value
        {
            get { return _expirationDateTimeInMinutes; }
            private set { this.SetProperty(ref _expirationDateTimeInMinutes, value, nameof(Value)); }
        }

        public string Title => MobileStrings.ExpirationDate;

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
            if (_symbol.FuturesSettings.ExpirationDateTimeMinutesUtc == null)
                return "-";
            // The UTC value plus UserTimeOffset gives the user's time; for example, 14:30 UTC with
            // a +03:00 offset becomes 17:30, shown as day, short month name and 24-hour time, such
            // as "10 Mar 17:30".
            var date = _symbol.FuturesSettings.ExpirationDateTimeMinutesUtc.Value.Add(_userTimeService.UserTimeOffset);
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
