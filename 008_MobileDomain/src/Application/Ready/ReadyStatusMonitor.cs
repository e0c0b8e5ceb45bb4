/*
 * Aggregate ready flag that is true only while every given provider is ready. One shared listener
 * is added to each provider's IsReadyChangedEvent, and any change recomputes the whole result. The
 * base setter turns that result into events only when it flips. Dispose removes the listener from
 * each provider.
 */
using Core.Tools.Threading;
using Mobile.Domain.Application.Events;

namespace Mobile.Domain.Application.Ready;

public sealed class ReadyStatusMonitor : ReadyStatusProviderBase, IReadyStatusMonitor
{
    private readonly IsReadyChangedEventListener _isReadyChangedEventListener;
    private readonly IReadyStatusProvider[] _providers;

    public ReadyStatusMonitor(params IReadyStatusProvider[] providers)
    {
        _providers = providers;
        _isReadyChangedEventListener = new IsReadyChangedEventListener(OnProviderIsReadyChanged);
        SetupSubscription(providers);
        // Sets the starting value through the setter while no one can be listening yet. With no
        // providers, All returns true, so the monitor starts ready.
        UpdateIsReady();
    }

    private void SetupSubscription(IEnumerable<IReadyStatusProvider> providers)
    {
        foreach (var readyStatusProvider in providers)
        {
            readyStatusProvider.IsReadyChangedEvent.AddListener(_isReadyChangedEventListener);
        }
    }

    private void OnProviderIsReadyChanged(IReadyStatusProvider readyStatusProvider)
    {
        UpdateIsReady();
    }

    private void UpdateIsReady()
    {
        IsReady = _providers.All(statusProvider => statusProvider.IsReady);
    }

    public void Dispose()
    {
        foreach (var readyStatusProvider in _providers)
        {
            readyStatusProvider.IsReadyChangedEvent.RemoveListener(_isReadyChangedEventListener);
        }
    }
}
