/*
 * Reports the realized bonus from the bonus transaction repository and relays the repository's
 * change event as RealizedBonusChanged. The constructor subscribes and Dispose unsubscribes, so
 * the provider stays attached to the repository until it is disposed.
 */
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.Domain.Bonuses;

[Export(typeof(IRealizedBonusProvider))]
public class RealizedBonusProvider : IRealizedBonusProvider, IDisposable
{
    public RealizedBonusProvider(IBonusTransactionRepository repository)
    {
        _repository = repository;
        _repository.Items.Changed += OnBonusTransactionsChanged;
    }

    public decimal CalculateRealizedBonus()
    {
        // The sum is recomputed from scratch on each call; with no conversion transactions it is
        // 0.
        return _repository.Items.Where(transaction => transaction.IsConversion)
            .Sum(transaction => transaction.Value);
    }

    public event Action? RealizedBonusChanged;

    private void OnBonusTransactionsChanged()
    {
        RealizedBonusChanged.Raise();
    }

    public void Dispose()
    {
        _repository.Items.Changed -= OnBonusTransactionsChanged;
    }

    private readonly IBonusTransactionRepository _repository;
}
