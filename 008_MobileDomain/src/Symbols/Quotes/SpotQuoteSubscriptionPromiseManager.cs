using Core.Container;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.Quotes;

/// <summary>
/// Hands out promises that complete once the server has confirmed the spot subscription of every
/// requested symbol id. Ids confirmed earlier count as confirmed, so a second holder of a symbol
/// gets a completed promise at once. Cancel cancels the promises waiting for any of the ids and
/// forgets their confirmation; Clear cancels every promise and forgets everything. One instance per
/// subscription manager, which uses it on the main thread only.
/// </summary>
[Export(InstanceKind.Transient, typeof(ISpotQuoteSubscriptionPromiseManager))]
public sealed class SpotQuoteSubscriptionPromiseManager : ISpotQuoteSubscriptionPromiseManager
{
    private readonly HashSet<long> _confirmedSymbolIds = [];
    private readonly List<PendingSubscription> _pending = [];

    public IPromise<PromiseResult> Create(IEnumerable<long> symbolIds)
    {
        var waitingFor = new HashSet<long>(symbolIds);
        waitingFor.ExceptWith(_confirmedSymbolIds);

        if (waitingFor.Count == 0)
        {
            return Promise.WithResult(PromiseResult.Success);
        }

        var pending = new PendingSubscription(waitingFor);
        _pending.Add(pending);

        return pending.SubscribedPromise;
    }

    public void RaiseSucceeded(IEnumerable<long> symbolIds)
    {
        var ids = symbolIds.ToArray();
        _confirmedSymbolIds.UnionWith(ids);

        foreach (var pending in _pending.ToArray())
        {
            pending.WaitingFor.ExceptWith(ids);
            if (pending.WaitingFor.Count != 0)
            {
                continue;
            }

            _pending.Remove(pending);
            pending.SubscribedPromise.RaiseCompleted(PromiseResult.Success);
            pending.Dispose();
        }
    }

    public void Cancel(IEnumerable<long> symbolIds)
    {
        var ids = symbolIds.ToArray();
        _confirmedSymbolIds.ExceptWith(ids);

        foreach (var pending in _pending.Where(p => p.WaitingFor.Overlaps(ids)).ToArray())
        {
            _pending.Remove(pending);
            pending.Cancel();
        }
    }

    public void Clear()
    {
        _confirmedSymbolIds.Clear();

        var pendingSubscriptions = _pending.ToArray();
        _pending.Clear();
        foreach (var pending in pendingSubscriptions)
        {
            pending.Cancel();
        }
    }

    private sealed class PendingSubscription : IDisposable
    {
        private readonly CancellationTokenSource _cancellationTokenSource = new();

        public PendingSubscription(HashSet<long> waitingFor)
        {
            WaitingFor = waitingFor;
            SubscribedPromise = new Promise<PromiseResult>(_cancellationTokenSource.Token);
        }

        public HashSet<long> WaitingFor { get; }

        public Promise<PromiseResult> SubscribedPromise { get; }

        public void Cancel()
        {
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource.Dispose();
        }

        public void Dispose()
        {
            _cancellationTokenSource.Dispose();
        }
    }
}
