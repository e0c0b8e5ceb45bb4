/*
 * A card for one chart in a workspace. Its title combines the symbol name with the chart period's
 * short name and refreshes when either changes. A singular async operation looks up the symbol
 * model by name and builds a chart view model over a new symbol context. That operation starts in
 * the constructor and starts again whenever the symbol repository's readiness changes.
 * ChartViewModel is stored in a thread-safe mutable field, and Dispose unsubscribes, disposes the
 * operation, then disposes the context and the chart.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Async;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Context;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart;

namespace Mobile.ViewModels.Apps.TradeApp.Charts
{
    [Export(InstanceKind.Instance, typeof(IWorkspaceChartCardViewModel))]
    public class WorkspaceChartCardViewModel : ViewModel, IWorkspaceChartCardViewModel
    {
        readonly IChartJsonCloneService _chartJsonCloneService;
        readonly IChartJsonContext _chartJsonContext;
        readonly IChartUploadService _chartUploadService;
        readonly IThreadSafeField<IWorkspaceChartViewModel?> _chartViewModel;
        readonly ISingularAsyncOperation _singularAsyncOperation;
        readonly ISymbolContextFactoryWithoutLifetimeScope _symbolContextFactoryWithoutLifetimeScope;
        readonly ISymbolRepository _symbolRepository;
        readonly ICalculatedField<string> _title;
        readonly Func<IChartJsonContext, ISymbolContext, IWorkspaceChartViewModel> _workspaceChartViewModelFactory;
        /// <summary>
        /// The symbol context created for the current chart. It is owned and disposed by this card,
        /// and it is replaced whenever the chart is rebuilt.
        /// </summary>
        ISymbolContext? _symbolContext;

        public WorkspaceChartCardViewModel
        (
            IChartJsonContext chartJsonContext,
            ISymbolContextFactoryWithoutLifetimeScope symbolContextFactoryWithoutLifetimeScope,
            Func<IChartJsonContext, ISymbolContext, IWorkspaceChartViewModel> workspaceChartViewModelFactory,
            ISymbolRepository symbolRepository,
            ISingularAsyncOperationFactory singularAsyncOperationFactory,
            IChartJsonCloneService chartJsonCloneService,
            IChartUploadService chartUploadService
        )
        {
            _chartJsonContext = chartJsonContext;
            _symbolContextFactoryWithoutLifetimeScope = symbolContextFactoryWithoutLifetimeScope;
            _workspaceChartViewModelFactory = workspaceChartViewModelFactory;
            _symbolRepository = symbolRepository;
            _chartJsonCloneService = chartJsonCloneService;
            _chartUploadService = chartUploadService;
            // For example, a symbol name X with a period whose short name is Y gives the title "X
            // (Y)".
            _title = CalculatedFields.CreateCalculatedField
            (
                this,
                nameof(Title),
                () => _chartJsonContext.SymbolName + $" ({_chartJsonContext.ChartFramePeriodContext.ChartFramePeriod.ToShortName()})"
            );
            _chartViewModel = ThreadSafeFields.CreateMutable<IWorkspaceChartViewModel?>(this);

            _symbolRepository.IsReadyChanged += RestartAsyncOperation;
            _chartJsonContext.SymbolNameChanged += _title.Refresh;
            _chartJsonContext.ChartFramePeriodContext.UpdatedInMainThread += _title.Refresh;

            _singularAsyncOperation = singularAsyncOperationFactory
                .Create(nameof(WorkspaceChartCardViewModel), LoadSymbolAndCreateChartViewModel);
            // Started only after the readiness subscription exists, so a readiness change during
            // construction still triggers a restart.
            _singularAsyncOperation.Start();
        }

        public string Title => _title.Value;

        public IWorkspaceChartViewModel? ChartViewModel
        {
            get => _chartViewModel.Get();
            private set => _chartViewModel.Set(value);
        }

        void RestartAsyncOperation() => _singularAsyncOperation.Start();

        /// <summary>
        /// Does nothing while the symbol repository is not ready. In that case the existing chart
        /// and context are left in place.
        /// </summary>
        private async Task LoadSymbolAndCreateChartViewModel(IPublicCancellationToken publicCancellationToken)
        {
            if (_symbolRepository.IsReady)
            {
                // The previous context and chart are disposed and cleared before the await. The
                // card therefore shows no chart while the lookup runs, and it keeps none if the
                // lookup fails.
                _symbolContext?.Dispose();
                ChartViewModel?.Dispose();
                _symbolContext = null;
                ChartViewModel = null;
                var getSymbolModelResult = await _symbolRepository.GetSymbolModelByName(_chartJsonContext.SymbolName, publicCancellationToken);
                if (getSymbolModelResult.Succeed)
                {
                    // On success the symbol model is asserted non-null with NotNull before the
                    // context is created for it.
                    _symbolContext = _symbolContextFactoryWithoutLifetimeScope.CreateForSymbol(getSymbolModelResult.SymbolModel.NotNull());
                    ChartViewModel = _workspaceChartViewModelFactory(_chartJsonContext, _symbolContext);
                }
            }
        }

        public override void Dispose()
        {
            _symbolRepository.IsReadyChanged -= RestartAsyncOperation;
            _chartJsonContext.SymbolNameChanged -= _title.Refresh;
            _chartJsonContext.ChartFramePeriodContext.UpdatedInMainThread -= _title.Refresh;

            // The operation is disposed first, and then the context and chart it may have created
            // are disposed.
            _singularAsyncOperation.Dispose();
            _symbolContext?.Dispose();
            ChartViewModel?.Dispose();

            _chartViewModel.Dispose();
            base.Dispose();
        }
    }
}
