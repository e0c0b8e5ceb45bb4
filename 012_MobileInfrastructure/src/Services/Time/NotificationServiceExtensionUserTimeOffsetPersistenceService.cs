/*
 * Reads the user's time offset for the push notification extension from platform settings; the
 * offset cannot be written here. When the key "current.user.time.offset" is missing, "0" is parsed
 * instead, which gives TimeSpan.Zero. Any assignment throws NotSupportedException.
 */
using System;
using Core.Container;
using Mobile.Infrastructure.PlatformSpecificSettings;

namespace Mobile.Infrastructure.Services.Time
{
    public class NotificationServiceExtensionUserTimeOffsetPersistenceService : IUserTimeOffsetPersistenceService
    {
        private readonly IPlatformSpecificSettingsStorage _platformSpecificSettingsStorage;

        public NotificationServiceExtensionUserTimeOffsetPersistenceService(IPlatformSpecificSettingsStorage platformSpecificSettingsStorage)
        {
            _platformSpecificSettingsStorage = platformSpecificSettingsStorage;
        }

        public TimeSpan UserTimeOffset
        {
            // TimeSpan.Parse throws on a stored string that is not a valid time span, so the
            // settings value must use a format TimeSpan.Parse accepts.
            get => TimeSpan.Parse(_platformSpecificSettingsStorage.GetString("current.user.time.offset") ?? "0");
            set => throw new NotSupportedException("Time offset must not be changed inside push extension");
        }
    }
}
