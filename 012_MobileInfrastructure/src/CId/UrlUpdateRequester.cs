/*
 * Raises UpdateRequested for a URL type on the main thread, whatever thread calls RequestUpdate.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.CId.Configurations;

namespace Mobile.Infrastructure.CId
{
	[Export(typeof(IUrlUpdateRequester))]
	public class UrlUpdateRequester : IUrlUpdateRequester
	{
		private readonly IMainThreadDispatcher _mainThreadDispatcher;

		public UrlUpdateRequester(IMainThreadDispatcher mainThreadDispatcher)
		{
			_mainThreadDispatcher = mainThreadDispatcher;
		}

		public event Action<UrlType> UpdateRequested;

		public void RequestUpdate(UrlType urlType)
		{
			// The ExecuteAsync result is not awaited, so RequestUpdate may return before the
			// handlers run. Handlers are read at dispatch time, not at call time.
			_mainThreadDispatcher.ExecuteAsync(() =>
			{
				UpdateRequested?.Invoke(urlType);
			});
		}
	}
}
