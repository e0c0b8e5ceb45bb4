/*
 * Parameterless busy-guarded operation made by wrapping the parameterised version with an ignored
 * object parameter; IsBusy, IsBusyChanged and TryStartAsync all forward to that inner operation.
 */
using System;
using System.Threading.Tasks;

namespace Mobile.Domain.Async
{
	public class BusyAsyncOperation : IBusyAsyncOperation
	{
		private readonly IBusyAsyncOperationWithParameter<object> _innerBusyAsyncOperationWithDummyParameter;

		public BusyAsyncOperation(IBusyAsyncOperationWithParameterFactory busyAsyncOperationWithParameterFactory, Func<Task> createTaskFunction)
		{
			_innerBusyAsyncOperationWithDummyParameter = busyAsyncOperationWithParameterFactory.Create<object>(_ => createTaskFunction());
		}

		public bool IsBusy => _innerBusyAsyncOperationWithDummyParameter.IsBusy;

		public event Action IsBusyChanged
		{
			add => _innerBusyAsyncOperationWithDummyParameter.IsBusyChanged += value;
			remove => _innerBusyAsyncOperationWithDummyParameter.IsBusyChanged -= value;
		}

		public async Task<bool> TryStartAsync()
		{
			// Returns false without running when an earlier run is still in progress; null fills
			// the unused parameter.
			return await _innerBusyAsyncOperationWithDummyParameter.TryStartAsync(null);
		}
	}
}
