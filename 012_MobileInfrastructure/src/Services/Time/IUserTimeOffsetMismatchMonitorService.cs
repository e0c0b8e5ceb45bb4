/*
 * One parameterless check of the time zone that may show a dialog.
 */
namespace Mobile.Infrastructure.Services.Time
{
    public interface IUserTimeOffsetMismatchMonitorService
    {
        void CheckTimeZoneAndShowDialogIfNeeded();
    }
}
