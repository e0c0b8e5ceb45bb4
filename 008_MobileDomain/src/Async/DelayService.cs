/*
 * Wraps Task.Delay behind an injectable service, passing the public token's underlying system
 * token, so cancelling it ends the delay with a TaskCanceledException.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Async
{
	[Export(typeof(IDelayService))]
	public sealed class DelayService : IDelayService
	{
		public async Task Delay(int millisecondsDelay, IPublicCancellationToken publicCancellationToken)
		{
			await Task.Delay(millisecondsDelay, publicCancellationToken.SystemThreadingToken);
		}

		public async Task Delay(TimeSpan delay, IPublicCancellationToken publicCancellationToken)
		{
			await Task.Delay(delay, publicCancellationToken.SystemThreadingToken);
		}
	}
}
