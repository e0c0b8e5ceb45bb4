/*
 * Exported as the blotter excluded-types provider, it reports trading accounts, trading events and
 * transactions as all hidden and names seven blotter item types to exclude.
 */
using Core.Container;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Domain.Blotter;

[Export(typeof(IBlotterExcludedTypesProvider))]
public class BlotterExcludedTypesProvider : IBlotterExcludedTypesProvider
{
    public bool ShowTradingAccounts => false;

    public bool ShowTradingEvents => false;

    public bool ShowTransactions => false;

    /// <summary>
    /// Each read builds a new array, so edits made by one caller never reach the next caller.
    /// </summary>
    public IEnumerable<BlotterItemType> ExcludedTypes =>
        new[]
        {
            BlotterItemType.MarketOrderFilled,
            BlotterItemType.PendingOrderFilled,
            BlotterItemType.PositionClosed,
            BlotterItemType.PositionModified,
            BlotterItemType.OrderRejected,
            BlotterItemType.Deposit,
            BlotterItemType.Withdrawal,
        };
}
