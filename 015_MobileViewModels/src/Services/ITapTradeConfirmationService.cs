/*
 * Asks for trade confirmation when the tap-trade mode needs it and returns a bool; Direct is an
 * alias of Instantly, which is value zero.
 */
using System.Threading.Tasks;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Services;

public enum TapTradeMode
{
    Instantly,
    WithConfirmation,
    Direct = Instantly,
}

public interface ITapTradeConfirmationService
{
    Task<bool> AskForConfirmationIfNeeded(TapTradeMode tradeMode, TradeSide tradeSide, Size size,
        ISymbol symbol);
}
