/*
 * Process-wide signal that UI-thread services are ready: awaiting InitializedTask waits until
 * Initialize completes it.
 */
using System.Threading.Tasks;

namespace Mobile.Domain.Application
{
	public static class UIThreadServicesInitializedTaskProvider
	{
		private static readonly TaskCompletionSource<object> _initializedCompletionSource = new TaskCompletionSource<object>();

		public static Task InitializedTask => _initializedCompletionSource.Task;

		public static void Initialize()
		{
			// SetResult throws if Initialize is called a second time.
			_initializedCompletionSource.SetResult(null);
		}
	}
}
