/*
 * Shows the current chart symbol's drawings as an expandable list with a floating add button. The
 * constructor chains the repository items through a symbol filter, then a view-model collection,
 * then an expandable adapter. The filter reads _symbolName lazily, so the list only reflects a
 * symbol after SetSymbolName stores it and refreshes the filter, which happens in InitializeAsync
 * or on a symbol-provider change. Collection changes keep IsEmpty in sync. Adding a drawing runs
 * the limit dialog, then the type picker, then the repository add, then analytics. Dispose
 * detaches both event handlers and disposes what the constructor built.
 */
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Drawings;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Controls.ActionButton.Floating;
using Mobile.ViewModels.Dialogs.SelectDrawingTypeDialog;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Application;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;
using System;
using System.Linq;
using System.Threading.Tasks;
using Mobile.ViewModels.Commands.Async;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Chart;

namespace Mobile.ViewModels.Chart.Drawings
{
    public sealed class DrawingCollectionViewModel
        : OpenedFromFullScreenChartPageViewModel<DrawingCollectionViewModelParameter>,
            IDrawingCollectionViewModel
    {
        private readonly IAnalyticService _analyticService;
        private readonly IChartFramePeriodContext _chartFramePeriodContext;
        private readonly IChartJsonContext _chartJsonContext;
        private readonly IFullScreenChartSymbolProvider _chartSymbolProvider;
        private readonly IDialogService _dialogService;
        private readonly IExpandableCollectionAdapter _drawingDetailedSettingCollectionAdapter;
        private readonly IMainThreadDrawingRepository _drawingRepository;
        private readonly IViewModelCollection<IDrawingViewModel> _drawingViewModelCollection;
        private readonly IFilteredRepositoryItemsCollection<IMainThreadDrawing> _filteredRepositoryItemCollection;
        private readonly IThreadSafeField<bool> _isEmptyField;
        private readonly ISelectDrawingTypeDialogService _selectDrawingTypeDialogService;
        /// <summary>
        /// Position of the drawing requested at initialization within the adapter's drawing rows;
        /// stays null when no drawing id was passed.
        /// </summary>
        private int? _indexToScroll;
        /// <summary>
        /// Reentrancy guard: a second tap while the dialogs are open returns at once instead of
        /// stacking dialogs. The finally block resets it, so a cancelled or throwing attempt still
        /// frees the command.
        /// </summary>
        private bool _isAddDrawingCommandExecuting;
        /// <summary>
        /// Null until InitializeAsync or a symbol-provider change sets it; the filter delegate
        /// reads it on every refresh.
        /// </summary>
        private string? _symbolName;

        public DrawingCollectionViewModel(
            IMainThreadDrawingRepository drawingRepository,
            IChartFramePeriodContext chartFramePeriodContext,
            IChartJsonContext chartJsonContext,
            IViewModelCollectionFactory viewModelCollectionFactory,
            IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
            Func<IMainThreadDrawing, IMainThreadDrawingRepository, IDrawingViewModel> drawingViewModelFactory,
            IMainThreadDispatcher mainThreadDispatcher,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            ISelectDrawingTypeDialogService selectDrawingTypeDialogService,
            IDrawingFilterFactory drawingFilterFactory,
            IExpandableCollectionAdapterFactory expandableCollectionAdapterFactory,
            IDialogService dialogService,
            IAnalyticService analyticService,
            IOpenedFromFullScreenChartScreensService openedFromFullScreenChartScreensService,
            IFullScreenChartSymbolProvider chartSymbolProvider,
            IValidationAdapterFactory validationAdapterFactory) : base(mainThreadDispatcher,
            privateCancellationTokenFactory, openedFromFullScreenChartScreensService, validationAdapterFactory)
        {
            _drawingRepository = drawingRepository;
            _selectDrawingTypeDialogService = selectDrawingTypeDialogService;
            _dialogService = dialogService;
            _chartJsonContext = chartJsonContext;
            _chartFramePeriodContext = chartFramePeriodContext;
            _analyticService = analyticService;
            _chartSymbolProvider = chartSymbolProvider;
            // The filter receives a delegate rather than the current value, so each Refresh
            // filters by whatever _symbolName holds at that moment; the ! only silences the
            // nullable warning.
            var repositoryItemsFilter = drawingFilterFactory.Create(() => _symbolName!);
            _filteredRepositoryItemCollection =
                filteredRepositoryItemsCollectionFactory.Create(_drawingRepository.Items,
                    repositoryItemsFilter);
            _drawingViewModelCollection = viewModelCollectionFactory.Create(_filteredRepositoryItemCollection,
                drawing => drawingViewModelFactory(drawing, drawingRepository));
            _drawingViewModelCollection.Changed += DrawingViewModelCollectionOnChanged;
            _drawingDetailedSettingCollectionAdapter = expandableCollectionAdapterFactory.Create(_drawingViewModelCollection);
            // Seeded from the collection's state at construction, so IsEmpty is correct before the
            // first Changed event arrives.
            _isEmptyField = ThreadSafeFields.CreateMutable(this, _drawingViewModelCollection.IsEmpty());
            DrawingCollection = _drawingDetailedSettingCollectionAdapter.AsUIThreadCollection();
            FloatingActionButtonViewModel = new ActionButtonViewModel(
                new AsyncMobileRelayCommand(AddDrawing), ActionButtonType.AddDrawing, () => MobileStrings.AddDrawing);
            // Later symbol switches on the full-screen chart re-filter this list through
            // OnChartSymbolProviderChanged without reinitializing the view model.
            _chartSymbolProvider.Changed += OnChartSymbolProviderChanged;
        }

        public IExpandableCollectionAdapter DrawingCollection { get; }

        public int? IndexToScroll
        {
            get => _indexToScroll;
            private set
            {
                _indexToScroll = value;
                // Notifies every property, not just IndexToScroll, so all bindings re-read after a
                // scroll target is chosen.
                RaiseAllPropertiesChanged();
            }
        }

        public bool IsEmpty
        {
            get => _isEmptyField.Get();
            set => _isEmptyField.Set(value);
        }

        public override string AnalyticScreenId => "DrawingCollection";

        public override string Title => MobileStrings.Drawings;
        public IActionButtonViewModel FloatingActionButtonViewModel { get; }

        private void OnChartSymbolProviderChanged()
        {
            // A null symbol is ignored, so the list keeps showing the previous symbol's drawings.
            if (_chartSymbolProvider.Symbol != null)
                SetSymbolName(_chartSymbolProvider.Symbol.Name);
        }

        private void DrawingViewModelCollectionOnChanged()
        {
            IsEmpty = _drawingViewModelCollection.IsEmpty();
        }

        private async Task AddDrawing()
        {
            if (_isAddDrawingCommandExecuting)
                return;
            _isAddDrawingCommandExecuting = true;
            try
            {
                // A true result means the limit dialog was shown, and the add stops before the
                // type picker opens.
                if (await ShowDrawingsLimitService.ShowDialogIfNeeded(_symbolName!, _drawingRepository, _dialogService))
                    return;
                var dialogResult = await _selectDrawingTypeDialogService.Show();
                // A cancelled or failed picker result ends the command with nothing added and
                // nothing tracked.
                if (!dialogResult.IsSuccess)
                    return;
                var drawingType = dialogResult.Value;
                if(_symbolName != null)
                    _drawingRepository.AddDrawing(_symbolName, new DrawingInfoGeneral(drawingType));
                TrackAnalytic(drawingType);
            }
            finally
            {
                _isAddDrawingCommandExecuting = false;
            }
        }

        private void TrackAnalytic(DrawingType drawingType)
        {
            var chartFramePeriod = _chartFramePeriodContext.ChartFramePeriod;
            var chartPlotType = _chartJsonContext.ChartPlotType;
            // Records the drawing type name together with the symbol and the chart's period and
            // plot type as read at the moment of the add.
            _analyticService.Track(new ToolAppliedEvent(drawingType.ToString(), _symbolName!,
                chartFramePeriod, chartPlotType));
        }

        protected override async Task InitializeAsync(DrawingCollectionViewModelParameter parameters,
            IPublicCancellationToken cancellationToken)
        {
            // Base initialization runs first. Setting the symbol then refreshes the filter, so the
            // adapter holds this symbol's drawings before the target drawing is looked up.
            await base.InitializeAsync(parameters, cancellationToken);
            SetSymbolName(parameters.SymbolName);
            UpdateIndexToScrollEndExpandTargetItemIfNeeded(parameters.DrawingId);
        }

        private void SetSymbolName(string symbolName)
        {
            _symbolName = symbolName;
            _filteredRepositoryItemCollection.Refresh();
        }

        private void UpdateIndexToScrollEndExpandTargetItemIfNeeded(string? drawingId)
        {
            if (drawingId != null)
            {
                // OfType restricts the search to drawing view models, so the index counts drawing
                // rows only.
                var index = _drawingDetailedSettingCollectionAdapter.OfType<IDrawingViewModel>().IndexOf(d => d.Id == drawingId);
                // Expands the matching drawing through its own toggle command; when no drawing
                // matches the id, nothing is toggled.
                _drawingDetailedSettingCollectionAdapter.OfType<IDrawingViewModel>().FirstOrDefault(d => d.Id == drawingId)?.ToggleIsExpandedCommand.Execute();
                IndexToScroll = index;
            }
        }

        public override void Dispose()
        {
            // Both handlers are detached first, so no event reaches this view model while its
            // collections are being disposed.
            _chartSymbolProvider.Changed -= OnChartSymbolProviderChanged;
            _drawingViewModelCollection.Changed -= DrawingViewModelCollectionOnChanged;
            _isEmptyField.Dispose();
            FloatingActionButtonViewModel.Dispose();
            DrawingCollection.Dispose();
            // Disposed after the adapter and the view-model collection that sit on top of it.
            _filteredRepositoryItemCollection.Dispose();
            base.Dispose();
        }
    }
}
