using System;

namespace Mobile.Droid.Infrastructure.Application
{
	/// <summary>
	/// Raised on the UI thread when the system reports memory pressure (OnTrimMemory/OnLowMemory).
	/// </summary>
	public interface IDroidMemoryUIThreadEventsSource
	{
		event Action MildMemoryCleanupRequired;

		event Action FullMemoryCleanupRequired;
	}
}
