/*
 * Builds the first options page from eight toggle view models, each made by its own factory from
 * the same chart JSON context, so every toggle reads and writes one shared context. The broker and
 * build configurations are kept only for Initialize, which the owner calls after construction to
 * disable the Orders, Positions and Targets toggles that do not apply. Dispose releases every
 * toggle before the base tab.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Parameters;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Chart.Options;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet;

/// <summary>
/// First page of the options sheet: the price line and overlay toggles, all kept in the chart's JSON context.
/// </summary>
[Export(InstanceKind.NewInstance, typeof(IChartOptionsSheetPage1ViewModel))]
public sealed class ChartOptionsSheetPage1ViewModel : TabViewModel, IChartOptionsSheetPage1ViewModel
{
    /// <summary>
    /// Read on each Initialize call, not in the constructor, so the current broker's Trading
    /// Central flag at that moment decides the Targets toggle.
    /// </summary>
    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly IBuildConfiguration _buildConfiguration;

    public ChartOptionsSheetPage1ViewModel(IChartJsonContext chartJsonContext,
        Func<IChartJsonContext, IChartAskOptionViewModel> askFactory,
        Func<IChartJsonContext, IChartBidOptionViewModel> bidFactory,
        Func<IChartJsonContext, IChartOrdersOptionViewModel> ordersFactory,
        Func<IChartJsonContext, IChartPositionsOptionViewModel> positionsFactory,
        Func<IChartJsonContext, IChartPriceAlertsOptionViewModel> priceAlertsFactory,
        Func<IChartJsonContext, IChartTargetsOptionViewModel> targetsFactory,
        Func<IChartJsonContext, IChartTickVolumeOptionViewModel> tickVolumeFactory,
        Func<IChartJsonContext, IChartPeriodSeparatorsOptionViewModel> periodSeparatorsFactory,
        IBrokerConfigurationRepository brokerConfigurationRepository,
        IBuildConfiguration buildConfiguration)
    {
        _brokerConfigurationRepository = brokerConfigurationRepository;
        _buildConfiguration = buildConfiguration;
        Ask = askFactory(chartJsonContext);
        Bid = bidFactory(chartJsonContext);
        Orders = ordersFactory(chartJsonContext);
        Positions = positionsFactory(chartJsonContext);
        PriceAlerts = priceAlertsFactory(chartJsonContext);
        Targets = targetsFactory(chartJsonContext);
        TickVolume = tickVolumeFactory(chartJsonContext);
        PeriodSeparators = periodSeparatorsFactory(chartJsonContext);
    }

    /// <summary>
    /// Exposed as the shared boolean option type, so Initialize can set IsDisabled on any toggle
    /// without knowing its concrete option.
    /// </summary>
    public IChartBooleanOptionViewModel Ask { get; }
    public IChartBooleanOptionViewModel Bid { get; }
    public IChartBooleanOptionViewModel Orders { get; }
    public IChartBooleanOptionViewModel Positions { get; }
    public IChartBooleanOptionViewModel PriceAlerts { get; }
    public IChartBooleanOptionViewModel Targets { get; }
    public IChartBooleanOptionViewModel TickVolume { get; }
    public IChartBooleanOptionViewModel PeriodSeparators { get; }

    public override string Title => null;

    public override string AnalyticScreenId => "ChartOptionsSheetPage1";

    /// <summary>
    /// The same rules as the options list (ChartOptionListViewModel.Initialize): Orders and Positions only on request,
    /// Targets only when the broker shows Trading Central or the build enables Bbsp; an option left out is disabled.
    /// </summary>
    public void Initialize(bool showPositionsAndOrdersOptions)
    {
        // Toggles are disabled rather than removed, so all eight stay present; Initialize(false)
        // disables Orders and Positions, and a later Initialize(true) enables them again.
        Orders.IsDisabled = !showPositionsAndOrdersOptions;
        Positions.IsDisabled = !showPositionsAndOrdersOptions;
        // Targets stays enabled when either flag is true: Trading Central off with Bbsp on gives
        // !(false || true) = false, so it is not disabled; with both off it is disabled.
        Targets.IsDisabled = !(_brokerConfigurationRepository.CurrentBrokerConfiguration.ShowTradingCentral
                               || _buildConfiguration.IsBbspEnabled);
    }

    /// <summary>
    /// Each toggle was created in the constructor, so this page disposes them all before the tab
    /// base.
    /// </summary>
    public override void Dispose()
    {
        Ask.Dispose();
        Bid.Dispose();
        Orders.Dispose();
        Positions.Dispose();
        PriceAlerts.Dispose();
        Targets.Dispose();
        TickVolume.Dispose();
        PeriodSeparators.Dispose();
        base.Dispose();
    }
}
