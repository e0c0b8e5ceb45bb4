/*
 * Remembers and restores a start time; the restore reports success as a bool.
 */
using System;
using Mobile.Domain.Application.Ready;

namespace Mobile.ViewModels.Chart;

public interface IKeepStartTimeUIThreadService : IReadyStatusProviderExtended, IDisposable
{
	void RememberStartTimeIfNeeded();
	bool TryToRestoreStartTime();
}
