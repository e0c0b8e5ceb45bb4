/*
 * Creates a new BusyAsyncOperationWithParameter on each call, so operations made by this factory
 * never share a busy flag.
 */
using System;
using System.Threading.Tasks;
using Core.Container;

namespace Mobile.Domain.Async
{
	[Export(typeof(IBusyAsyncOperationWithParameterFactory))]
	public class BusyAsyncOperationWithParameterFactory : IBusyAsyncOperationWithParameterFactory
	{
		public IBusyAsyncOperationWithParameter<TParameter> Create<TParameter>(Func<TParameter, Task> createTaskFunction)
		{
			return new BusyAsyncOperationWithParameter<TParameter>(createTaskFunction);
		}
	}
}
