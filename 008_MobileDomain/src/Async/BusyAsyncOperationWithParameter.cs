/*
 * Runs an async task function at most once at a time, tracking a busy flag and raising
 * IsBusyChanged only when the flag actually changes.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Extensions;

namespace Mobile.Domain.Async
{
	public class BusyAsyncOperationWithParameter<TParameter> : IBusyAsyncOperationWithParameter<TParameter>
	{
		private readonly Func<TParameter, Task> _createTaskFunction;
		private bool _isBusy;

		public BusyAsyncOperationWithParameter(Func<TParameter, Task> createTaskFunction)
		{
			_createTaskFunction = createTaskFunction;
		}

		public bool IsBusy
		{
			get => _isBusy;
			private set
			{
				if (_isBusy == value)
				{
					return;
				}

				_isBusy = value;
				IsBusyChanged.Raise();
			}
		}

		public event Action IsBusyChanged;

		public async Task<bool> TryStartAsync(TParameter parameter)
		{
			// A call while busy returns false at once; the finally clears the flag even when the
			// task throws, and the exception still propagates.
			if (IsBusy)
			{
				return false;
			}

			try
			{
				IsBusy = true;
				await _createTaskFunction(parameter);
			}
			finally
			{
				IsBusy = false;
			}

			return true;
		}
	}
}
