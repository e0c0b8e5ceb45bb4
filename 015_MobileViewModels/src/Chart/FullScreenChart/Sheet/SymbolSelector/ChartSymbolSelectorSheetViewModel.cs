/*
 * Shows the chart's symbol picker sheet, which lists symbols from a recent-symbols value source
 * bound to the chart's symbol context and offers a command that launches symbol search. Whenever
 * the source is invalidated, every existing row is disposed and replaced with new rows from the
 * factory. The find command starts an async operation and closes the sheet straight away. That
 * operation awaits the search result, waits for the symbol repository to be ready, looks the
 * symbol up by id, then makes it current and records it in recents. Dispose tears down the
 * operation, the command, the subscription, the rows and the source.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Collections;
using Core.Tools.Extensions;
using Mobile.Domain.Async;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.Symbols.RecentSymbols;
using Mobile.ViewModels.Apps.TradeApp.FindSymbol;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.SymbolSelector
{
    [Export(typeof (IChartSymbolSelectorSheetViewModel), InstanceKind.PerResolve)]
    public class ChartSymbolSelectorSheetViewModel: ViewModel, IChartSymbolSelectorSheetViewModel
    {
        #region Construction

        public ChartSymbolSelectorSheetViewModel(ISymbolContext symbolContext,
                                                 IThreadSafeChartContext threadSafeChartContext,
                                                 IChartSymbolSelectorItemViewModelFactory viewModelFactory,
                                                 Func<ISymbolContext, IRecentSymbolSelectorSymbolsValueSource> symbolSelectorSymbolsValueSourceFactory,
                                                 ISymbolRepository symbolRepository,
                                                 IRecentSymbolsPersistenceService recentSymbolsPersistenceService,
                                                 IMobileRelayCommandFactory mobileRelayCommandFactory,
                                                 IFindSymbolService findSymbolService,
                                                 ISingularAsyncOperationFactory singularAsyncOperationFactory)
        {
            _symbolContext = symbolContext;
            _threadSafeChartContext = threadSafeChartContext;
            _symbolRepository = symbolRepository;
            _recentSymbolsPersistenceService = recentSymbolsPersistenceService;
            _findSymbolService = findSymbolService;
            _viewModelFactory = viewModelFactory;

            // The value source is created per view model for this symbol context and is owned
            // here, so it is disposed in Dispose.
            _symbolsValueSource = symbolSelectorSymbolsValueSourceFactory(_symbolContext);
            Symbols = _symbols.AsUIThreadCollection();

            FindSymbolCommand = mobileRelayCommandFactory.Create(ExecuteFindSymbol);
            _findSymbolOperation = singularAsyncOperationFactory.Create("ChartSymbolSelectorSheetViewModel", ExecuteFindSymbolAsync);

            _symbolsValueSource.Invalidated += RefreshSymbols;
            // Rows are built right away in the constructor, so this sheet needs no separate
            // initialization call.
            RefreshSymbols();
        }

        #endregion

        #region IChartSymbolSelectorSheetViewModel Implementation

        public IUIThreadCollection<IChartSymbolSelectorItemViewModel> Symbols { get; }
        public IMobileCommand FindSymbolCommand { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns without changing anything when the search yields null or the repository lookup
        /// does not succeed.
        /// </summary>
        async Task ExecuteFindSymbolAsync(IPublicCancellationToken token)
        {
            var blockedSymbol = await _findSymbolService.FindSymbolAsync();
            if (blockedSymbol is null)
                return;

            // The id lookup runs only after ReadyAsync completes.
            await _symbolRepository.ReadyAsync();
            var getSymbolModelResult = await _symbolRepository.GetSymbolModelById(blockedSymbol.Id);
            if (!getSymbolModelResult.Succeed)
                return;

            // NotNull asserts that a succeeded lookup carries a model.
            _symbolContext.Value = getSymbolModelResult.SymbolModel.NotNull();
            // The name stored in recents comes from the search result rather than from the
            // looked-up model.
            _recentSymbolsPersistenceService.Add(blockedSymbol.Name);
        }

        void ExecuteFindSymbol()
        {
            // Start is not awaited, so the sheet closes while the search may still be running.
            _findSymbolOperation.Start();
            _threadSafeChartContext.SelectedSheetContext.SetValue(null);
        }

        void RefreshSymbols()
        {
            // A null source value is treated as empty, which removes all rows.
            var symbolModels = _symbolsValueSource.Value ?? Array.Empty<ISymbol>();
            // Rows are disposed before they are cleared so that each one unsubscribes from the
            // shared symbol context.
            _symbols.DisposeAll();
            _symbols.Clear();
            _symbols.AddRange(symbolModels.Select(symbol => _viewModelFactory.Create(symbol, _symbolContext, _threadSafeChartContext)));
        }

        #endregion

        #region Overrides

        public override void Dispose()
        {
            _findSymbolOperation.Dispose();
            FindSymbolCommand.Dispose();
            // The handler is detached before the rows and source are disposed, so no refresh can
            // rebuild rows during teardown.
            _symbolsValueSource.Invalidated -= RefreshSymbols;
            _symbols.DisposeAll();
            _symbolsValueSource.Dispose();
            base.Dispose();
        }

        #endregion

        readonly FastObservableCollection<IChartSymbolSelectorItemViewModel> _symbols = new();
        readonly ISingularAsyncOperation _findSymbolOperation;
        readonly IFindSymbolService _findSymbolService;
        readonly IRecentSymbolsPersistenceService _recentSymbolsPersistenceService;
        readonly ISymbolContext _symbolContext;
        readonly ISymbolRepository _symbolRepository;
        readonly IRecentSymbolSelectorSymbolsValueSource _symbolsValueSource;
        readonly IThreadSafeChartContext _threadSafeChartContext;
        readonly IChartSymbolSelectorItemViewModelFactory _viewModelFactory;
    }
}
