/*
 * Adds a one-argument Delay that forwards to IDelayService with PublicCancellationToken.None, for
 * callers that have no token to pass.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Async
{
    public static class DelayServiceExtensions
    {
        /// <summary>
        /// A delay that nothing cancels.
        /// </summary>
        public static Task Delay(this IDelayService delayService, int millisecondsDelay) =>
            delayService.Delay(millisecondsDelay, PublicCancellationToken.None);
    }
}
