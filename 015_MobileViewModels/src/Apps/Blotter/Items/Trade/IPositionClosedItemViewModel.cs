/*
 * Blotter item for a closed position, with direction, symbol, quantity, LanmeTor and stop loss
 * text, the position id and an action link.
 */
using Mobile.Domain.Account;
using Mobile.ViewModels.Commands.Navigation;

namespace Mobile.ViewModels.Apps.Blotter.Items.Trade;

public interface IPositionClosedItemViewModel : IBlotterItemViewModel
{
    /// <summary>
    /// Net profit is given twice: as text with the deposit currency and as a raw decimal that
    /// callers can compare.
    /// </summary>
    string NetProfitWithDepositCurrency { get; }

    decimal NetProfit { get; }

    string Title { get; }

    string AccountText { get; }

    string MainMessageText { get; }

    EnvironmentType EnvironmentType { get; }

    string DirectionText { get; }

    string SymbolName { get; }

    string QuantityValueText { get; }
        
    string LanmeTor { get; }
        
    string StopLoss { get; }

    long PositionId { get; }

    string ActionText { get; }

    /// <summary>
    /// ActionText is non-null while its command is nullable, so an action label may exist with
    /// nothing to run.
    /// </summary>
    INavigationCommand? ActionCommand { get; }
}
