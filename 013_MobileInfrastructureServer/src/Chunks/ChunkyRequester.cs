/*
 * Loads one time range from the server in successive requests that all start at fromTime and share
 * one chunk strategy. The strategy decides what happens after each response: its NeedsToLoadTill
 * event sends the next request, and its ChunksFinished event completes the call. A new
 * RequestItemsAsync call clears the strategy and replaces the current promise, so responses that
 * arrive for an older call are ignored.
 */
using Core.Protobuf.Common;
using Mobile.Connection.Chunks;
using Mobile.Connection.Requesters;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Chunks;

/// <summary>
/// Asks for the range up to toTime, then, while the server has more, for the range up to the oldest item received
/// (the strategy's NeedsToLoadTill), and completes with every item the strategy gathered. One range at a time.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(IChunkyRequester<,,>))]
public class ChunkyRequester<TProtoObject, TProtoListRequest, TProtoListResponse>
    : IChunkyRequester<TProtoObject, TProtoListRequest, TProtoListResponse>
    where TProtoListRequest : IRangeable, new()
    where TProtoListResponse : IChunkyListResponse<TProtoObject>
{
    private readonly IChunkyListRequestFactory<TProtoListRequest> _requestFactory;
    private readonly IChunkyStrategy<TProtoObject> _chunkyStrategy;
    private readonly IServerCommunicator _serverCommunicator;

    /// <summary>
    /// This is the promise of the latest RequestItemsAsync call. Chunk callbacks compare against it
    /// to recognise stale responses.
    /// </summary>
    private Promise<ValuePromiseResult<IEnumerable<TProtoObject>>> _promise;
    private CancellationToken _cancellationToken;
    private DateTime _fromTime;

    public ChunkyRequester(
        IChunkyListRequestFactory<TProtoListRequest> requestFactory,
        IChunkyStrategy<TProtoObject> chunkyStrategy,
        IServerCommunicator serverCommunicator)
    {
        _requestFactory = requestFactory;
        _chunkyStrategy = chunkyStrategy;
        _serverCommunicator = serverCommunicator;
        // These handlers are subscribed once for the instance's lifetime and always act on
        // whatever _promise is current when they run.
        _chunkyStrategy.NeedsToLoadTill += RequestChunk;
        _chunkyStrategy.ChunksFinished += OnChunksFinished;
    }

    public IPromise<ValuePromiseResult<IEnumerable<TProtoObject>>> RequestItemsAsync(CancellationToken cancellationToken,
        DateTime fromTime, DateTime toTime)
    {
        // Clearing first drops items gathered for a previous call, because the strategy is shared
        // across calls.
        _chunkyStrategy.Cleanup();
        _promise = new Promise<ValuePromiseResult<IEnumerable<TProtoObject>>>(cancellationToken);
        _cancellationToken = cancellationToken;
        _fromTime = fromTime;
        RequestChunk(toTime);

        return _promise;
    }

    private void RequestChunk(DateTime toTime)
    {
        // The promise is captured so the callback can check later whether this chunk still belongs
        // to the current call.
        var promise = _promise;
        var request = _requestFactory.GetRequest();
        request.SetFrom(_fromTime);
        request.SetTo(toTime);

        _serverCommunicator.SendRequestAsPromise(request, _cancellationToken)
            .OnCompleted(result => OnChunkReceived(promise, result));
    }

    private void OnChunkReceived(Promise<ValuePromiseResult<IEnumerable<TProtoObject>>> promise,
        PromiseResultWithResponse result)
    {
        // A response to an earlier range, or to a cancelled one, is dropped.
        if (promise != _promise || promise.IsCompleted || _cancellationToken.IsCancellationRequested)
        {
            return;
        }

        // A failed request, or a response of another type, ends the whole call with a failure and
        // discards the partial items. No retry is made.
        if (!result.Succeed || result.Response is not TProtoListResponse response)
        {
            _chunkyStrategy.Cleanup();
            promise.RaiseCompleted(ValuePromiseResult.Fail<IEnumerable<TProtoObject>>());
            return;
        }

        _chunkyStrategy.HandleChunkResponse(response);
    }

    private void OnChunksFinished(Dictionary<long, TProtoObject> items)
    {
        // Items come from a dictionary keyed by long, so an item that arrives in two overlapping
        // chunks appears only once. No ordering is imposed here.
        _promise.RaiseCompleted(ValuePromiseResult.Success<IEnumerable<TProtoObject>>(items.Values));
    }
}
