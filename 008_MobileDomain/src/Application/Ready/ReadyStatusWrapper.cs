/*
 * Ready flag that is true only while all source providers are ready, recomputed whenever any
 * source raises IsReadyChanged. Constructors subscribe to each source and set the starting value
 * without raising events. Derived classes can add sources later, and Dispose, which runs on the
 * main thread, unsubscribes from all of them.
 */
using Core.Tools.Threading.Asserts;

namespace Mobile.Domain.Application.Ready;

public class ReadyStatusWrapper : ReadyStatusProviderBase, IDisposable
{
    private readonly List<IReadyStatusProviderBase> _sourceProviders;

    public ReadyStatusWrapper(IReadyStatusProviderBase sourceProvider)
    {
        _sourceProviders = new List<IReadyStatusProviderBase> { sourceProvider };
        sourceProvider.IsReadyChanged += OnSourceIsReadyChanged;
        InitializeIsReadyWithoutTriggeringEvents(CalculateIsReady());
    }

    public ReadyStatusWrapper(params IReadyStatusProviderBase[] sourceProviders)
    {
        _sourceProviders = new List<IReadyStatusProviderBase>(sourceProviders);
        foreach (var sourceProvider in _sourceProviders)
        {
            sourceProvider.IsReadyChanged += OnSourceIsReadyChanged;
        }

        InitializeIsReadyWithoutTriggeringEvents(CalculateIsReady());
    }

    protected void AddReadyDependency(IReadyStatusProvider readyStatusProvider)
    {
        _sourceProviders.Add(readyStatusProvider);
        readyStatusProvider.IsReadyChanged += OnSourceIsReadyChanged;
        // The &= can only lower the flag: a ready wrapper that gains a not-ready source turns
        // false and raises NotReady, while a not-ready wrapper stays false.
        IsReady &= readyStatusProvider.IsReady;
    }

    private void OnSourceIsReadyChanged()
    {
        UpdateIsReady();
    }


    private bool CalculateIsReady()
    {
        return _sourceProviders.All(provider => provider.IsReady);
    }

    private void UpdateIsReady()
    {
        IsReady = CalculateIsReady();
    }

    public virtual void Dispose()
    {
        ThreadAssert.IsMain();
        foreach (var sourceProvider in _sourceProviders)
        {
            sourceProvider.IsReadyChanged -= OnSourceIsReadyChanged;
        }
    }
}
