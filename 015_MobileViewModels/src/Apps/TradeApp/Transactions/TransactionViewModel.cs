/*
 * Wraps one transaction for display and derives a signed amount and its formatted text on each
 * read. The date is a separate value source view model that this row owns. The row also listens to
 * the deposit asset name source, so AmountText is announced again when the name changes. Both the
 * date and the subscription are released in Dispose.
 */
using System;
using Core.Container;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Trade;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.ValueSources;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.TradeApp.Transactions;

/// <summary>
/// A row of the transactions tab: one balance transaction. A withdrawal's amount is negative; its
/// text is the money in the deposit asset and follows the asset's name. Date is the transaction
/// time in the user's time offset.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(ITransactionViewModel))]
public class TransactionViewModel : ViewModel, ITransactionViewModel
{
    private readonly ITransaction _transaction;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly IDepositAssetNameEagerValueSource _depositAssetNameEagerValueSource;

    public TransactionViewModel(ITransaction transaction,
        IUserOffsetTimeValueSourceFactory userOffsetTimeValueSourceFactory,
        IMoneyFormatter moneyFormatter,
        IDepositAssetNameEagerValueSource depositAssetNameEagerValueSource)
    {
        _transaction = transaction;
        _moneyFormatter = moneyFormatter;
        _depositAssetNameEagerValueSource = depositAssetNameEagerValueSource;
        Date = userOffsetTimeValueSourceFactory.CreateViewModel(transaction.TransactionTime);
        // Removed in Dispose; until then the asset name source holds a reference to this row
        // through the handler.
        _depositAssetNameEagerValueSource.Invalidated += OnDepositAssetNameInvalidated;
    }

    public IDomainObjectWithId Model => _transaction;

    public IThreadSafeValueSourceViewModel<DateTime?> Date { get; }

    public TransactionType Type => _transaction.TransactionType;

    /// <summary>
    /// A withdrawal stored as 100 reads as -100. Every other type keeps the stored sign.
    /// </summary>
    public decimal Amount => Type == TransactionType.Withdraw ? -_transaction.Amount : _transaction.Amount;

    /// <summary>
    /// Built on every read from the asset name current at that moment, which is why an invalidation
    /// only has to raise the property.
    /// </summary>
    public string AmountText => _moneyFormatter.Format(Amount, true, _depositAssetNameEagerValueSource.Value);

    public string? ExternalNote => _transaction.ExternalNote;

    private void OnDepositAssetNameInvalidated()
    {
        RaisePropertyChanged(nameof(AmountText));
    }

    public override void Dispose()
    {
        _depositAssetNameEagerValueSource.Invalidated -= OnDepositAssetNameInvalidated;
        Date.Dispose();
        base.Dispose();
    }
}
