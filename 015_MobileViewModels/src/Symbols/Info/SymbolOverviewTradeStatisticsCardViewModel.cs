/*
 * Loads trade statistics for the context's symbol over the period from the trader's registration
 * to now, and exposes the result as Items. Loading runs through a singular async operation, which
 * is started in the constructor and started again on aggregator statistic changes, symbol changes
 * and culture changes. Each run asks the aggregator for the aggregated statistic, builds a server
 * trade statistics view model from it, and takes that view model's items. Dispose detaches every
 * handler and disposes the operation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Async;
using Mobile.Domain.Context;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Localization;
using Mobile.Domain.Statistic;
using Mobile.Domain.Symbols;
using Mobile.Domain.Time;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics;

namespace Mobile.ViewModels.Symbols.Info
{
	public sealed class SymbolOverviewTradeStatisticsCardViewModel : ViewModel, ISymbolOverviewTradeStatisticsCardViewModel, ICurrentCultureChangedListener
	{
		private readonly ICurrentCultureService _currentCultureService;
		private readonly ILocalTimeService _localTimeService;
		private readonly ISingularAsyncOperation _recreateStatisticsItemsAsyncOperation;
		private readonly ISymbolContext _symbolContext;
		private readonly ISymbolDayStatisticAggregator _symbolDayStatisticAggregator;
		/// <summary>
		/// Read once from the account repository at construction; it is the fixed start of every
		/// period queried later.
		/// </summary>
		private readonly DateTime _traderRegistrationDate;
		private readonly IServerTradeStatisticsViewModelFactory _tradeStatisticsViewModelFactory;
		/// <summary>
		/// Null until the first RecreateItems run completes.
		/// </summary>
		private IEnumerable<IServerTradeStatisticItemViewModel> _items;

		public SymbolOverviewTradeStatisticsCardViewModel(
			ISymbolContext symbolContext,
			ISymbolDayStatisticAggregator symbolDayStatisticAggregator,
			IServerTradeStatisticsViewModelFactory tradeStatisticsViewModelFactory,
			ITradingAccountInfoRepository tradingAccountInfoRepository,
			ILocalTimeService localTimeService,
			ISingularAsyncOperationFactory singularAsyncOperationFactory,
			ICurrentCultureService currentCultureService)
		{
			_symbolContext = symbolContext;
			_symbolDayStatisticAggregator = symbolDayStatisticAggregator;
			_tradeStatisticsViewModelFactory = tradeStatisticsViewModelFactory;
			_localTimeService = localTimeService;
			_currentCultureService = currentCultureService;
			_traderRegistrationDate = tradingAccountInfoRepository.TradingAccountInfo.RegistrationDate;
			_symbolDayStatisticAggregator.StatisticChanged += OnStatisticChanged;
			// The operation is started right away to load the initial items.
			_recreateStatisticsItemsAsyncOperation = singularAsyncOperationFactory.Create(nameof(SymbolOverviewTradeStatisticsCardViewModel), RecreateItems);
			_recreateStatisticsItemsAsyncOperation.Start();
			_currentCultureService.CurrentCultureChangedEvent.AddListener(this, true);
			_symbolContext.ValueChanged += OnStatisticChanged;
		}

		/// <summary>
		/// A culture change reruns the load, so the items are created again under the new culture.
		/// </summary>
		public void OnCurrentCultureChanged()
		{
			StartRecreateItems();
		}

		public IEnumerable<IServerTradeStatisticItemViewModel> Items
		{
			get => _items;
			private set => SetProperty(ref _items, value);
		}

		/// <summary>
		/// Shared handler for both the aggregator's StatisticChanged and the symbol context's
		/// ValueChanged.
		/// </summary>
		private void OnStatisticChanged()
		{
			StartRecreateItems();
		}

		private void StartRecreateItems()
		{
			_recreateStatisticsItemsAsyncOperation.Start();
		}

		private async Task RecreateItems(IPublicCancellationToken cancellationToken)
		{
			// The end of the period is taken anew on each run; for a registration on the 1st and a
			// run on the 20th, the period spans those 19 days.
			var period = new Period(_traderRegistrationDate, _localTimeService.LocalUtcNow);
			// The operation's cancellation token is passed into the aggregator call.
			var aggregatedStatistic = await _symbolDayStatisticAggregator.GetAggregatedStatisticAsync(period, _symbolContext.Value.Id, cancellationToken);
			var tradeStatisticsViewModel = _tradeStatisticsViewModelFactory.Create(aggregatedStatistic);
			Items = tradeStatisticsViewModel.Items;
		}

		/// <summary>
		/// Handlers and the culture listener are removed before the operation is disposed, so
		/// nothing can start it afterwards.
		/// </summary>
		public override void Dispose()
		{
			_symbolContext.ValueChanged -= OnStatisticChanged;
			_symbolDayStatisticAggregator.StatisticChanged -= OnStatisticChanged;
			_currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
			_recreateStatisticsItemsAsyncOperation.Dispose();
			base.Dispose();
		}
	}

	[Export(typeof(ISymbolOverviewTradeStatisticsCardViewModelFactory))]
	public class SymbolOverviewTradeStatisticsCardViewModelFactory : ISymbolOverviewTradeStatisticsCardViewModelFactory
	{
		private readonly ICurrentCultureService _currentCultureService;
		private readonly ILocalTimeService _localTimeService;
		private readonly ISingularAsyncOperationFactory _singularAsyncOperationFactory;
		private readonly ISymbolDayStatisticAggregator _symbolDayStatisticAggregator;
		private readonly IServerTradeStatisticsViewModelFactory _tradeStatisticsViewModelFactory;
		private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

		public SymbolOverviewTradeStatisticsCardViewModelFactory(
			ISymbolDayStatisticAggregator symbolDayStatisticAggregator,
			IServerTradeStatisticsViewModelFactory tradeStatisticsViewModelFactory,
			ITradingAccountInfoRepository tradingAccountInfoRepository,
			ILocalTimeService localTimeService,
			ISingularAsyncOperationFactory singularAsyncOperationFactory,
			ICurrentCultureService currentCultureService)
		{
			_symbolDayStatisticAggregator = symbolDayStatisticAggregator;
			_tradeStatisticsViewModelFactory = tradeStatisticsViewModelFactory;
			_tradingAccountInfoRepository = tradingAccountInfoRepository;
			_localTimeService = localTimeService;
			_singularAsyncOperationFactory = singularAsyncOperationFactory;
			_currentCultureService = currentCultureService;
		}

		/// <summary>
		/// Each card receives the factory's shared services together with the caller's symbol
		/// context.
		/// </summary>
		public ISymbolOverviewTradeStatisticsCardViewModel Create(ISymbolContext symbolContext)
		{
			return new SymbolOverviewTradeStatisticsCardViewModel(
				symbolContext,
				_symbolDayStatisticAggregator,
				_tradeStatisticsViewModelFactory,
				_tradingAccountInfoRepository,
				_localTimeService,
				_singularAsyncOperationFactory,
				_currentCultureService);
		}
	}
}
