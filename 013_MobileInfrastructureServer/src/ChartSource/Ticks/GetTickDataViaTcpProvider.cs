/*
 * Loads tick history for one symbol and quote type over a time range in chunks, then reports it
 * through the Loaded or LoadingError events. Each load cancels and disposes the previous load's
 * token source before creating a new one, so only the latest request can still be running.
 * Received items are translated to domain ticks and sorted by time on the thread pool before
 * Loaded is raised. A failed chunk request becomes an unsuccessful result with an empty array, and
 * that result is routed to LoadingError.
 */
using Mobile.Infrastructure.Server.Chunks;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;
using Mobile.Connection.Requesters;
using Mobile.Domain.Chart;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.TickData;
using Mobile.Infrastructure.Server.Ticks;

namespace Mobile.Infrastructure.Server.ChartSource.Ticks;

[Export(InstanceKind.Registered, typeof(IGetTickDataViaTcpProvider))]
public class GetTickDataViaTcpProvider : IGetTickDataViaTcpProvider
{
    private readonly IBackgroundPromiseExecutor _backgroundPromiseExecutor;

    private readonly ICancellationTokenSourceFactory _cancellationTokenSourceFactory;

    private readonly Func<IChunkyListRequestFactory<ProtoGetTickDataReq>,
        IChunkyRequester<ProtoTickData, ProtoGetTickDataReq, ProtoGetTickDataRes>>
        _chunkyRequesterFactory;

    private readonly ITickDataTranslator _translator;

    /// <summary>
    /// Token of the load currently running; it is replaced on every GetTickData call and cancelled
    /// by StopLoading.
    /// </summary>
    private CancellationTokenSource? _cancellationTokenSource;

    public GetTickDataViaTcpProvider(
        ITickDataTranslator translator,
        Func<IChunkyListRequestFactory<ProtoGetTickDataReq>,
            IChunkyRequester<ProtoTickData, ProtoGetTickDataReq, ProtoGetTickDataRes>> chunkyRequesterFactory,
        IBackgroundPromiseExecutor backgroundPromiseExecutor,
        ICancellationTokenSourceFactory cancellationTokenSourceFactory)
    {
        _translator = translator;
        _chunkyRequesterFactory = chunkyRequesterFactory;
        _backgroundPromiseExecutor = backgroundPromiseExecutor;
        _cancellationTokenSourceFactory = cancellationTokenSourceFactory;
    }

    public event Action<IGetTickDataViaTcpProvider, ITickData[]> Loaded;

    public event Action<IGetTickDataViaTcpProvider> LoadingError;

    /// <summary>
    /// Covers the whole calendar day of the given time: 14:30 on some day gives the range from
    /// 00:00 that day to 00:00 the next day.
    /// </summary>
    public void GetTickData(DateTime dateTime, ISymbol symbol, QuoteType quoteType)
    {
        GetTickData(
            dateTime.Date,
            dateTime.Date.AddDays(1),
            symbol,
            quoteType);
    }

    /// <summary>
    /// Cancels the running load without starting a new one.
    /// </summary>
    public void StopLoading()
    {
        CancelPreviousCancellationToken();
    }

    /// <summary>
    /// The factory builds a requester from a request factory bound to this symbol and quote type;
    /// the requester then asks for items between the two times.
    /// </summary>
    public void GetTickData(DateTime startDateTime, DateTime endDateTime, ISymbol symbol, QuoteType quoteType)
    {
        CancelPreviousCancellationTokenAndReplaceWithNewOne();

        _chunkyRequesterFactory(new ProtoGetTickDataRequestFactory(symbol, quoteType))
            .RequestItemsAsync(_cancellationTokenSource.Token, startDateTime, endDateTime)
            .ContinueWith(
                result => _backgroundPromiseExecutor.ExecuteInThreadPool(
                    () => TranslateAndOrderPromiseResult(result.Value)),
                _ => new BackgroundPromiseResult<ITickData[]>(false, Array.Empty<ITickData>(), null))
            .OnSuccess(OnChunkyRequesterItemsLoaded)
            .OnFailure(OnChunkyRequesterItemsLoadFailed);
    }

    private void OnChunkyRequesterItemsLoadFailed(BackgroundPromiseResult<ITickData[]> result)
    {
        LoadingError.Raise(this);
    }

    private void OnChunkyRequesterItemsLoaded(BackgroundPromiseResult<ITickData[]> result)
    {
        Loaded.Raise(this, result.InnerResult);
    }

    /// <summary>
    /// Sorting by time keeps the ticks in order even if chunks arrive out of order; the
    /// tick-history merge downstream depends on that order.
    /// </summary>
    private ITickData[] TranslateAndOrderPromiseResult(IEnumerable<ProtoTickData> protoTickDatas)
    {
        return protoTickDatas
            .Select(protoObject => _translator.ToDomain(protoObject))
            .OrderBy(data => data.DateTime)
            .ToArray();
    }

    private void CancelPreviousCancellationTokenAndReplaceWithNewOne()
    {
        CancelPreviousCancellationToken();
        _cancellationTokenSource = _cancellationTokenSourceFactory.Create();
    }

    private void CancelPreviousCancellationToken()
    {
        _cancellationTokenSource?.CancelAndDispose();
    }
}
