/*
 * Builds the futures setting rows of a symbol: one for the expiration date and time, and one for
 * the last trade date and time.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Time;
using Mobile.ViewModels.Symbols.Info;

namespace Mobile.ViewModels.Symbols
{
    public interface ISymbolFuturesSettingsViewModelFactory
    {
        ISymbolFuturesSettingsValueViewModel CreateExpirationDateTimeInMinutesViewModel(ISymbol symbol);
        ISymbolFuturesSettingsValueViewModel CreateLastTradeDateTimeInMinutesViewModel(ISymbol symbol);
    }
}
