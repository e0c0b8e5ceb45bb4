/*
 * Gathers the items of a paged list response, keyed by id. When the server reports more items, it
 * asks for the next page by raising NeedsToLoadTill with the stamp of the chunk's last item. The
 * caller must feed each following response back into HandleChunkResponse. When paging stops,
 * ChunksFinished receives a copy of everything gathered and the store is cleared. Subclasses can
 * adjust the items first through CorrectDataBasedOnDelta.
 */
using Core.Container;
using Core.Protobuf;
using Core.Protobuf.Common;
using Core.Protobuf.Server.Auxiliary;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Connection.Chunks;

namespace Mobile.Connection.Implementation.Chunks;

[Export(typeof(IChunkyStrategy<>), typeof(ChunkyStrategy<>), InstanceKind.Dependent)]
public class ChunkyStrategy<TChunk> : IChunkyStrategy<TChunk> where TChunk : IId
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ChunkyStrategy<TChunk>));
    private static readonly IComparer<DateTime> _stampComparer = Comparer<DateTime>.Default;

    /// <summary>
    /// Keyed by id, so an item in a later chunk replaces an earlier item with the same id.
    /// </summary>
    private readonly Dictionary<long, TChunk> _collectionInternal = new Dictionary<long, TChunk>();
    private readonly IStampAccessor<TChunk> _timestampAccessor;

    public ChunkyStrategy(IStampAccessor<TChunk> stampAccessor)
    {
        _timestampAccessor = stampAccessor;
    }

    public event Action<DateTime> NeedsToLoadTill;

    public event Action<Dictionary<long, TChunk>> ChunksFinished;

    /// <summary>
    /// With accumulateChunks false, the items are not stored but paging still continues.
    /// </summary>
    public void HandleChunkResponse(IChunkyListResponse<TChunk> chunkListResponse, bool accumulateChunks = true)
    {
        var protoItems = chunkListResponse.GetItems();

        CorrectDataBasedOnDelta(protoItems);
        AccumulateIfNeeded(accumulateChunks, protoItems);

        if (chunkListResponse.HasMore)
        {
            // Try to load one more chunk recursively
            if (!TryRequestIfThereIsMore(protoItems))
            {
                // If we could not ask for more, chunking from this point is completed
                RaiseCompletedAndClear();
            }

            return;
        }

        // If there is no more, chunking from this point is completed
        RaiseCompletedAndClear();
    }

    public void Cleanup()
    {
        _collectionInternal.Clear();
    }

    private void RaiseCompletedAndClear()
    {
        // The copy is raised so that handlers keep the data after the internal store is cleared
        // below.
        var clonedCollection = new Dictionary<long, TChunk>(_collectionInternal);

        ChunksFinished.Raise(clonedCollection);
        _collectionInternal.Clear();
    }

    /// <summary>
    /// Items are expected newest first: the first item is the latest and the last is the earliest.
    /// For example, first 10:00 and last 09:00 raises NeedsToLoadTill(09:00). If the last item is
    /// later than the first, the chunk is treated as invalid and paging ends.
    /// </summary>
    private bool TryRequestIfThereIsMore(IList<TChunk> protoItems)
    {
        var nextStamp = _timestampAccessor.GetStamp(protoItems.Last());
        var currentStamp = _timestampAccessor.GetStamp(protoItems.First());

        _logger.Info("Received chunk of {0}: latest item: {1}, earliest item: {2}", typeof(TChunk), currentStamp, nextStamp);

        if (_stampComparer.Compare(nextStamp, currentStamp) > 0)
        {
            _logger.Info("Invalid chunk of {0}: latest item: {1}, earliest item: {2}", typeof(TChunk), currentStamp, nextStamp);
            _logger.DevError("Invalid chunk in strategy");
            return false;
        }

        NeedsToLoadTill.Raise(nextStamp);

        return true;
    }

    private void AccumulateIfNeeded(bool accumulateChunks, IEnumerable<TChunk> protoItems)
    {
        if (!accumulateChunks)
        {
            return;
        }

        foreach (var item in protoItems)
        {
            var id = item.GetId();
            _collectionInternal[id] = item;
        }
    }

    /// <summary>
    /// This hook does nothing by default. It runs before accumulation and before any stamps are
    /// read.
    /// </summary>
    protected virtual void CorrectDataBasedOnDelta(IList<TChunk> protoItems)
    {
    }
}
