/*
 * A one-shot stop signal. Stop and Dispose fire Stopped at most once and then drop every handler.
 * A handler added after stopping is invoked immediately instead of being stored.
 */
namespace Mobile.ViewModels.Services.Progress;

public class ProgressItem : IProgressItem
{
	private readonly List<Action<IProgressItem>> _subscribers = [];

	private bool _isStopped;

	public event Action<IProgressItem> Stopped
	{
		add
		{
			if (_isStopped)
			{
				value(this);
			}
			else
			{
				_subscribers.Add(value);
			}
		}
		remove => _subscribers.Remove(value);
	}

	public void Stop()
	{
		if (_isStopped)
			return;

		_isStopped = true;

		RaiseStopped();
		_subscribers.Clear();
	}

	private void RaiseStopped()
	{
		// Iterating a copy lets a handler unsubscribe during the callback without breaking the
		// loop.
		foreach (var subscriber in _subscribers.ToArray())
		{
			subscriber.Invoke(this);
		}
	}

	public void Dispose()
	{
		Stop();
	}
}
