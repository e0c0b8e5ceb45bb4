/*
 * Builds the drawing tools panel view models for a chart. Create takes the requested panel
 * interface as its type argument and the contexts of one chart. The matching concrete view model
 * receives those contexts together with the shared services this factory got at construction. Each
 * call returns a new panel, and unsupported type arguments throw NotSupportedException.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.Domain.Trading;
using Mobile.Domain.User;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts;
using Mobile.ViewModels.Chart.Drawings;
using Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings.Coordinates;
using Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings.RiskReward;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings;

/// <summary>
/// Registered as a single instance, so the services held here are shared by every panel it creates.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IChartDrawingToolsPanelViewModelFactory))]
public class ChartDrawingToolsPanelViewModelFactory : IChartDrawingToolsPanelViewModelFactory
{
    private readonly IChartDrawingToolsPanelRiskRewardValidationService
        _chartDrawingToolsPanelRiskRewardValidationService;

    /// <summary>
    /// Passed unchanged to each coordinates panel; this factory never invokes it.
    /// </summary>
    private readonly Func<IChartPriceAlertsViewModel> _chartPriceAlertsViewModelFactory;
    private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
    private readonly IDialogService _dialogService;
    private readonly IDrawingCollectionViewModelFactory _drawingCollectionViewModelFactory;
    private readonly INavigationCommandFactory _navigationCommandFactory;
    private readonly INavigationService _navigationService;
    private readonly ISharingStatusDetectionService _sharingStatusDetectionService;
    private readonly ISymbolDefaultSizeService _symbolDefaultSizeService;
    private readonly ITradeCommandFactory _tradeCommandFactory;
    private readonly ITradingCommandService _tradingCommandService;

    public ChartDrawingToolsPanelViewModelFactory(INavigationService navigationService,
        INavigationCommandFactory navigationCommandFactory, IMobileRelayCommandFactory mobileRelayCommandFactory,
        IDialogService dialogService, ICurrentTraderAccountProvider currentTraderAccountProvider,
        ISharingStatusDetectionService sharingStatusDetectionService,
        Func<IChartPriceAlertsViewModel> chartPriceAlertsViewModelFactory,
        IDrawingCollectionViewModelFactory drawingCollectionViewModelFactory,
        ITradingCommandService tradingCommandService, ISymbolDefaultSizeService symbolDefaultSizeService,
        IChartDrawingToolsPanelRiskRewardValidationService chartDrawingToolsPanelRiskRewardValidationService,
        ITradeCommandFactory tradeCommandFactory)
    {
        _navigationService = navigationService;
        _navigationCommandFactory = navigationCommandFactory;
        _dialogService = dialogService;
        _currentTraderAccountProvider = currentTraderAccountProvider;
        _sharingStatusDetectionService = sharingStatusDetectionService;
        _chartPriceAlertsViewModelFactory = chartPriceAlertsViewModelFactory;
        _drawingCollectionViewModelFactory = drawingCollectionViewModelFactory;
        _tradingCommandService = tradingCommandService;
        _symbolDefaultSizeService = symbolDefaultSizeService;
        _chartDrawingToolsPanelRiskRewardValidationService = chartDrawingToolsPanelRiskRewardValidationService;
        _tradeCommandFactory = tradeCommandFactory;
    }

    /// <summary>
    /// Matches the type argument by exact equality, so only the two interface types are recognised;
    /// any other type, including the concrete classes themselves, reaches the throwing arm. Each
    /// arm casts through IChartDrawingToolsPanelViewModel because C# allows no direct cast from a
    /// concrete class to a type parameter, and the final cast is checked at runtime. The
    /// coordinates panel receives every caller context, while the risk-reward panel takes only the
    /// drawing contexts and symbolContext, ignoring chartFramePeriodContext and chartJsonContext.
    /// </summary>
    public TChartDrawingToolsPanelViewModel Create<TChartDrawingToolsPanelViewModel>(
        IThreadSafeChartContext threadSafeChartContext, IMainThreadDrawingRepository mainThreadDrawingRepository,
        IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext,
        ISymbolContext symbolContext) where TChartDrawingToolsPanelViewModel : IChartDrawingToolsPanelViewModel =>
        typeof(TChartDrawingToolsPanelViewModel) switch
        {
            { } type when type == typeof(IChartDrawingCoordinatesToolsPanelViewModel) =>
                (TChartDrawingToolsPanelViewModel)(IChartDrawingToolsPanelViewModel)
                new ChartDrawingCoordinatesToolsPanelViewModel(threadSafeChartContext, mainThreadDrawingRepository,
                    chartFramePeriodContext, chartJsonContext, symbolContext, _navigationService, _navigationCommandFactory, _dialogService,
                    _currentTraderAccountProvider, _sharingStatusDetectionService, _chartPriceAlertsViewModelFactory,
                    _drawingCollectionViewModelFactory),
            { } type when type == typeof(IChartDrawingRiskRewardToolsPanelViewModel) =>
                (TChartDrawingToolsPanelViewModel)(IChartDrawingToolsPanelViewModel)
                new ChartDrawingRiskRewardToolsPanelViewModel(threadSafeChartContext, mainThreadDrawingRepository,
                    symbolContext, _navigationCommandFactory, _tradeCommandFactory, _tradingCommandService,
                    _symbolDefaultSizeService, _chartDrawingToolsPanelRiskRewardValidationService),
            _ => throw new NotSupportedException(
                $"Type {typeof(TChartDrawingToolsPanelViewModel)} is not supported.")
        };
}
