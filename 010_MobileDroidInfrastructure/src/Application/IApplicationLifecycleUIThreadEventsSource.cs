using System;

namespace Mobile.Droid.Infrastructure.Application
{
	/// <summary>
	/// The app coming to the foreground and going to the background, raised on the UI thread.
	/// </summary>
	public interface IApplicationLifecycleUIThreadEventsSource
	{
		event Action EnterForeground;

		event Action EnterBackground;
	}
}
