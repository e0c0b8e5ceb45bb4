/*
 * Tabbed test-tool page with two tabs: allocations and unbound view models. The dictionary set in
 * the constructor maps each tab kind to its interface type. InitializeAsync creates the tab view
 * models, registers them with the active-tab registry, adds them as tabs, and runs base
 * initialization. It then selects the tab whose mapped type matches the runtime type of the first
 * tab view model. Dispose hands the same array back to the registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation.Registry;
using Mobile.ViewModels.TestTools.MemoryTraffic.Tabs.Allocations;
using Mobile.ViewModels.TestTools.MemoryTraffic.Tabs.UnboundViewModels;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.TestTools.MemoryTraffic;

[Export(InstanceKind.Transient, typeof(MemoryTrafficReportTestToolViewModel))]
public class MemoryTrafficReportTestToolViewModel : TabbedPageViewModel<TabbedViewModelInitParameters<MemoryTrafficReportTabs>, MemoryTrafficReportTabs>, IMemoryTrafficReportTestToolViewModel
{
    private readonly IActiveTabViewModelRegistry _activeTabViewModelRegistry;
    private readonly Func<IMemoryTrafficReportTestToolAllocationsTabViewModel> _allocationsTabViewModelFactory;
    private readonly Func<IMemoryTrafficReportTestToolUnboundViewModelsTabViewModel> _unboundViewModelsTabViewModelFactory;
    /// <summary>
    /// Stays null until InitializeAsync runs. Dispose checks it for that reason.
    /// </summary>
    private ITabViewModel[]? _allTabViewModels;

    public MemoryTrafficReportTestToolViewModel
    (
        IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        Func<IFluidOnBoardingRibbonViewModel> fluidOnBoardingRibbonViewModelFactory,
        IScreenAnalyticService screenAnalyticService,
        Func<IMemoryTrafficReportTestToolAllocationsTabViewModel> allocationsTabViewModelFactory,
        Func<IMemoryTrafficReportTestToolUnboundViewModelsTabViewModel> unboundViewModelsTabViewModelFactory,
        IActiveTabViewModelRegistry activeTabViewModelRegistry,
        ICurrentCultureService currentCultureService,
        IValidationAdapterFactory validationAdapterFactory
    ) : base(
        mainThreadDispatcher,
        privateCancellationTokenFactory,
        fluidOnBoardingRibbonViewModelFactory,
        screenAnalyticService,
        currentCultureService,
        validationAdapterFactory
    )
    {
        _allocationsTabViewModelFactory = allocationsTabViewModelFactory;
        _unboundViewModelsTabViewModelFactory = unboundViewModelsTabViewModelFactory;
        _activeTabViewModelRegistry = activeTabViewModelRegistry;
        // The keys are interface types, not concrete classes. That is why the selection in
        // InitializeAsync matches with IsAssignableFrom instead of type equality.
        TabKindToViewModelTypeDictionary = new Dictionary<MemoryTrafficReportTabs, Type>
        {
            [MemoryTrafficReportTabs.Allocations] = typeof(IMemoryTrafficReportTestToolAllocationsTabViewModel),
            [MemoryTrafficReportTabs.UnboundViewModels] = typeof(IMemoryTrafficReportTestToolUnboundViewModelsTabViewModel)
        };
    }

    protected override Dictionary<MemoryTrafficReportTabs, Type> TabKindToViewModelTypeDictionary { get; }

    public override string Title => "Memory Traffic Report";

    protected override async Task InitializeAsync(TabbedViewModelInitParameters<MemoryTrafficReportTabs> parameters, IPublicCancellationToken cancellationToken)
    {
        // The order of this array fixes which tab is first, and the first tab becomes the one
        // selected.
        _allTabViewModels =
        [
            _allocationsTabViewModelFactory(),
            _unboundViewModelsTabViewModelFactory()
        ];
        var firstViewModelType = _allTabViewModels[0].GetType();
        _activeTabViewModelRegistry.RegisterAll(_allTabViewModels);
        AddTabs(_allTabViewModels);

        await base.InitializeAsync(parameters, cancellationToken);
        // First throws InvalidOperationException if no mapped type is assignable from the first
        // tab's type. Every tab view model needs its interface in the dictionary.
        MemoryTrafficReportTabs firstViewModelTab = TabKindToViewModelTypeDictionary.First(pair => pair.Value.IsAssignableFrom(firstViewModelType)).Key;
        // This runs after the awaited base initialization, so the selection is set only once that
        // initialization has completed.
        SetSelectedTab(firstViewModelTab);
    }

    public override void Dispose()
    {
        // Guards against disposal before initialization, when no tab view models exist yet.
        if (_allTabViewModels is not null)
        {
            _activeTabViewModelRegistry.UnregisterAndDisposeAll(_allTabViewModels);
        }

        base.Dispose();
    }
}
