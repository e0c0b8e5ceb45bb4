/*
 * Declares asynchronous, cancellable pinging of one address a given number of times, with a
 * per-attempt timeout. It returns one CustomPingResult, the same result type ICustomPingService
 * collects per address.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Network.Ping
{
    public interface IPingApiWrapper
    {
        Task<CustomPingResult> PingAddressAsync(string address, int times, global::System.TimeSpan eachAttemptTimeout, IPublicCancellationToken publicCancellationToken);
    }
}
