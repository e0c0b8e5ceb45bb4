using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.TrendBars;
using Mobile.Infrastructure.Server.ChartSource.Cache;
using Mobile.Infrastructure.Server.ChartSource.Ticks;
using Mobile.Infrastructure.Server.Repositories.TrendBars;
using Mobile.Infrastructure.Server.Symbol;

namespace Mobile.Infrastructure.Server.ChartSource.ServerTimeBars;

/// <summary>
/// Chart source of server time bars (standard or Heikin-Ashi). History comes in pages of
/// BarsCountPerRequest bars; live quotes update the live bar and open a new one when a quote falls
/// into the next period of the time frame.
/// </summary>
public abstract class TimeBarsChartSourceBase : ChartSourceBase<TrendBarsSourceData>, ILiveQuoteListener
{
    public const int BarsCountPerRequest = 500;

    private readonly IGetHistoricalTrendBarsFromServerPromiseFactory _historyPromiseFactory;
    private readonly ITimeBarMutator _timeBarMutator;
    private readonly TimeFrame _timeFrame;
    private readonly bool _isHeikinAshi;

    /// <summary>
    /// The real (not Heikin-Ashi) live bar; null until the first load gives one or a quote opens one.
    /// </summary>
    private TrendBar _liveBar;
    private double? _previousHeikinAshiOpen;
    private double? _previousHeikinAshiClose;

    protected TimeBarsChartSourceBase(
        string symbolName,
        ChartFramePeriod framePeriod,
        TimeFrame timeFrame,
        bool isHeikinAshi,
        IChartSourceCacheProvider cacheProvider,
        ISymbolRepository symbolRepository,
        Func<IChartSource, IChartSourceToken> chartSourceTokenFactory,
        ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager,
        IQuoteTimeStampSubscriptionManager quoteTimeStampSubscriptionManager,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IChartGoToDateTimeMediator chartGoToDateTimeMediator,
        IGetHistoricalTrendBarsFromServerPromiseFactory historyPromiseFactory,
        ITimeBarMutator timeBarMutator)
        : base(
            symbolName,
            framePeriod,
            new TrendBarsSourceData(BarsCountPerRequest),
            cacheProvider,
            symbolRepository,
            chartSourceTokenFactory,
            spotQuoteSubscriptionManager,
            quoteTimeStampSubscriptionManager,
            privateCancellationTokenFactory,
            chartGoToDateTimeMediator)
    {
        _timeFrame = timeFrame;
        _isHeikinAshi = isHeikinAshi;
        _historyPromiseFactory = historyPromiseFactory;
        _timeBarMutator = timeBarMutator;
    }

    public override void InvokeCommand(IChartSourceCommand command)
    {
        command.Handle(Data);
    }

    /// <summary>
    /// Quotes are taken only once the initial load has finished without error: the history reply
    /// already covers the market up to its own time.
    /// </summary>
    public void HandleLiveQuote(ChartQuote chartQuote)
    {
        if (Error.HasValue || !IsInitialLoaded || chartQuote.Bid == null)
        {
            return;
        }

        // Periods go on from the newest bar as the server stamped it (a UTC day opens at 00:00); with no bar, the time is cut.
        var lastOpenTime = Count > 0 ? Data.OpenTime[Count - 1].DateTime : (DateTime?)null;
        var length = _timeFrame.GetLengthInMinutes();
        var quoteOpenTime = lastOpenTime == null
            ? _timeFrame.CutToOpenByNewYorkRegardlessIsInvalidTime(chartQuote.Time)
            : lastOpenTime.Value.AddMinutes(Math.Floor((chartQuote.Time - lastOpenTime.Value).TotalMinutes / length) * length);
        var isNewBar = false;

        if (_liveBar == null || quoteOpenTime > _liveBar.OpenDateTime.DateTime)
        {
            if (_liveBar != null)
            {
                // The finished live bar becomes the previous Heikin-Ashi bar of the new one.
                RememberAsPreviousHeikinAshi(ToDisplayed(_liveBar));
            }

            _liveBar = TrendBarFactory.Create(quoteOpenTime, chartQuote.Bid.Value, chartQuote.Ask == null ? 1 : 2);
            isNewBar = true;
        }
        else
        {
            _liveBar = _timeBarMutator.ApplyQuotes(_liveBar, (decimal?)chartQuote.Bid, (decimal?)chartQuote.Ask);
        }

        PublishLiveBar(isNewBar);
    }

    protected override void OnLiveDataUpdate(bool isNewBar)
    {
        if (_liveBar != null)
        {
            PublishLiveBar(isNewBar);
        }
    }

    protected override async Task<ChartSourcePromiseResult> OnInitialLoad(ISymbol symbolModel,
        CancellationToken cancellationToken, DateTime? customStartDateTime = null)
    {
        _liveBar = null;
        _previousHeikinAshiOpen = null;
        _previousHeikinAshiClose = null;

        PromiseResult subscribed = await UnsubscribeFromQuotesAndSubscribeAgain(symbolModel, cancellationToken);
        if (!subscribed.Succeed)
        {
            return ChartSourcePromiseResult.CreateFailed(ChartSourceErrorType.TimeOut);
        }

        HistoricalTrendBarsPromiseResult result = await _historyPromiseFactory
            .Create(_isHeikinAshi, symbolModel, _timeFrame, customStartDateTime, DateTime.UtcNow,
                customStartDateTime == null ? BarsCountPerRequest : null, cancellationToken)
            .Begin();

        return ToChartSourceResult(result);
    }

    protected override IPromise<ChartSourcePromiseResult> OnHistoryLoad(ISymbol symbolModel,
        CancellationToken cancellationToken)
    {
        // Older history is anchored on the oldest loaded bar, so at least one bar must be loaded.
        if (Count == 0)
        {
            throw new InvalidOperationException();
        }

        return _historyPromiseFactory
            .Create(_isHeikinAshi, symbolModel, _timeFrame, null, Data.OpenTime[0].DateTime.AddMilliseconds(-1),
                BarsCountPerRequest, cancellationToken)
            .Begin()
            .ConvertResult(ToChartSourceResult);
    }

    protected override void CreateLiveTrendbarAndApplyScheduledQuotes(TrendBar resultLiveTrendBar)
    {
        // Data holds the finished bars now; the last one is the previous bar of the live one.
        if (Data.Count > 0)
        {
            _previousHeikinAshiOpen = Data.Open[Data.Count - 1];
            _previousHeikinAshiClose = Data.Close[Data.Count - 1];
        }

        _liveBar = resultLiveTrendBar;
        if (_liveBar != null)
        {
            PublishLiveBar(false);
        }
    }

    private static ChartSourcePromiseResult ToChartSourceResult(HistoricalTrendBarsPromiseResult result)
    {
        if (result == null || !result.Succeed)
        {
            return ChartSourcePromiseResult.CreateFailed(ChartSourceErrorType.ChartError);
        }

        return ChartSourcePromiseResult.CreateSuccess(TrendBarsService.Build(result.TrendBars, null), result.HasMore,
            result.LiveTrendBar);
    }

    private void PublishLiveBar(bool isNewBar)
    {
        OnLiveDataUpdated(new TrendBarsSourceData([ToDisplayed(_liveBar)]), isNewBar);
    }

    private void RememberAsPreviousHeikinAshi(TrendBar displayedBar)
    {
        _previousHeikinAshiOpen = displayedBar.Open;
        _previousHeikinAshiClose = displayedBar.Close;
    }

    /// <summary>
    /// The bar as the chart shows it: itself for standard charts, its Heikin-Ashi form otherwise.
    /// </summary>
    private TrendBar ToDisplayed(TrendBar bar)
    {
        if (!_isHeikinAshi)
        {
            return bar;
        }

        var (open, high, low, close) = HeikinAshiMath.CalculateHeikinAshi(
            _previousHeikinAshiOpen ?? bar.Open,
            _previousHeikinAshiClose ?? bar.Close,
            bar.Open, bar.High, bar.Low, bar.Close);
        var openTime = bar.OpenDateTime;

        return new TrendBar(in openTime, open, high, low, close, bar.TickVolume);
    }
}
