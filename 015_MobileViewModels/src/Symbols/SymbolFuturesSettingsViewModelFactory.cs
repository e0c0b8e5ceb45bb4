/*
 * Creates the futures settings value view models for expiration and last trade times, giving each
 * one the user time service this factory received. Every call returns a new view model that
 * listens to the symbol and the time service, so the caller must dispose it to remove those
 * subscriptions.
 */
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.Domain.Time;
using Mobile.ViewModels.Symbols.Info;

namespace Mobile.ViewModels.Symbols
{
    [Export(typeof(ISymbolFuturesSettingsViewModelFactory), InstanceKind.PerDependency)]
    public sealed class SymbolFuturesSettingsViewModelFactory
        : ISymbolFuturesSettingsViewModelFactory
    {
        private readonly IUserTimeService _userTimeService;

        public SymbolFuturesSettingsViewModelFactory(IUserTimeService userTimeService)
        {
            _userTimeService = userTimeService;
        }

        public ISymbolFuturesSettingsValueViewModel CreateExpirationDateTimeInMinutesViewModel(
            ISymbol symbol)
        {
            return new ExpirationDateTimeInMinutesViewModel(symbol, _userTimeService);
        }

        public ISymbolFuturesSettingsValueViewModel CreateLastTradeDateTimeInMinutesViewModel(ISymbol symbol)
        {
            return new LastTradeDateTimeInMinutesViewModel(symbol, _userTimeService);
        }
    }
}
