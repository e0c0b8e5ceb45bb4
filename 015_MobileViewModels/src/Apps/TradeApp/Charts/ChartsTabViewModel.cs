/*
 * Charts tab view model. It exposes the add-chart action button, a UI-thread collection of chart
 * card view models built from the chart repository, and a header view model. The constructor
 * starts InitializeAsync without awaiting it. HeaderViewModel therefore stays null until the main
 * application's initialized signal completes; after that, every property is raised as changed.
 * Toolbar items come from a provider created once in the constructor. Dispose releases the
 * provider, the header if one exists, and the chart cards.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application;
using Mobile.Domain.Chart.Workspaces;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.TradeApp.Charts;

[Export(InstanceKind.TransientReusable, typeof(IChartsTabViewModel), typeof(ChartsTabViewModel))]
public sealed class ChartsTabViewModel : TabViewModel, IChartsTabViewModel
{
    private readonly Func<IChartsTabHeaderViewModel> _chartsTabHeaderFactory;
    private readonly IMainApplicationInitializedSignalService _mainApplicationInitializedSignalService;

    private readonly IChartsTabViewModelToolbarItemsProvider _toolbarProvider;

    public ChartsTabViewModel(
        Func<IChartsTabViewModelToolbarItemsProvider> chartTabViewModelToolbarItemsProvider,
        Func<IChartsTabHeaderViewModel> chartsTabHeaderFactory,
        IMainApplicationInitializedSignalService mainApplicationInitializedSignalService,
        IChartRepository chartRepository,
        IViewModelCollectionFactory viewModelCollectionFactory,
        IAddChartActionButtonViewModelFactory addChartActionButtonViewModelFactory,
        Func<IChartJsonContext, IWorkspaceChartCardViewModel> workspaceChartCardViewModelFactory)
    {
        _chartsTabHeaderFactory = chartsTabHeaderFactory;
        _mainApplicationInitializedSignalService = mainApplicationInitializedSignalService;
        // The provider factory is called once, and this tab disposes the instance it gets.
        _toolbarProvider = chartTabViewModelToolbarItemsProvider();

        // If Initialized has already completed, the await continues at once. The header is then
        // created, and properties are raised, before ActionButtonViewModel and ChartCards are
        // assigned below.
        InitializeAsync();

        ActionButtonViewModel = addChartActionButtonViewModelFactory.Create();
        ChartCards = viewModelCollectionFactory.Create<IChartJsonContext, IWorkspaceChartCardViewModel>(chartRepository.Charts, workspaceChartCardViewModelFactory).AsUIThreadCollection();
    }

    public bool ShowHeaderAndFooter => true;
    public IActionButtonViewModel ActionButtonViewModel { get; }
    public override string AnalyticScreenId => "Chart";
    public override string Title => MobileStrings.Charts;
    public override IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection => _toolbarProvider.TabToolbarItemViewModelCollection;
    /// <summary>
    /// Null until the initialized signal completes.
    /// </summary>
    public IChartsTabHeaderViewModel? HeaderViewModel { get; private set; }
    public IUIThreadCollection<IWorkspaceChartCardViewModel> ChartCards { get; }

    private async void InitializeAsync()
    {
        await _mainApplicationInitializedSignalService.Initialized;
        HeaderViewModel = _chartsTabHeaderFactory();

        // Raises change notifications for every property, so bindings pick up the header that was
        // null until now.
        RaiseAllPropertiesChanged();
    }

    public override void Dispose()
    {
        _toolbarProvider.Dispose();
        // Null-conditional because Dispose can run before initialization has created the header.
        HeaderViewModel?.Dispose();
        ChartCards.Dispose();

        base.Dispose();
    }
}
