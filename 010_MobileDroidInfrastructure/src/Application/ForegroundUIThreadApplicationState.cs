/*
 * Mirrors the foreground application state into the base class's IsActive, writing each change
 * through the UI thread dispatcher. The constructor subscribes to both activation events and then
 * copies the first value on the constructing thread. Each event re-reads the source's IsActive
 * rather than toggling a flag. Dispose detaches both handlers.
 */
using System;
using Core.Tools.Threading.Dispatcher;
using Mobile.Infrastructure.Application;
using Mobile.Infrastructure.Application.States;
using Core.Container;

namespace Mobile.Droid.Infrastructure.Application
{
	/// <summary>
	/// Follows the application's foreground state, changing (and raising its events) on the UI
	/// thread.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(IForegroundUIThreadApplicationState))]
	public class ForegroundUIThreadApplicationState : ApplicationStateBase, IForegroundUIThreadApplicationState, IDisposable
	{
		private readonly IForegroundApplicationState _foregroundApplicationState;
		private readonly IUIThreadDispatcher _uiThreadDispatcher;

		public ForegroundUIThreadApplicationState(IForegroundApplicationState foregroundApplicationState, IUIThreadDispatcher uiThreadDispatcher)
		{
			_foregroundApplicationState = foregroundApplicationState;
			_uiThreadDispatcher = uiThreadDispatcher;

			_foregroundApplicationState.Activated += OnChanged;
			_foregroundApplicationState.Deactivated += OnChanged;
			IsActive = _foregroundApplicationState.IsActive;
		}

		private void OnChanged()
		{
			// The lambda reads IsActive when it runs, so a scheduled write stores the source's
			// state at that moment, not at the time of the event.
			_uiThreadDispatcher.TryExecuteSyncOrSchedule(() => IsActive = _foregroundApplicationState.IsActive,
				nameof(ForegroundUIThreadApplicationState));
		}

		public void Dispose()
		{
			_foregroundApplicationState.Activated -= OnChanged;
			_foregroundApplicationState.Deactivated -= OnChanged;
		}
	}
}
