using Core.Tools.Cancellation;

namespace Mobile.Connection.Http;

/// <summary>
/// Runs a GET request and gives the response body as text; its continuations run on taskScheduler.
/// </summary>
public interface IHttpGetRequestService
{
    Task<string> Execute(string url, TaskScheduler taskScheduler, IPublicCancellationToken publicCancellationToken);
}
