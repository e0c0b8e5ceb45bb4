namespace Mobile.Infrastructure.Server.Chunks;

/// <summary>
/// Builds the request for the next chunk of a list that is loaded chunk by chunk.
/// </summary>
public interface IChunkyListRequestFactory<TRequest>
{
    TRequest GetRequest();
}
