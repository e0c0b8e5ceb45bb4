/*
 * Pings addresses one after another, waits for each address's full run before starting the next,
 * and returns the results in input order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Container;
using JetBrains.Annotations;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Network.Ping
{
    [Export(InstanceKind.Shared, typeof(ICustomPingService))]
    public class CustomPingService : ICustomPingService
    {
        private readonly IPingApiWrapper _pingApiWrapper;

        public CustomPingService([NotNull] IPingApiWrapper pingApiWrapper)
        {
            _pingApiWrapper = pingApiWrapper;
        }

        public async Task<IReadOnlyCollection<CustomPingResult>> PingEachAsync(
            IEnumerable<string> addresses,
            int times,
            TimeSpan eachAttemptTimeout,
            IPublicCancellationToken publicCancellationToken
        )
        {
            var result = new List<CustomPingResult>();

            foreach (var address in addresses)
            {
                // Cancellation is checked only between addresses; throwing here discards the
                // results already collected, and a ping in progress relies on the token passed to
                // the wrapper.
                if (publicCancellationToken.IsCanceled)
                {
                    throw new TaskCanceledException();
                }

                var customPingResult =
                    await _pingApiWrapper.PingAddressAsync(address, times, eachAttemptTimeout, publicCancellationToken);

                result.Add(customPingResult);
            }

            // An empty address sequence yields an empty collection without calling the wrapper.
            return result;
        }
    }
}
