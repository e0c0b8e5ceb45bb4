/*
 * A mutable record of one balance change: its time, kinds, amount and resulting balance. The
 * equity figures and the external note are optional and may be null.
 */
namespace Mobile.Domain.Trade;

public class Transaction : ITransaction
{
    public long Id { get; set; }

    public DateTime TransactionTime { get; set; }

    public ChangeBalanceType ChangeBalanceType { get; set; }

    public TransactionType TransactionType { get; set; }

    public decimal Amount { get; set; }

    public decimal Balance { get; set; }

    public string? ExternalNote { get; set; }

    public decimal? Equity { get; set; }

    public decimal? MinEquity { get; set; }

    public decimal? MaxEquity { get; set; }
}
