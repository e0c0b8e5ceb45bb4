using System;

namespace Mobile.Infrastructure.Application;

/// <summary>
/// The app coming to the foreground and going to the background, raised on the main thread.
/// </summary>
public interface IApplicationLifecycleEventsSource
{
	event Action EnterForeground;

	event Action EnterBackground;
}
