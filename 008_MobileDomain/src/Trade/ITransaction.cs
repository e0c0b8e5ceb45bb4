using System;
using Mobile.Domain.Instrumentation;

namespace Mobile.Domain.Trade;

public interface ITransaction : IDomainObjectWithId
{
    DateTime TransactionTime { get; }

    /// <summary>
    /// ChangeBalanceType is the detailed kind. TransactionType only separates Deposit, Withdraw and
    /// ClosePosition, which share the first three ChangeBalanceType values.
    /// </summary>
    ChangeBalanceType ChangeBalanceType { get; }

    TransactionType TransactionType { get; }

    decimal Amount { get; }

    string ExternalNote { get; }

    /// <summary>
    /// Actual amount in account deposit asset before transaction.
    /// </summary>
    decimal Balance { get; }

    /// <summary>
    /// On older operations Equity history is unavailable and can be null.
    /// </summary>
    decimal? Equity { get; }

    /// <summary>
    /// Traders' account equity minimum: the minimum equity during a day
    /// </summary>
    decimal? MinEquity { get; }

    /// <summary>
    /// Traders' account equity maximum: the maximum equity during a day
    /// </summary>
    decimal? MaxEquity { get; }
}
