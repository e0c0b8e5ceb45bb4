/*
 * Creates a new OneTimeOperationScheduler on each call, all sharing one UI dispatcher. Each
 * scheduler keeps its own set of done keys, so a key finished in one does not block it in another.
 */
using Core.Container;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.Droid.Infrastructure.Services
{
	[Export(InstanceKind.Singleton,
		typeof(IOneTimeOperationSchedulerFactory))]
	public class OneTimeOperationSchedulerFactory : IOneTimeOperationSchedulerFactory
	{
		private readonly IUIThreadDispatcher _dispatcher;

		public OneTimeOperationSchedulerFactory(IUIThreadDispatcher dispatcher)
		{
			_dispatcher = dispatcher;
		}

		public IOneTimeOperationScheduler Create(string labelForLogs)
		{
			return new OneTimeOperationScheduler(labelForLogs, _dispatcher);
		}
	}
}
