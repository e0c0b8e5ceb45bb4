/*
 * Tracks whether a state is active, raising Activated or Deactivated only when the value actually
 * changes; Activation completes on activation and stays pending while inactive.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Extensions;
using Core.Tools.States;

namespace Mobile.Infrastructure.Application;

public abstract class ApplicationStateBase : IApplicationState
{
	public bool IsActive
	{
		get => _isActive;
		protected set
		{
			if (_isActive == value)
			{
				return;
			}

			_isActive = value;
			
			if (_isActive)
			{
				_activationTaskCompletionSource.SetResult(null);
				Activated.Raise();
			}
			else
			{
				// A fresh source makes later awaiters of Activation wait for the next activation,
				// while tasks already handed out stay completed.
				_activationTaskCompletionSource = new TaskCompletionSource<object?>();
				Deactivated.Raise();
			}
		}
	}

	public event Action? Activated;
	public event Action? Deactivated;

	public Task Activation => _activationTaskCompletionSource.Task;
	
	private TaskCompletionSource<object?> _activationTaskCompletionSource = new();
	private bool _isActive;
}
