/*
 * Chart source for single-tick (T1) charts that stores raw quotes in TicksSourceData. The initial
 * load resubscribes to quotes, fetches the live quote, keeps its time as a cutoff and loads up to
 * 8000 ticks that end just before it; a custom start date instead combines two history requests.
 * Later history loads page backward from the oldest loaded tick. Live quotes are ignored until a
 * cutoff exists, dropped when trusted and not newer than it, and otherwise queued and drained into
 * Data by OnLiveDataUpdate.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.TickCharts;
using Mobile.Domain.Chart;
using Mobile.Infrastructure.Server.ChartSource.Cache;
using Mobile.Infrastructure.Server.Symbol;

namespace Mobile.Infrastructure.Server.ChartSource.Ticks;

[Export(InstanceKind.TransientLazy)]
public sealed class TickT1ChartSource : ChartSourceBase<TicksSourceData>, ILiveQuoteListener
{
    /// <summary>
    /// Used both as the page size for every history request and as the initial capacity of the
    /// data.
    /// </summary>
    public const int LoadTicksCountPerRequest = 8000;
    private readonly IChartSourcePromiseFactory _chartSourcePromiseFactory;
    private readonly Queue<ChartQuote> _pendingLiveData;

    /// <summary>
    /// MinValue means there is no live-quote cutoff yet, and while it holds every live quote is
    /// ignored.
    /// </summary>
    private DateTime _initialQuoteTime;
    
    public TickT1ChartSource(string symbolName,
        IChartSourceCacheProvider cacheProvider,
        ISymbolRepository symbolRepository,
        ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager,
        IQuoteTimeStampSubscriptionManager timeStampSubscriptionManager,
        IChartSourcePromiseFactory chartSourcePromiseFactory,
        Func<IChartSource, IChartSourceToken> chartSourceTokenFactory,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IChartGoToDateTimeMediator chartGoToDateTimeMediator)
        : base(
            symbolName,
            new TickFramePeriod(TickBarVolume.T1),
            new TicksSourceData(LoadTicksCountPerRequest),
            cacheProvider,
            symbolRepository,
            chartSourceTokenFactory,
            spotQuoteSubscriptionManager,
            timeStampSubscriptionManager,
            privateCancellationTokenFactory,
            chartGoToDateTimeMediator)
    {
        _chartSourcePromiseFactory = chartSourcePromiseFactory;
        _pendingLiveData = new Queue<ChartQuote>();
        _initialQuoteTime = DateTime.MinValue;
    }

    public void HandleLiveQuote(ChartQuote chartQuote)
    {
        if (Error.HasValue || _initialQuoteTime == DateTime.MinValue)
        {
            return;
        }

        // Only quotes with trusted server time are compared with the cutoff; other quotes are
        // queued whatever their time.
        if (chartQuote.IsTrustedServerTime && chartQuote.Time <= _initialQuoteTime)
        {
            return;
        }

        // Quotes are queued even before the initial load completes, so they can be drained into
        // Data afterward.
        _pendingLiveData.Enqueue(chartQuote);

        if (IsInitialLoaded)
        {
            // Every tick is reported as a new point, because in a T1 chart each quote is its own
            // bar.
            OnLiveDataUpdate(isNewBar: true);
        }
    }

    public override void InvokeCommand(IChartSourceCommand command)
    {
        command.Handle(Data);
    }
    
    protected override void OnLiveDataUpdate(bool isNewBar)
    {
        var addedLiveQuote = 0;
        // The loop stops at the first quote that TryAdd rejects; that quote has already been
        // dequeued and is discarded, while later quotes stay queued.
        while (_pendingLiveData.Count > 0 && Data.TryAdd(_pendingLiveData.Dequeue()))
        {
            addedLiveQuote++;
        }

        // No event is raised when nothing was added.
        if (addedLiveQuote > 0)
        {
            RaiseLiveDataUpdated(addedLiveQuote, isNewBar);
        }
    }

    protected override async Task<ChartSourcePromiseResult> OnInitialLoad(ISymbol symbolModel,
        CancellationToken cancellationToken, DateTime? customStartDateTime = null)
    {
        // Quotes are resubscribed before the live quote is requested; the second delegate supplies
        // an unsuccessful result with no quote, which turns into an InternalError below.
        GetSymbolLiveQuotePromiseResult result =
            await UnsubscribeFromQuotesAndSubscribeAgain(symbolModel, cancellationToken)
                .ContinueWith(r => _chartSourcePromiseFactory.GetSymbolLiveQuote(symbolModel,
                    cancellationToken),
                    r => new GetSymbolLiveQuotePromiseResult(false, null));
        
        return result.Succeed
            ? await GetTickHistory(result, symbolModel, cancellationToken, customStartDateTime)
            : ChartSourcePromiseResult.CreateFailed(ChartSourceErrorType.InternalError);
    }

    private async Task<ChartSourcePromiseResult> GetTickHistory(GetSymbolLiveQuotePromiseResult result,
        ISymbol symbolModel, CancellationToken cancellationToken, DateTime? customStartDateTime = null)
    {
        //Call this again as Initial load might have been called from GoToDate
        _pendingLiveData.Clear();

        // With no live quote, the cutoff is reset so live quotes stay ignored, and an empty
        // success is returned.
        if (result.ChartQuote is null)
        {
            _initialQuoteTime = DateTime.MinValue;
            return ChartSourcePromiseResult.CreateSuccess(TicksSourceData.Empty, false);
        }

        // This time is the boundary between history and live data.
        _initialQuoteTime = result.ChartQuote.Value.Time;

        if (customStartDateTime is not null)
        {
            var promiseResult = await GetHistoryForCustomDateTime(_initialQuoteTime, symbolModel, cancellationToken,
                customStartDateTime.Value);

            return promiseResult;
        }

        // History ends one millisecond before the live quote, e.g. a quote at 12:00:00.500 gives
        // an end time of 12:00:00.499.
        var tickHistory = await _chartSourcePromiseFactory.GetTicksHistory(symbolModel,
            fromTimestamp: null,
            endTime: _initialQuoteTime.AddMilliseconds(-1),
            count: LoadTicksCountPerRequest,
            cancellationToken);
        return tickHistory;
    }

    protected override IPromise<ChartSourcePromiseResult> OnHistoryLoad(ISymbol symbolModel,
        CancellationToken cancellationToken)
    {
        // Paging backward needs an oldest tick to start from.
        if (Count == 0)
        {
            throw new InvalidOperationException();
        }

        // Data.OpenTime[0] is the oldest loaded tick, so the next page ends one millisecond before
        // it.
        return _chartSourcePromiseFactory.GetTicksHistory(symbolModel,
            fromTimestamp: null,
            endTime: Data.OpenTime[0].DateTime.AddMilliseconds(-1),
            count: LoadTicksCountPerRequest,
            cancellationToken);
    }

    private async Task<ChartSourcePromiseResult> GetHistoryForCustomDateTime(DateTime liveDateTime,
        ISymbol symbolModel, CancellationToken cancellationToken, DateTime customStartDateTime)
    {
        // This request covers the span from the custom start up to the live cutoff.
        var beforePromise = _chartSourcePromiseFactory.GetTicksHistory(symbolModel,
            fromTimestamp: customStartDateTime,
            endTime: liveDateTime.AddMilliseconds(-1),
            count: LoadTicksCountPerRequest,
            cancellationToken);
        // This request takes up to 8000 ticks ending just before the custom start; both requests
        // are made before either is awaited, so they run at the same time.
        var afterPromise = _chartSourcePromiseFactory.GetTicksHistory(symbolModel,
            null,
            endTime: customStartDateTime.AddMilliseconds(-1),
            count: LoadTicksCountPerRequest,
            cancellationToken);

        ChartSourcePromiseResult beforeResult = await beforePromise;
        ChartSourcePromiseResult afterResult = await afterPromise;

        // If either request fails, the whole load fails.
        if (!beforeResult.Succeed || !afterResult.Succeed)
        {
            return ChartSourcePromiseResult.CreateFailed(ChartSourceErrorType.InternalError);
        }

        if (beforeResult.LoadedData.Count == 0 && afterResult.LoadedData.Count == 0)
        {
            return ChartSourcePromiseResult.CreateSuccess(TicksSourceData.Empty, false);
        }
        
        // The ticks before the custom start are added first, followed by those from the custom
        // start up to the cutoff, so the older part comes first.
        var beforeData = new TicksSourceData(beforeResult.LoadedData.Count + afterResult.LoadedData.Count);
        beforeData.AddRange((TicksSourceData)afterResult.LoadedData);
        beforeData.AddRange((TicksSourceData)beforeResult.LoadedData);
        return ChartSourcePromiseResult.CreateSuccess(beforeData, false);
    }
}
