/*
 * Waits until every given provider is ready at the same moment.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Extensions;

namespace Mobile.Domain.Async
{
	public static class ReadyStatusAsyncAwaiter
	{
		[System.Obsolete]
		public static async Task ReadyAsync(CancellationToken cancellationToken, params IReadyStatusProvider[] providers)
		{
			// One pass can leave an earlier provider not ready again while a later one is awaited,
			// so all are rechecked; with no providers All is true and it returns at once.
			while (!providers.All(provider => provider.IsReady))
			{
				foreach (IReadyStatusProvider provider in providers)
				{
					await provider.ReadyAsync(cancellationToken);
				}
			}
		}
		public static async Task ReadyAsync(IPublicCancellationToken cancellationToken, params IReadyStatusProvider[] providers)
		{
			while (!providers.All(provider => provider.IsReady))
			{
				foreach (IReadyStatusProvider provider in providers)
				{
					await provider.ReadyAsync(cancellationToken);
				}
			}
		}
	}
}
