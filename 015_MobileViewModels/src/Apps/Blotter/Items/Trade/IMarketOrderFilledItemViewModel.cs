/*
 * Blotter item for a filled market order: account, message, symbol and quantity text, environment,
 * trade side, position id and an optional position action.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.Blotter.Items.Trade;

public interface IMarketOrderFilledItemViewModel : IBlotterItemViewModel
{
    string Title { get; }

    string AccountText { get; }

    string MainMessageText { get; }

    EnvironmentType EnvironmentType { get; }

    TradeSide TradeSide { get; }

    string SymbolName { get; }

    string QuantityValueText { get; }
        
    long PositionId { get; }

    /// <summary>
    /// Nullable, matching IPositionActionViewModelFactory.Create, which may return null.
    /// </summary>
    IPositionActionViewModel? PositionActionViewModel { get; }
}
