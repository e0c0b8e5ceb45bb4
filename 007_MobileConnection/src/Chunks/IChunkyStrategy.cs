using Core.Protobuf.Common;

namespace Mobile.Connection.Chunks;

/// <summary>
/// Gathers the pages of a list the server sends in chunks. NeedsToLoadTill asks for the next page
/// ending at the given stamp; ChunksFinished gives everything gathered, keyed by id.
/// </summary>
public interface IChunkyStrategy<TChunk>
{
    event Action<DateTime> NeedsToLoadTill;

    event Action<Dictionary<long, TChunk>> ChunksFinished;

    void HandleChunkResponse(IChunkyListResponse<TChunk> chunkListResponse, bool accumulateChunks = true);

    void Cleanup();
}
