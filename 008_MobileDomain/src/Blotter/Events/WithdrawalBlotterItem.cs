/*
 * Records a withdrawal from a trader account with its amount, note, transaction id and balance,
 * built like DepositBlotterItem but fixed to the Withdrawal item type.
 */
using System; 
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Blotter.Events;

public class WithdrawalBlotterItem : BlotterItemBase, IWithdrawalBlotterItem
{
    /// <summary>
    /// No sign is enforced: the amount is stored exactly as passed, so callers decide whether a
    /// withdrawal is positive or negative.
    /// </summary>
    public WithdrawalBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, decimal amount,
        string note, long transactionId, decimal balance, ICIdTraderAccount traderAccount) : 
        base(dynamicAndNotUniqueId, BlotterItemType.Withdrawal, utcItemTime, analyticItemType)
    {
        Amount = amount;
        Note = note;
        TransactionId = transactionId;
        Balance = balance;
        TraderAccount = traderAccount;
    }
    
    public decimal Balance { get; }
    public decimal Amount { get; }
    public long TransactionId { get; }
    public string Note { get; }
    public ICIdTraderAccount TraderAccount { get; }
}
