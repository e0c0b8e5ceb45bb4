/*
 * String constants that name the entries in the platform settings storage, so every caller uses
 * the same spelling for each key.
 */
namespace Mobile.Infrastructure.PlatformSpecificSettings
{
    public static class PlatformSpecificSettingsKeys
    {
        public const string CurrentCulture = "current.culture";
        public const string CurrentCultureDroidUIThreadCache = "current.culture.droid.ui.thread.cache";
        public const string CurrentUserTimeOffset = "current.user.time.offset";
        public const string ChartAtTheLeftSide = "current.tablet.ui.chartatleftside";
        /// <summary>
        /// The key text differs from the constant's name, and stored data is found by that text, so
        /// changing it leaves earlier values unread.
        /// </summary>
        public const string MachineId = "device.IdentifierForVendor";
    }
}
