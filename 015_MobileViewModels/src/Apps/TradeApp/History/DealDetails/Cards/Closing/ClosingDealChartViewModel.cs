/*
 * Picks a time frame from the deal's length and sets up the chart's data manager and time
 * conversion at construction. It then starts a server request that nobody awaits. When bars
 * arrive, Show copies them into the data manager's parallel series on the UI thread, sizes the
 * view port and price range, and then notifies. Dispose cancels one shared token, which stops both
 * the request and any pending UI dispatch.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Deals;
using Mobile.Domain.Extensions;
using Mobile.Domain.Traders;
using Mobile.Domain.TrendBars;
using Mobile.Domain.User;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing.Services;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Context.ViewPort;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing;

/// <summary>
/// The closed deal's bars, from BarsAround bars before its entry to as many after its exit, in the
/// shortest time frame that shows the deal in at most MaxDealBars bars, loaded from the server on
/// creation; its entry and exit points. IsDataLoaded is raised once the bars are on the UI thread.
/// </summary>
[Export(InstanceKind.Transient, typeof(IClosingDealChartViewModel))]
public sealed class ClosingDealChartViewModel : ViewModel, IClosingDealChartViewModel
{
    /// <summary>
    /// Padding on each side of the deal, counted in bars of the chosen time frame.
    /// </summary>
    private const int BarsAround = 10;
    /// <summary>
    /// Upper limit on the bars the deal itself may span; the time frame is chosen to keep within
    /// it.
    /// </summary>
    private const int MaxDealBars = 30;

    /// <summary>
    /// Searched in this order, shortest first; Monthly is the fallback when none fits.
    /// </summary>
    private static readonly TimeFrame[] TimeFrames =
        [TimeFrame.Minute, TimeFrame.Minute5, TimeFrame.Minute15, TimeFrame.Hour, TimeFrame.Hour4, TimeFrame.Daily, TimeFrame.Weekly];

    /// <summary>
    /// Cancelled only in Dispose; the same token goes to the bar request and to the UI dispatch.
    /// </summary>
    private readonly CancellationTokenSource _cancellation = new();
    private readonly IUIThreadDispatcher _uiThreadDispatcher;

    public ClosingDealChartViewModel(IClosingLightDeal deal, IGetHistoricalTrendBarsService getHistoricalTrendBarsService,
                                     IUIThreadDataManagerFactory uiThreadDataManagerFactory, IUserTimeOffsetService userTimeOffsetService,
                                     IUIThreadDispatcher uiThreadDispatcher)
    {
        _uiThreadDispatcher = uiThreadDispatcher;
        UserTimeOffsetService = userTimeOffsetService;
        // Only a strictly positive net profit counts; a zero result is not profit.
        DealHasProfit = deal.NetProfit > 0m;
        var openingSide = deal.TradeSide.Invert();
        // The entry point uses the inverted side of the closing deal, which is the side the
        // position opened with; a missing price is plotted at 0.
        Points =
        [
            new ClosingDealChartPointViewModel(deal.PositionOpenTime, (double)(deal.EntryPrice ?? 0m), openingSide),
            new ClosingDealChartPointViewModel(deal.ExecutionTimeUtc, (double)(deal.ExecutionPrice ?? 0m), deal.TradeSide),
        ];

        var duration = deal.ExecutionTimeUtc - deal.PositionOpenTime;
        // The deal's minutes divided by the bar length must be at most 30. A 2-hour deal gives 120
        // with one-minute bars, too many, and 24 with five-minute bars, taking that length as 5,
        // so Minute5 is chosen.
        TimeFrame = TimeFrames.FirstOrDefault(t => duration.TotalMinutes / t.GetLengthInMinutes() <= MaxDealBars, TimeFrame.Monthly);
        TimeFrameDisplayName = new StandardTimeFramePeriod(TimeFrame).ToShortName();

        // The data manager's period is set to the chosen frame before the calculators are built
        // over it.
        UIThreadDataManager = uiThreadDataManagerFactory.Create();
        UIThreadDataManager.ChartFramePeriod = new StandardTimeFramePeriod(TimeFrame);
        DateTimeTransformationCalculator = new DateTimeTransformationCalculator(
            new DateTimeCalculationService(UIThreadDataManager, ExtrapolationBarsFactory.CreateAverageOld(UIThreadDataManager)), userTimeOffsetService);

        var barLength = System.TimeSpan.FromMinutes(TimeFrame.GetLengthInMinutes());
        // The window covers 10 bars before the opening and 10 after the execution, and asks for at
        // most 30 + 2·10 + 1 = 51 bars; with five-minute bars that is 50 minutes on each side.
        var arguments = new GetHistoricalTrendBarsRequestArguments(TimeFrame, deal.PositionOpenTime - BarsAround * barLength,
            deal.ExecutionTimeUtc + BarsAround * barLength, MaxDealBars + 2 * BarsAround + 1);
        // The task is discarded, so construction returns at once and the chart stays unloaded
        // until Show runs.
        _ = LoadAsync(getHistoricalTrendBarsService.Get(deal.Symbol, arguments, _cancellation.Token));
    }

    public string TimeFrameDisplayName { get; }

    public TimeFrame TimeFrame { get; }

    public bool DealHasProfit { get; }

    public bool IsDataLoaded { get; private set; }

    public int TrendBarsCount { get; private set; }

    public MinMax? MinMax { get; private set; }

    public IViewPort ViewPort { get; } = new ViewPort();

    public IDateTimeTransformationCalculator DateTimeTransformationCalculator { get; }

    public IUIThreadDataManager UIThreadDataManager { get; }

    public IUserTimeOffsetService UserTimeOffsetService { get; }

    public List<IClosingDealChartPointViewModel> Points { get; }

    private async Task LoadAsync(Task<TrendBar[]> loading)
    {
        var bars = await loading;
        // An empty result or a disposal during the request ends here, leaving IsDataLoaded false
        // for good.
        if (bars.Length == 0 || _cancellation.IsCancellationRequested)
        {
            return;
        }

        // Show runs through the UI dispatcher with the same token, so a dispose before it runs
        // cancels it.
        await _uiThreadDispatcher.ExecuteAsync(() => Show(bars), nameof(ClosingDealChartViewModel), DispatcherPriority.Normal, _cancellation.Token);
    }

    private void Show(TrendBar[] bars)
    {
        // Every series receives one value per bar in the same order, so index i refers to the same
        // bar in all of them.
        UIThreadDataManager.OpenTime.AddRange(bars.Select(b => b.OpenDateTime).ToArray());
        UIThreadDataManager.Open.AddRange(bars.Select(b => b.Open).ToArray());
        UIThreadDataManager.High.AddRange(bars.Select(b => b.High).ToArray());
        UIThreadDataManager.Low.AddRange(bars.Select(b => b.Low).ToArray());
        UIThreadDataManager.Close.AddRange(bars.Select(b => b.Close).ToArray());
        // Ask is filled with close prices too, and every bar is flagged as a real bid and ask.
        UIThreadDataManager.Ask.AddRange(bars.Select(b => b.Close).ToArray());
        UIThreadDataManager.TickVolume.AddRange(bars.Select(b => (double)b.TickVolume).ToArray());
        UIThreadDataManager.IsRealBid.AddRange(bars.Select(_ => true).ToArray());
        UIThreadDataManager.IsRealAsk.AddRange(bars.Select(_ => true).ToArray());
        UIThreadDataManager.IsHistoryLoaded = true;

        TrendBarsCount = bars.Length;
        // The whole loaded range is visible at once: 51 bars give a record count of 51 and a last
        // visible index of 50.
        ViewPort.RecordCount = ViewPort.VisibleRecordCount = bars.Length;
        ViewPort.MaxVisibleIndex = bars.Length - 1;
        // The deal's prices stay inside the chart even when a bar's range does not reach them.
        var prices = bars.Select(b => b.Low).Concat(bars.Select(b => b.High)).Concat(Points.Select(p => p.Price)).ToList();
        MinMax = new MinMax(prices.Min(), prices.Max());
        // State is complete before the notifications below, so listeners read final values.
        IsDataLoaded = true;
        UIThreadDataManager.RaiseAllDataSeriesChanged();
        // The properties have private setters that raise nothing, so one notification for all of
        // them follows.
        RaiseAllPropertiesChanged();
    }

    public override void Dispose()
    {
        // Cancelling before the base dispose stops a request still in flight from reaching Show.
        _cancellation.Cancel();
        base.Dispose();
    }
}
