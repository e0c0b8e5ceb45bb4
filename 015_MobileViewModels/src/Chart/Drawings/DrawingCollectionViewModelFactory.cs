/*
 * A container-exported factory that holds the shared services and factories a drawing list needs
 * and builds a new DrawingCollectionViewModel on each call. Create takes the three chart-specific
 * inputs: the drawing repository, the period context and the chart JSON context. It passes them,
 * together with the stored dependencies, to the view model's constructor.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Analytic;
using Mobile.Domain.Drawings;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Dialogs.SelectDrawingTypeDialog;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Application;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;
using System;

namespace Mobile.ViewModels.Chart.Drawings;

/// <summary>
/// Registered under IDrawingCollectionViewModelFactory, so consumers depend on the interface and
/// the container supplies this constructor's arguments.
/// </summary>
[Export(typeof(IDrawingCollectionViewModelFactory))]
public class DrawingCollectionViewModelFactory : IDrawingCollectionViewModelFactory
{
    private readonly IAnalyticService _analyticService;
    private readonly IFullScreenChartSymbolProvider _chartSymbolProvider;
    private readonly IDialogService _dialogService;
    private readonly IDrawingFilterFactory _drawingFilterFactory;
    /// <summary>
    /// Has the same delegate shape the view model expects. It is passed through unchanged and later
    /// called once per drawing, with the repository given to Create.
    /// </summary>
    private readonly Func<IMainThreadDrawing, IMainThreadDrawingRepository, IDrawingViewModel> _drawingViewModelFactory;
    private readonly IExpandableCollectionAdapterFactory _expandableCollectionAdapterFactory;
    private readonly IFilteredRepositoryItemsCollectionFactory _filteredRepositoryItemsCollectionFactory;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IOpenedFromFullScreenChartScreensService _openedFromFullScreenChartScreensService;
    private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
    private readonly ISelectDrawingTypeDialogService _selectDrawingTypeDialogService;
    private readonly IValidationAdapterFactory _validationAdapterFactory;
    private readonly IViewModelCollectionFactory _viewModelCollectionFactory;

    /// <summary>
    /// Takes every view-model dependency except the three per-chart ones, which vary between charts
    /// and therefore arrive through Create instead.
    /// </summary>
    public DrawingCollectionViewModelFactory(IViewModelCollectionFactory viewModelCollectionFactory,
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
        IValidationAdapterFactory validationAdapterFactory)
    {
        _viewModelCollectionFactory = viewModelCollectionFactory;
        _filteredRepositoryItemsCollectionFactory = filteredRepositoryItemsCollectionFactory;
        _drawingViewModelFactory = drawingViewModelFactory;
        _mainThreadDispatcher = mainThreadDispatcher;
        _privateCancellationTokenFactory = privateCancellationTokenFactory;
        _selectDrawingTypeDialogService = selectDrawingTypeDialogService;
        _drawingFilterFactory = drawingFilterFactory;
        _expandableCollectionAdapterFactory = expandableCollectionAdapterFactory;
        _dialogService = dialogService;
        _analyticService = analyticService;
        _openedFromFullScreenChartScreensService = openedFromFullScreenChartScreensService;
        _chartSymbolProvider = chartSymbolProvider;
        _validationAdapterFactory = validationAdapterFactory;
    }


    /// <summary>
    /// Nothing is cached: each call builds a fresh view model that subscribes to the shared symbol
    /// provider, so the caller owns the result and must dispose it to detach that handler.
    /// </summary>
    public IDrawingCollectionViewModel Create(IMainThreadDrawingRepository mainThreadDrawingRepository,
        IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext)
    {
        // Arguments are positional and must follow DrawingCollectionViewModel's parameter order;
        // because their types all differ, a mismatch after a signature change fails to compile
        // rather than silently swapping services.
        return new DrawingCollectionViewModel(mainThreadDrawingRepository, chartFramePeriodContext, chartJsonContext,
            _viewModelCollectionFactory, _filteredRepositoryItemsCollectionFactory, _drawingViewModelFactory,
            _mainThreadDispatcher, _privateCancellationTokenFactory,
            _selectDrawingTypeDialogService, _drawingFilterFactory, _expandableCollectionAdapterFactory, _dialogService, _analyticService,
            _openedFromFullScreenChartScreensService, _chartSymbolProvider, _validationAdapterFactory);
    }
}
