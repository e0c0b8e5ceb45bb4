using System;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Context;

/// <summary>
/// The context of one loaded strategy provider. The repositories keep one shared instance per
/// provider and apply server updates to it in place, so the provider's Updated event is forwarded as
/// StrategyProviderUpdated. The context holds that one instance for its whole life, so
/// StrategyProviderChanged is never raised by it. Dispose unsubscribes.
/// </summary>
public sealed class StrategyProviderContext : IStrategyProviderContext
{
    private readonly IStrategyProvider _strategyProvider;
    private bool _isDisposed;

    public StrategyProviderContext(IStrategyProvider strategyProvider)
    {
        _strategyProvider = strategyProvider ?? throw new ArgumentNullException(nameof(strategyProvider));
        _strategyProvider.Updated += OnStrategyProviderUpdated;
    }

    public IStrategyProvider StrategyProvider => _strategyProvider;

    public event Action StrategyProviderChanged;

    public event Action StrategyProviderUpdated;

    private void OnStrategyProviderUpdated()
    {
        StrategyProviderUpdated.Raise();
    }

    public void Dispose()
    {
        if (_isDisposed)
            return;

        _isDisposed = true;
        _strategyProvider.Updated -= OnStrategyProviderUpdated;
        StrategyProviderChanged = null;
        StrategyProviderUpdated = null;
    }
}
