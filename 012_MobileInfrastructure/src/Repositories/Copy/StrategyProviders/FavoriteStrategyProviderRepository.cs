/*
 * Keeps the collection of favourite strategy providers. The constructor starts an initial load
 * through LoadFavoritesAsync without awaiting it. After that, the Marked and Unmarked events keep
 * the list in step by adding or removing single providers instead of reloading. Every provider
 * that passes through preparation is flagged IsFavorite, and Dispose detaches both handlers before
 * base cleanup.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Repositories;
using Mobile.Domain.TryResult;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders;

[Export(typeof(IFavoriteStrategyProviderRepository))]
public sealed class FavoriteStrategyProviderRepository: StrategyProviderRepositoryBase, IFavoriteStrategyProviderRepository
{
	private readonly IFavoriteStrategyProviderLoader _strategyProviderLoader;
	private readonly IStrategyProviderMarkedFavoriteEventsObserver _strategyProviderMarkedFavoriteEventsObserver;

	public FavoriteStrategyProviderRepository(IFavoriteStrategyProviderLoader strategyProviderLoader,
		IStrategyProvidersCache strategyProvidersCache,
		IStrategyProviderStateEventsObserver strategyProviderStateEventsObserver,
		IStrategyProviderMarkedFavoriteEventsObserver strategyProviderMarkedFavoriteEventsObserver)
		: base(
			strategyProviderLoader,
			strategyProvidersCache,
			strategyProviderStateEventsObserver)
	{
		_strategyProviderLoader = strategyProviderLoader;
		_strategyProviderMarkedFavoriteEventsObserver = strategyProviderMarkedFavoriteEventsObserver;

		_strategyProviderMarkedFavoriteEventsObserver.Marked += OnStrategyMarkedFavorite;
		_strategyProviderMarkedFavoriteEventsObserver.Unmarked += OnStrategyUnmarkedFavorite;

		// Fire-and-forget: the constructor returns before the load finishes and the returned
		// result is discarded. The collection may therefore be empty at first. Because the
		// subscriptions above come first, marks and unmarks that happen during the load are still
		// applied.
		RefreshStrategyProvidersCollection().IgnoreResult();
	}

	private void OnStrategyMarkedFavorite(IStrategyProvider strategyProvider)
	{
		AddStrategyProvider(strategyProvider);
	}

	private void OnStrategyUnmarkedFavorite(IStrategyProvider strategyProvider)
	{
		// Removal goes by Id, so the instance carried by the event does not have to be the same
		// object as the stored one.
		RemoveStrategyProviderById(strategyProvider.Id);
	}

	protected override void PrepareStrategyProvider(IStrategyProvider provider)
	{
		base.PrepareStrategyProvider(provider);
		// Set after the base preparation, so whatever the base does, the provider leaves here
		// flagged as a favourite.
		provider.IsFavorite = true;
	}

	protected override Task<TryResult<IReadOnlyCollection<IStrategyProvider>>> LoadStrategyProviders(CancellationToken cancellationToken)
	{
		return _strategyProviderLoader.LoadFavoritesAsync(cancellationToken).HandleCancellation();
	}

	public override void Dispose()
	{
		_strategyProviderMarkedFavoriteEventsObserver.Marked -= OnStrategyMarkedFavorite;
		_strategyProviderMarkedFavoriteEventsObserver.Unmarked -= OnStrategyUnmarkedFavorite;

		base.Dispose();
	}
}
