/*
 * Specializes the shared download service only in how a response body becomes bytes; request
 * sending and timing stay in the base class, which receives both dependencies unchanged.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation;
using Mobile.Infrastructure.AttributeBasedRegistration;
using Mobile.Infrastructure.Network;
using Mobile.Infrastructure.Services;

namespace Mobile.Droid.miriNex.Services.Network;

/// <summary>
/// Downloads through the platform's HTTP client; a response's bytes are read whole.
/// </summary>
[PerApp]
public class DroidDownloadService : DownloadService
{
    public DroidDownloadService(IHttpClientFactory httpClientFactory, IStopwatchMeasurementsService stopwatchMeasurementsService)
        : base(httpClientFactory, stopwatchMeasurementsService)
    {
    }

    /// <summary>
    /// ReadAsByteArrayAsync buffers the entire content in memory before the task completes, so a
    /// large download is held whole rather than streamed.
    /// </summary>
    protected override Task<byte[]> GetBytes(HttpResponseMessage response) => response.Content.ReadAsByteArrayAsync();
}
