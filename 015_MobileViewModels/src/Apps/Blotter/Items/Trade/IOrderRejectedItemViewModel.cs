/*
 * Blotter item for a rejected order: account, message, order type, symbol and quantity text, the
 * order id, and a details link with text and navigation command.
 */
using Mobile.Domain.Account;
using Mobile.ViewModels.Commands.Navigation;

namespace Mobile.ViewModels.Apps.Blotter.Items.Trade;

public interface IOrderRejectedItemViewModel : IBlotterItemViewModel
{
    string Title { get; }

    string AccountText { get; }

    string MainMessageText { get; }

    EnvironmentType EnvironmentType { get; }

    string OrderTypeString { get; }

    string SymbolName { get; }

    string QuantityValueText { get; }
        
    long OrderId { get; }

    string ShowDetailsText { get; }

    /// <summary>
    /// May be null, so a rejection can be shown without reason text.
    /// </summary>
    string? RejectReasonText { get; }

    INavigationCommand ShowDetailsCommand { get; }
}
