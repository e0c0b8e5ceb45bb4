/*
 * Records a deposit to a trader account with its amount, note, transaction id and balance, under
 * the fixed item type Deposit.
 */
using System; 
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Blotter.Events;

public class DepositBlotterItem : BlotterItemBase, IDepositBlotterItem
{
    /// <summary>
    /// Values are stored exactly as passed; the amount and balance are not checked against each
    /// other or for sign.
    /// </summary>
    public DepositBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, decimal amount,
        string note, long transactionId, decimal balance, ICIdTraderAccount traderAccount) : 
        base(dynamicAndNotUniqueId, BlotterItemType.Deposit, utcItemTime, analyticItemType)
    {
        Amount = amount;
        Note = note;
        TransactionId = transactionId;
        Balance = balance;
        TraderAccount = traderAccount;
    }

    public long TransactionId { get; }
    public decimal Amount { get; }
    public string Note { get; }
    public decimal Balance { get; }
    public ICIdTraderAccount TraderAccount { get; }
}
