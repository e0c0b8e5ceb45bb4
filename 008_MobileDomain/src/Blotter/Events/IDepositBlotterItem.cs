/*
 * Deposit entry for one account, with a numeric transaction id, decimal amount, a note and a
 * decimal balance.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Blotter.Events
{
    public interface IDepositBlotterItem : IBlotterItem
    {
        ICIdTraderAccount TraderAccount { get; }
        long TransactionId { get; }
        decimal Amount { get; }
        string Note { get; }
        decimal Balance { get; }
    }
}
