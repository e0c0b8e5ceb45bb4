/*
 * Exposes the mismatch-prompt memento to the monitor service and saves it through the persistence
 * service whenever a value changes. Setting the opt-out flag to its current value saves nothing.
 * RecordDecline writes both decline fields before a single save.
 */
using System;
using Core.Container;
using Mobile.Domain.Persistence;
namespace Mobile.Infrastructure.Services.Time;
[Export(typeof(IUserTimeOffsetMismatchPersistenceService))]
public sealed class UserTimeOffsetMismatchPersistenceService:IUserTimeOffsetMismatchPersistenceService
{
	private readonly UserTimeOffsetMismatchMemento _memento;
	private readonly IPersistenceService _persistenceService;

	public UserTimeOffsetMismatchPersistenceService(UserTimeOffsetMismatchMemento memento,IPersistenceService persistenceService)
	{
		_memento=memento;
		_persistenceService=persistenceService;
	}

	public bool IsDoNotShowAgainPressed
	{
		get=>_memento.IsDoNotShowAgainPressed;
		set
		{
			if(_memento.IsDoNotShowAgainPressed==value)
				return;

			_memento.IsDoNotShowAgainPressed=value;
			// The save is started but not awaited, so the setter returns before it completes.
			_persistenceService.SaveMementoAsync<UserTimeOffsetMismatchMemento>();
		}
	}

	public DateTime LastDeclinedDateTime => _memento.LastDeclinedDateTime;
	public TimeSpan LastDetectedLocalTimeOffset => _memento.LastDetectedLocalTimeOffset;

	public void RecordDecline(TimeSpan currentLocalTimeOffset,DateTime localDateTime)
	{
		_memento.LastDeclinedDateTime=localDateTime;
		_memento.LastDetectedLocalTimeOffset=currentLocalTimeOffset;
		_persistenceService.SaveMementoAsync<UserTimeOffsetMismatchMemento>();
	}
}
