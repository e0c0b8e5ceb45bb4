/*
 * Keeps a single popular-markets watchlist model filled with symbol names. The names come from the
 * per-country repository, or from the enabled symbols of the lazy popular symbol repository when
 * that list is empty. Every readiness change of either dependency re-runs the update. This
 * repository is ready only after an update that ran while both dependencies were ready. Reading
 * WatchlistModel also asks the lazy repository to load its popular symbols if needed.
 */
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Localization;
using Mobile.Domain.Repositories;
using Mobile.Domain.Watchlist;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Core.Tools.Extensions;
using System;
using System.Linq;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist
{
	[Export(typeof(IPopularMarketsWatchlistRepository))]
	public class PopularMarketsWatchlistRepository : ReadyStatusProviderBase, IPopularMarketsWatchlistRepository, IDisposable
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PopularMarketsWatchlistRepository));
		private readonly ILazyPopularLightSymbolRepository _lazyPopularLightSymbolRepository;
		private readonly IPopularMarketsPerCountryRepository _popularMarketsPerCountryRepository;
		/// <summary>
		/// Created once, so every caller receives the same instance, and each successful update
		/// passes the new names to it.
		/// </summary>
		private readonly PopularMarketsWatchlistModel _watchlistModel;

		public PopularMarketsWatchlistRepository(ILazyPopularLightSymbolRepository lazyPopularLightSymbolRepository, IPopularMarketsPerCountryRepository popularMarketsPerCountryRepository, ICurrentCultureService currentCultureService, ILastSelectedWatchlistPersistenceService lastSelectedWatchlistPersistenceService) : base(ThreadKind.MainThread)
		{
			_lazyPopularLightSymbolRepository = lazyPopularLightSymbolRepository;
			_popularMarketsPerCountryRepository = popularMarketsPerCountryRepository;
			_watchlistModel = new PopularMarketsWatchlistModel(currentCultureService, lastSelectedWatchlistPersistenceService);
			_lazyPopularLightSymbolRepository.IsReadyChanged += UpdateWatchlistModel;
			_popularMarketsPerCountryRepository.IsReadyChanged += UpdateWatchlistModel;
			// Run once at construction so readiness reflects dependencies that are already ready.
			UpdateWatchlistModel();
		}

		public IWatchlistModel WatchlistModel
		{
			get
			{
				// Each read requests loading of popular symbols if needed, then returns the same
				// model instance.
				_lazyPopularLightSymbolRepository.LoadPopularSymbolsIfNeeded();
				return _watchlistModel;
			}
		}

		private void UpdateWatchlistModel()
		{
			_logger.Info("Update WatchlistModel");

			if (!AreDependenciesReady())
			{
				_logger.Info("Dependencies are not ready: " +
				"_lazyPopularLightSymbolRepository.IsReady: " +
                $"{_lazyPopularLightSymbolRepository.IsReady}, " +
                $"_popularMarketsPerCountryRepository.IsReady: {_popularMarketsPerCountryRepository.IsReady}"
                );
				// Readiness drops back to false whenever either dependency stops being ready; the
				// model is not updated on this path.
				IsReady = false;
				return;
			}

			var namesOfSymbolsInWatchlist = _popularMarketsPerCountryRepository.GetSymbolNames();

			// An empty per-country list, for example when the settings hold no names, falls back
			// to the names of every enabled symbol in the lazy repository.
			if (!namesOfSymbolsInWatchlist.Any())
			{
				namesOfSymbolsInWatchlist = _lazyPopularLightSymbolRepository.EnabledSymbols.Select(model => model.Name).ToArray();
				_logger.Info("Popular markets found in LazyPopularLightSymbolRepository: " + namesOfSymbolsInWatchlist.JoinToString());
			}
			else
			{
				_logger.Info("Popular markets found in PerCountryPopularSymbolRepository: " + namesOfSymbolsInWatchlist.JoinToString());
			}

			_watchlistModel.Update(namesOfSymbolsInWatchlist);
			IsReady = true;
		}

		private bool AreDependenciesReady()
		{
			return _lazyPopularLightSymbolRepository.IsReady && _popularMarketsPerCountryRepository.IsReady;
		}

		public void Dispose()
		{
			_lazyPopularLightSymbolRepository.IsReadyChanged -= UpdateWatchlistModel;
			_popularMarketsPerCountryRepository.IsReadyChanged -= UpdateWatchlistModel;
		}
	}
}
