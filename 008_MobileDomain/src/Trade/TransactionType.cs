/*
 * Transaction kinds; Debit aliases Withdraw, so both equal 1.
 */
namespace Mobile.Domain.Trade
{
    public enum TransactionType
    {
        Deposit,
        Withdraw,
        ClosePosition,
        Debit = Withdraw,
    }
}
