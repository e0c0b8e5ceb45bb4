/*
 * Two overloads of an awaitable delay, one given in milliseconds and one as a TimeSpan, both
 * cancellable through IPublicCancellationToken.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Async
{
    public interface IDelayService
    {
        Task Delay(int millisecondsDelay, IPublicCancellationToken publicCancellationToken);
        Task Delay(System.TimeSpan delay, IPublicCancellationToken publicCancellationToken);
    }
}
