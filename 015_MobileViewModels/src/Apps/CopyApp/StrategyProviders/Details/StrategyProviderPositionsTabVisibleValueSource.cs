/*
 * Computes whether the open-positions tab of the current strategy provider may be shown, from the
 * provider's ShowOpenPositions setting, the viewer's follower records and their available trading
 * accounts. The value is false until both repositories report ready and the provider has Details.
 */
using System;
using System.Linq;
using Core.Container;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;

[Export(InstanceKind.Singleton, typeof(IStrategyProviderPositionsTabVisibleValueSource))]
public sealed class StrategyProviderPositionsTabVisibleValueSource : ValueSourcePerDependency<bool>, IStrategyProviderPositionsTabVisibleValueSource
{
    private readonly IAvailableTradingAccountsRepository _availableTradingAccountsRepository;
    private readonly IFollowerRepository _followerRepository;
    private readonly Domain.Copy.StrategyProviders.IStrategyProviderContext _strategyProviderContext;

    /// <summary>
    /// Accepts a value of any type, ignores it, and calls the base Invalidate without arguments.
    /// </summary>
    private void Invalidate<T>(T value)
    {
        base.Invalidate();
    }

    private IFollower GetFollower()
    {
        return _followerRepository.Followers.FirstOrDefault(f => f.StrategyProvider.Id == _strategyProviderContext.StrategyProvider.Id);
    }

    protected override bool CalculateValue()
    {
        if (!_followerRepository.IsReady || !_availableTradingAccountsRepository.IsReady)
            return false;

        if (_strategyProviderContext.StrategyProvider.Details == null)
            return false;

        var provider = _strategyProviderContext.StrategyProvider;

        // Anyone always shows the tab. FollowersOnly shows it when the viewer's follower record
        // for this provider is CopyActive or when the viewer owns the provider. OnlyMe shows it to
        // the owner only. Any other value throws.
        return provider.Details.ShowOpenPositions switch
        {
            Domain.Copy.StrategyProviders.JMVisibility.Anyone        => true,
            Domain.Copy.StrategyProviders.JMVisibility.FollowersOnly => GetFollower()?.FollowerStatus == FollowerStatus.CopyActive || IsOwner(provider),
            Domain.Copy.StrategyProviders.JMVisibility.OnlyMe        => IsOwner(provider),
            _                                                        => throw new ArgumentOutOfRangeException()
        };
    }

    /// <summary>
    /// The viewer counts as owner when some available account matches the provider's trader login,
    /// plant id and environment all at once. CalculateValue checks Details before calling this, so
    /// the throw is not reached from there.
    /// </summary>
    private bool IsOwner(Domain.Copy.StrategyProviders.IStrategyProvider strategyProvider)
    {
        if (strategyProvider.Details == null)
            throw new InvalidOperationException();

        return _availableTradingAccountsRepository.Accounts.Any(a => a.TraderLogin == strategyProvider.Details.TraderLogin
                                                                     && a.PlantId == strategyProvider.Details.PlantId
                                                                     && a.Environment == strategyProvider.Details.Environment);
    }
}
