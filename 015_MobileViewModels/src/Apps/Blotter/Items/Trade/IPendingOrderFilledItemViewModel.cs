/*
 * Blotter item for a filled pending order: account, message, direction and order type, symbol and
 * quantity text, the order id and an optional position action.
 */
using Mobile.Domain.Account;

namespace Mobile.ViewModels.Apps.Blotter.Items.Trade;

public interface IPendingOrderFilledItemViewModel : IBlotterItemViewModel
{
    string Title { get; }

    string AccountText { get; }

    string MainMessageText { get; }

    EnvironmentType EnvironmentType { get; }

    string DirectionAndOrderTypeText { get; }

    string SymbolName { get; }

    string QuantityValueText { get; }
        
    long OrderId { get; }

    IPositionActionViewModel? PositionActionViewModel { get; }
}
