/*
 * Builds the chart's panel layout from the UI-thread indicator service. On-chart indicators go
 * into one main panel, and each indicator group gets its own panel in an observable list. The
 * constructor subscribes to the service's add, remove and sort events, then seeds both from the
 * items already present by calling the same add handlers. The main panel and every indicator panel
 * share one view-port controller that is created here. Dispose unsubscribes, disposes the panels,
 * then disposes the controller.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.Panels.Indicators;
using Mobile.ViewModels.Instrumentation.Collections;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;

namespace Mobile.ViewModels.Chart.Panels;

public sealed class PanelsCollectionViewModel : IPanelsCollectionViewModel
{
    private readonly IChartContext _chartContext;
    private readonly ChartSize _chartSize;
    private readonly IIndicatorPanelViewModelFactory _indicatorPanelViewModelFactory;
    private readonly IMainThreadIndicatorService _mainThreadIndicatorService;
    /// <summary>
    /// Created once in the constructor and handed to the main panel and to every indicator panel;
    /// disposed last in Dispose.
    /// </summary>
    private readonly IViewPortController _viewPortController;

    public PanelsCollectionViewModel(IChartContext chartContext,
        IMainThreadIndicatorService mainThreadIndicatorService,
        IViewPortControllerFactory viewPortControllerFactory,
        IMainPanelViewModelFactory mainPanelViewModelFactory,
        IIndicatorPanelViewModelFactory indicatorPanelViewModelFactory)
    {
        _chartContext = chartContext;
        _mainThreadIndicatorService = mainThreadIndicatorService;
        _chartSize = _chartContext.ChartSize;
        _indicatorPanelViewModelFactory = indicatorPanelViewModelFactory;
        _viewPortController = viewPortControllerFactory.Create(_chartContext, _chartContext.ViewPort);

        // Создать главную панель
        MainPanelViewModel = mainPanelViewModelFactory.Create(_chartContext, _mainThreadIndicatorService, _viewPortController);

        // Подписаться на события добавления/удаления колекций
        _chartContext.UIThreadIndicatorService.OnChartIndicators.ItemsAdded += OnOnChartIndicatorsAdded;
        _chartContext.UIThreadIndicatorService.OnChartIndicators.ItemsRemoved += OnOnChartIndicatorsRemoved;
        _chartContext.UIThreadIndicatorService.IndicatorGroups.ItemsAdded += OnIndicatorGroupsAdded;
        _chartContext.UIThreadIndicatorService.IndicatorGroups.ItemsRemoved += OnIndicatorGroupsRemoved;
        _chartContext.UIThreadIndicatorService.IndicatorGroupsSortingChanged += OnIndicatorGroupsSortingChanged;

        IndicatorPanels = new ObservableCollectionWithAsserts<IIndicatorPanelViewModel>();
        // Replays existing on-chart indicators and groups through the add handlers, so startup and
        // later additions follow one path; IndicatorPanels must be assigned before the group
        // handler runs.
        OnOnChartIndicatorsAdded(_chartContext.UIThreadIndicatorService.OnChartIndicators);
        OnIndicatorGroupsAdded(_chartContext.UIThreadIndicatorService.IndicatorGroups);

        _chartContext.ThreadSafeChartContext.ChartPinMainChartOptionContext.ChangedInUiThread += OnChartOptionChanged;
    }

    public ObservableCollectionWithAsserts<IIndicatorPanelViewModel> IndicatorPanels { get; }
    public IMainPanelViewModel MainPanelViewModel { get; }

    /// <summary>
    /// Reads the pin option's UI-thread value; OnChartOptionChanged raises PropertyChanged for this
    /// property when that option changes.
    /// </summary>
    public bool IsMainPanelPinned => _chartContext.ThreadSafeChartContext.ChartPinMainChartOptionContext.UiThreadValue;

    public event PropertyChangedEventHandler? PropertyChanged;

    private void OnOnChartIndicatorsAdded(IEnumerable<UIThreadIndicatorSettings> uiThreadIndicatorSettings)
    {
        ThreadAssert.IsUI();

        foreach (var indicatorSettings in uiThreadIndicatorSettings)
        {
            MainPanelViewModel.AddIndicator(indicatorSettings);
        }
    }
    
    private void OnOnChartIndicatorsRemoved(IEnumerable<UIThreadIndicatorSettings> removedItems)
    {
        ThreadAssert.IsUI();

        foreach (var uiThreadIndicatorSettings in removedItems)
        {
            MainPanelViewModel.RemoveIndicator(uiThreadIndicatorSettings);
        }
    }
    
    private void OnIndicatorGroupsAdded(IEnumerable<UIThreadIndicatorGroup> newItems)
    {
        ThreadAssert.IsUI();
        
        // Small charts never get indicator panels, so the remove and sorting handlers then find
        // nothing to match.
        if (_chartSize is ChartSize.Small)
            return; // На чипах не показыввать индикаторы
        
        foreach (var uiThreadIndicatorGroup in newItems)
        {
            // Each group gets a new panel bound to that group, appended in the order the groups
            // arrive.
            var panel = _indicatorPanelViewModelFactory.Create(_chartContext, uiThreadIndicatorGroup, _mainThreadIndicatorService, _viewPortController);
            IndicatorPanels.Add(panel);
        }
    }

    private void OnIndicatorGroupsRemoved(IEnumerable<UIThreadIndicatorGroup> removedItems)
    {
        ThreadAssert.IsUI();

        foreach (var indicatorGroup in removedItems)
        {
            // Panels are matched to groups by Id; SingleOrDefault throws if two panels share one
            // Id, and a group with no panel is skipped.
            var indicatorPanel = IndicatorPanels.SingleOrDefault(p => p.Id == indicatorGroup.Id);
            if (indicatorPanel is not null)
            {
                IndicatorPanels.Remove(indicatorPanel);
                // Taken out of the observable list first, then disposed, since this class created
                // it through the factory.
                indicatorPanel.Dispose();
            }
        }
    }
    
    private void OnIndicatorGroupsSortingChanged()
    {
        // Rebuilds the list in the service's current group order without creating panels: with
        // panels A, B, C and groups now ordered C, A, the list becomes C, A, and B is left out.
        var saveGroups = IndicatorPanels.ToList();
        IndicatorPanels.Clear();

        foreach (var indicatorGroup in _chartContext.UIThreadIndicatorService.IndicatorGroups)
        {
            var indicatorPanel = saveGroups.Find(vm => vm.Id == indicatorGroup.Id);
            if (indicatorPanel is not null)
            {
                IndicatorPanels.Add(indicatorPanel);
            }
        }
    }

    private void OnChartOptionChanged()
    {
        // Notifies bindings that IsMainPanelPinned now has a new value.
        PropertyChanged.Raise(this, nameof(IsMainPanelPinned));
    }

    public void Dispose()
    {
        _chartContext.UIThreadIndicatorService.OnChartIndicators.ItemsAdded -= OnOnChartIndicatorsAdded;
        _chartContext.UIThreadIndicatorService.OnChartIndicators.ItemsRemoved -= OnOnChartIndicatorsRemoved; 
        _chartContext.UIThreadIndicatorService.IndicatorGroups.ItemsAdded -= OnIndicatorGroupsAdded;
        _chartContext.UIThreadIndicatorService.IndicatorGroups.ItemsRemoved -= OnIndicatorGroupsRemoved;
        _chartContext.UIThreadIndicatorService.IndicatorGroupsSortingChanged -= OnIndicatorGroupsSortingChanged;
        _chartContext.ThreadSafeChartContext.ChartPinMainChartOptionContext.ChangedInUiThread -= OnChartOptionChanged;
        
        // Panels are disposed before the view-port controller they share.
        MainPanelViewModel.Dispose();
        IndicatorPanels.DisposeAll();
        
        _viewPortController.Dispose();
    }
}
