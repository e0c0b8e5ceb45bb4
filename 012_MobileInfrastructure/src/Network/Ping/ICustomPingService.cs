/*
 * Declares asynchronous, cancellable pinging of a sequence of addresses a given number of times,
 * with a per-attempt TimeSpan timeout. It returns a read-only collection of CustomPingResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Network.Ping
{
    public interface ICustomPingService
    {
        Task<IReadOnlyCollection<CustomPingResult>> PingEachAsync(
            IEnumerable<string> addresses, 
            int times, 
            global::System.TimeSpan eachAttemptTimeout, 
            IPublicCancellationToken publicCancellationToken);
    }
}
