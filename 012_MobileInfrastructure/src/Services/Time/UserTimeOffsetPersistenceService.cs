/*
 * Keeps the user's chosen UTC offset in memory and mirrors it to platform settings under one key.
 * On construction a stored value is loaded; if there is none, the device's current offset becomes
 * the value and is stored at once. Setting an equal value writes nothing.
 */
using System;
using Core.Container;
using Mobile.Domain.Time;
using Mobile.Domain.User;
using Mobile.Infrastructure.PlatformSpecificSettings;
namespace Mobile.Infrastructure.Services.Time;
[Export(typeof(IUserTimeOffsetPersistenceService)),Export(typeof(IExtendedUserTimeOffsetPersistenceService))]
public class UserTimeOffsetPersistenceService:IExtendedUserTimeOffsetPersistenceService
{
    private const string CurrentUserTimeOffsetKey = "current.user.time.offset";

    private readonly ILocalTimeService _localTimeService;
    private readonly IPlatformSpecificSettingsStorage _platformSpecificSettingsStorage;
    private TimeSpan _userTimeOffset;

    public UserTimeOffsetPersistenceService(ILocalTimeService localTimeService,IPlatformSpecificSettingsStorage platformSpecificSettingsStorage)
    {
        _localTimeService=localTimeService;
        _platformSpecificSettingsStorage=platformSpecificSettingsStorage;

        var savedOffset = _platformSpecificSettingsStorage.GetTimeSpan(CurrentUserTimeOffsetKey);

		if(savedOffset.HasValue)
		{
			_userTimeOffset=savedOffset.Value;
		}
		else
		{
			SetDefaultValue();
			// Storing the default right away means later starts load this offset instead of
			// following device changes.
			_platformSpecificSettingsStorage.SetTimeSpan(CurrentUserTimeOffsetKey,_userTimeOffset);
		}
    }

    public TimeSpan UserTimeOffset
    {
		get=>_userTimeOffset;
        set
        {
            if(_userTimeOffset==value)
                return;

            _userTimeOffset=value;
            _platformSpecificSettingsStorage.SetTimeSpan(CurrentUserTimeOffsetKey,_userTimeOffset);
        }
    }

    public void Reset()
    {
        SetDefaultValue();
        // Reset stores null rather than the device offset, so the next construction finds no
        // value, takes the device offset at that time and stores it.
        _platformSpecificSettingsStorage.SetTimeSpan(CurrentUserTimeOffsetKey,null);
    }

    private void SetDefaultValue()
    {
        _userTimeOffset = _localTimeService.TimeOffset;
    }
}
