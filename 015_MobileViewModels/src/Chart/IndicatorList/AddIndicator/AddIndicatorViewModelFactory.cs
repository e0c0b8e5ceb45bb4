/*
 * Container-exported factory that holds the services shared by every add-indicator page and
 * combines them in Create with the per-chart contexts supplied by the caller. It only stores
 * dependencies and builds pages. Each Create call constructs a new AddIndicatorViewModel with its
 * own state. The filter factory delegate is passed through untouched, and the view model invokes
 * it once in its own constructor.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Context;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Application;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

/// <summary>
/// Registered in the container under IAddIndicatorViewModelFactory, and that interface is the only
/// type it is exported as.
/// </summary>
[Export(InstanceKind.None, typeof(IAddIndicatorViewModelFactory))]
public class AddIndicatorViewModelFactory: IAddIndicatorViewModelFactory
{
    private readonly ICloseScreenServiceFactory _closeScreenServiceFactory;
    private readonly IExpandableCollectionAdapterFactory _expandableCollectionAdapterFactory;
    private readonly IFilteredRepositoryItemsCollectionFactory _filteredRepositoryItemsCollectionFactory;
    private readonly IIndicatorCollectionFactory _indicatorCollectionFactory;
    /// <summary>
    /// Not invoked here. The delegate is forwarded so the page can create its filter itself.
    /// </summary>
    private readonly Func<IIndicatorFilter> _indicatorFilterFactory;
    private readonly IIndicatorTreeViewModelFactory _indicatorTreeViewModelFactory;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IOpenedFromFullScreenChartScreensService _openedFromFullScreenChartScreensService;
    private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
    private readonly IValidationAdapterFactory _validationAdapterFactory;
    private readonly IViewModelCollectionFactory _viewModelCollectionFactory;

    /// <summary>
    /// The constructor stores its dependencies without calling any of them.
    /// </summary>
    public AddIndicatorViewModelFactory(IMainThreadDispatcher mainThreadDispatcher, IPrivateCancellationTokenFactory privateCancellationTokenFactory, IIndicatorCollectionFactory indicatorCollectionFactory, IExpandableCollectionAdapterFactory expandableCollectionAdapterFactory, IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory, Func<IIndicatorFilter> indicatorFilterFactory, IViewModelCollectionFactory viewModelCollectionFactory, IIndicatorTreeViewModelFactory indicatorTreeViewModelFactory, IOpenedFromFullScreenChartScreensService openedFromFullScreenChartScreensService, ICloseScreenServiceFactory closeScreenServiceFactory, IValidationAdapterFactory validationAdapterFactory)
    {
        _mainThreadDispatcher = mainThreadDispatcher;
        _privateCancellationTokenFactory = privateCancellationTokenFactory;
        _indicatorCollectionFactory = indicatorCollectionFactory;
        _expandableCollectionAdapterFactory = expandableCollectionAdapterFactory;
        _filteredRepositoryItemsCollectionFactory = filteredRepositoryItemsCollectionFactory;
        _indicatorFilterFactory = indicatorFilterFactory;
        _viewModelCollectionFactory = viewModelCollectionFactory;
        _indicatorTreeViewModelFactory = indicatorTreeViewModelFactory;
        _openedFromFullScreenChartScreensService = openedFromFullScreenChartScreensService;
        _closeScreenServiceFactory = closeScreenServiceFactory;
        _validationAdapterFactory = validationAdapterFactory;
    }

    /// <summary>
    /// The four parameters are the per-chart values that differ between pages. All other arguments
    /// come from the fields and follow the view model constructor's positional order.
    /// </summary>
    public IAddIndicatorViewModel Create(IMainThreadIndicatorService mainThreadIndicatorService, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext, ISymbolContext symbolContext) =>
        new AddIndicatorViewModel
        (
            mainThreadIndicatorService
            , chartFramePeriodContext
            , chartJsonContext
            , symbolContext
            , _mainThreadDispatcher
            , _privateCancellationTokenFactory
            , _indicatorCollectionFactory
            , _expandableCollectionAdapterFactory
            , _filteredRepositoryItemsCollectionFactory
            , _indicatorFilterFactory
            , _viewModelCollectionFactory
            , _indicatorTreeViewModelFactory
            , _openedFromFullScreenChartScreensService
            , _closeScreenServiceFactory
            , _validationAdapterFactory
        );
}
