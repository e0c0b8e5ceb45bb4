/*
 * Creates a BusyAsyncOperation around the given task function, passing along the injected
 * parameterised factory, which makes a new inner operation each time, so every result has its own
 * busy guard.
 */
using System;
using System.Threading.Tasks;
using Core.Container;

namespace Mobile.Domain.Async
{
	[Export(typeof(IBusyAsyncOperationFactory))]
	public class BusyAsyncOperationFactory : IBusyAsyncOperationFactory
	{
		private readonly IBusyAsyncOperationWithParameterFactory _busyAsyncOperationWithParameterFactory;

		public BusyAsyncOperationFactory(IBusyAsyncOperationWithParameterFactory busyAsyncOperationWithParameterFactory)
		{
			_busyAsyncOperationWithParameterFactory = busyAsyncOperationWithParameterFactory;
		}

		public IBusyAsyncOperation Create(Func<Task> createTaskFunction)
		{
			return new BusyAsyncOperation(_busyAsyncOperationWithParameterFactory, createTaskFunction);
		}
	}
}
