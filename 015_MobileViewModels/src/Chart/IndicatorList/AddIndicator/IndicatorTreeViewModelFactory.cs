/*
 * Creates the view models for the add-indicator tree. It is exported as a singleton under
 * IIndicatorTreeViewModelFactory. The limit, analytics, recently-used and command-factory services
 * it holds are therefore shared by every item and group it makes. Chart-specific contexts and the
 * close-screen service arrive with each call.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Context;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation.CloseScreen;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

[Export(InstanceKind.Singleton, new[] { typeof(IIndicatorTreeViewModelFactory) })]
public class IndicatorTreeViewModelFactory : IIndicatorTreeViewModelFactory
{
    private readonly IIndicatorAnalyticService _indicatorAnalyticService;

    private readonly IIndicatorLimitService _indicatorLimitService;

    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

    private readonly IRecentlyUsedIndicatorsService _recentlyUsedIndicatorsService;

    public IndicatorTreeViewModelFactory(IMobileRelayCommandFactory mobileRelayCommandFactory,
                                         IIndicatorLimitService indicatorLimitService,
                                         IIndicatorAnalyticService indicatorAnalyticService,
                                         IRecentlyUsedIndicatorsService recentlyUsedIndicatorsService)
    {
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
        _indicatorLimitService = indicatorLimitService;
        _indicatorAnalyticService = indicatorAnalyticService;
        _recentlyUsedIndicatorsService = recentlyUsedIndicatorsService;
    }

    // The parameter order here differs from the AddIndicatorItemViewModel constructor, which takes
    // metadata first and then the symbol context and main-thread service. When either signature
    // changes, match arguments by meaning. The close-screen service goes to this subtype only; the
    // base class does not take it.
    public IIndicatorItemViewModelBase CreateItemViewModel(IMainThreadIndicatorService mainThreadIndicatorService,
                                                           IndicatorMetadata metadata,
                                                           ISymbolContext symbolContext,
                                                           ICloseScreenService closeScreenService,
                                                           IChartFramePeriodContext chartFramePeriodContext,
                                                           IChartJsonContext chartJsonContext)
    {
        return new AddIndicatorItemViewModel(metadata,
            symbolContext,
            mainThreadIndicatorService,
            chartFramePeriodContext,
            chartJsonContext,
            closeScreenService,
            _indicatorLimitService,
            _indicatorAnalyticService,
            _recentlyUsedIndicatorsService);
    }

    // Groups receive the shared command factory; the items array is passed on as given.
    public IAddIndicatorGroupViewModel CreateGroupViewModel(string name,
                                                            bool isExpanded,
                                                            IIndicatorItemViewModelBase[] items)
    {
        return new AddIndicatorGroupViewModel(name, isExpanded, items, _mobileRelayCommandFactory);
    }
}
