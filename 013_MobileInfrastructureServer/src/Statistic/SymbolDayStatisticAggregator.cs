/*
 * Combines stored per-day statistics with the starting balance to answer aggregated statistic
 * requests for a period and symbol, and tells listeners when those answers may have changed.
 * Readiness of three dependencies (statistic repository, deal repository and balance provider)
 * gates both queries and change notifications. Any batch of new closing deals, or any readiness
 * change of a dependency, raises StatisticChanged, but only while all three are ready. Dispose
 * removes the four handlers added in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Deals;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Statistic;
using Mobile.Domain.Time;
using Mobile.Domain.Trading.Deals;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Server.Statistic
{
	[Export(InstanceKind.SharedPerApplication, typeof(ISymbolDayStatisticAggregator))]
	public class SymbolDayStatisticAggregator : ISymbolDayStatisticAggregator, IDisposable
	{
		private readonly ILightDealRepository _lightDealRepository;
		private readonly IStartingBalanceProvider _startingBalanceProvider;
		private readonly ISymbolDayStatisticCalculator _symbolDayStatisticCalculator;
		private readonly ISymbolDayStatisticRepository _symbolDayStatisticRepository;

		public SymbolDayStatisticAggregator(ISymbolDayStatisticRepository symbolDayStatisticRepository,
			ISymbolDayStatisticCalculator symbolDayStatisticCalculator,
			ILightDealRepository lightDealRepository,
			IStartingBalanceProvider startingBalanceProvider)
		{
			_symbolDayStatisticRepository = symbolDayStatisticRepository;
			_symbolDayStatisticCalculator = symbolDayStatisticCalculator;
			_lightDealRepository = lightDealRepository;
			_startingBalanceProvider = startingBalanceProvider;

			// New closing deals can alter the stored statistics, so each added batch triggers a
			// notification; the batch contents are not used.
			_lightDealRepository.Items.ItemsAdded += OnDealsAdded;
			_lightDealRepository.IsReadyChanged += RaiseStatisticChanged;
			_startingBalanceProvider.IsReadyChanged += RaiseStatisticChanged;
			_symbolDayStatisticRepository.IsReadyChanged += RaiseStatisticChanged;
		}

		public async Task<IAggregatedSymbolDayStatistic> GetAggregatedStatisticAsync(IPeriod period, long symbolId,
			IPublicCancellationToken cancellationToken)
		{
			// Returns null rather than throwing when any dependency is not ready. Callers can
			// retry after StatisticChanged, which fires on a readiness change once all three
			// dependencies are ready.
			if (!IsDependenciesReady())
			{
				return null;
			}

			var statistic =
				await _symbolDayStatisticRepository.GetStatisticAsync(period, symbolId, cancellationToken);
			// A missing repository result is passed on as null instead of being calculated.
			if (statistic == null)
			{
				return null;
			}

			// The starting balance is read after the await, so the value current at completion is
			// used, not the one at call time.
			return _symbolDayStatisticCalculator.GetCalculateStatistics(statistic,
				_startingBalanceProvider.StartingBalance, period);
		}

		public event Action StatisticChanged;

		private void OnDealsAdded(IReadOnlyCollection<IClosingLightDeal> newItems)
		{
			RaiseStatisticChanged();
		}

		private void RaiseStatisticChanged()
		{
			if (IsDependenciesReady())
			{
				StatisticChanged.Raise();
			}
		}

		private bool IsDependenciesReady()
		{
			return _symbolDayStatisticRepository.IsReady
				&& _lightDealRepository.IsReady
				&& _startingBalanceProvider.IsReady;
		}

		public void Dispose()
		{
			_lightDealRepository.Items.ItemsAdded -= OnDealsAdded;
			_lightDealRepository.IsReadyChanged -= RaiseStatisticChanged;
			_startingBalanceProvider.IsReadyChanged -= RaiseStatisticChanged;
			_symbolDayStatisticRepository.IsReadyChanged -= RaiseStatisticChanged;
		}
	}
}
